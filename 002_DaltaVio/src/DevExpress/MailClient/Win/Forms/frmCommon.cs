namespace DevExpress.MailClient.Win.Forms {
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DaltaVio;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;
    using DevExpress.XtraTab;
    using tornevo.Core;

    /// <summary>
    /// Edit dialog of one record: a ribbon whose items the record's user control binds to by Tag
    /// (new, save, saveclose, delete, preview, ...) and up to three tab pages that hold user
    /// controls (Panel, Panel2, Panel3). The caller reads NewCode and create_new after it closes.
    /// </summary>
    public class frmCommon : MyRibbonForm {
        protected RibbonControl ribbonControl;
        protected RibbonPage ribbonPage;
        protected RibbonPageGroup rpgActions;
        public BarButtonItem bbiCreateNew;
        protected XtraTabControl tabControl;
        public PanelControl Panel, Panel2, Panel3;

        public List<MyUserControl> MyUserControlList { get; set; } = new List<MyUserControl>();
        public MyUserControl MyUserControl { get { return MyUserControlList.FirstOrDefault(); } }

        /// <summary>
        /// Set when the user saved and asked for another new record.
        /// </summary>
        public bool create_new = false;

        /// <summary>
        /// Code of the record after the dialog, or -1 when nothing was saved.
        /// </summary>
        public virtual int NewCode { get { return -1; } }

        public frmCommon() {
            ribbonControl = new RibbonControl { Name = "ribbonControl" };
            Ribbon = ribbonControl;
            ribbonPage = new RibbonPage("") { Name = "ribbonPage" };
            rpgActions = new RibbonPageGroup("Ενέργειες") { Name = "rpgActions" };
            ribbonPage.Groups.Add(rpgActions);
            ribbonControl.Pages.Add(ribbonPage);
            foreach (var tag in new[] { "new", "save", "saveclose", "delete", "edit", "preview", "ExportPreview", "smartpaste", "digitalclientcreate" })
                AddRibbonItem(ribbonControl, "bbi_" + tag, Translations.S("BarItem_" + tag), "", null, null, null, rpgActions).Tag = tag;
            bbiCreateNew = AddRibbonItem(ribbonControl, "bbiCreateNew", "Αποθήκευση και νέο", "", "actions/add.svg", bbiCreateNew_ItemClick, null, rpgActions);

            tabControl = new XtraTabControl { Dock = DockStyle.Fill, ShowTabHeader = DevExpress.Utils.DefaultBoolean.False };
            Panel = AddTab("tab1");
            Panel2 = AddTab("tab2");
            Panel3 = AddTab("tab3");
            Controls.Add(tabControl);
            Controls.Add(ribbonControl);
            Size = new Size(1024, 740);
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// The ribbon items (by Tag) call the commands of the record's user control (save, saveclose, delete, ...).
        /// </summary>
        protected override void OnLoad(System.EventArgs e) {
            base.OnLoad(e);
            MyUserControl?.Metadata?.PrepareBarItems();
        }

        /// <summary>
        /// Closed after a save (save and close), the dialog returns OK, as the invoice dialog does, so the caller takes the saved record.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e) {
            base.OnFormClosing(e);
            if (!e.Cancel && DialogResult == DialogResult.Cancel && MyUserControl?.Metadata?.IsModified == ModifiedEnum.MODIFIED_SAVED)
                DialogResult = DialogResult.OK;
        }

        PanelControl AddTab(string name) {
            var page = new XtraTabPage { Name = name, PageVisible = name == "tab1" };
            var panel = new PanelControl { Dock = DockStyle.Fill, BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder };
            page.Controls.Add(panel);
            tabControl.TabPages.Add(page);
            return panel;
        }

        /// <summary>
        /// Shows the tab page of that name with the caption; with more than one page the tab
        /// headers appear.
        /// </summary>
        public void EnableTab(string tabname, object item, string caption) {
            var page = tabControl.TabPages.Cast<XtraTabPage>().First(p => p.Name == tabname);
            page.Text = caption;
            page.Tag = item;
            page.PageVisible = true;
            tabControl.ShowTabHeader = tabControl.TabPages.Cast<XtraTabPage>().Count(p => p.PageVisible) > 1 ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
        }

        public bool RibbonSimplified {
            get { return ribbonControl.CommandLayout == CommandLayout.Simplified; }
            set { ribbonControl.CommandLayout = value ? CommandLayout.Simplified : CommandLayout.Classic; }
        }

        public string RibbonPageCaption {
            get { return ribbonPage.Text; }
            set { ribbonPage.Text = value; }
        }

        /// <summary>
        /// The window caption follows the title of the record's user control.
        /// </summary>
        public void UpdateCaption() {
            if (MyUserControl != null && !string.IsNullOrEmpty(MyUserControl.Title))
                Text = MyUserControl.Title;
        }

        /// <summary>
        /// Saves the record and closes, asking the caller for a fresh record.
        /// </summary>
        void bbiCreateNew_ItemClick(object sender, ItemClickEventArgs e) {
            if (MyUserControl == null) return;
            MyUserControl.Metadata.toolsave_Click(sender, e);
            if (MyUserControl.Metadata.IsModified == ModifiedEnum.MODIFIED_SAVED || MyUserControl.Metadata.IsModified == 0) {
                create_new = true;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Adds a large button to the ribbon (to pagegroup, or to a new group of the first page),
        /// or reuses existed_baritem; a popup makes it a drop-down button.
        /// </summary>
        public static BarButtonItem AddRibbonItem(RibbonControl ribbon, string name, string caption, string description, string imageuri,
            ItemClickEventHandler click = null, PopupMenu popup = null, RibbonPageGroup pagegroup = null, BarButtonItem existed_baritem = null) {
            var item = existed_baritem ?? new BarButtonItem(ribbon.Manager, caption);
            item.Name = name;
            if (!string.IsNullOrEmpty(caption)) item.Caption = caption;
            item.RibbonStyle = RibbonItemStyles.Large;
            if (!string.IsNullOrEmpty(description))
                item.SuperTip = DevExpress.Utils.SuperToolTip.FromString(description);
            if (!string.IsNullOrEmpty(imageuri))
                item.ImageOptions.ImageUri.Uri = imageuri;
            if (click != null) item.ItemClick += click;
            if (popup != null) {
                item.ButtonStyle = BarButtonStyle.DropDown;
                item.ActAsDropDown = true;
                item.DropDownControl = popup;
            }
            if (existed_baritem == null) {
                if (pagegroup == null) {
                    var page = ribbon.Pages.Count > 0 ? ribbon.Pages[0] : ribbon.Pages.Add("");
                    if (page.Groups.Count > 0)
                        pagegroup = page.Groups[page.Groups.Count - 1];
                    else
                    {
                        pagegroup = new RibbonPageGroup();
                        page.Groups.Add(pagegroup);
                    }
                }
                pagegroup.ItemLinks.Add(item);
            }
            return item;
        }
    }
}
