/*
 * Builds a dashboard module that shows a DevExpress widget view of tiles (controls such as Clock,
 * BackupInfo and NotificationsView_UI) and a navigation group that switches the main form between
 * its desktop, spreadsheet and word-processing groups. The constructor runs the designer setup and
 * drops the tiles that ShouldInitialize rejects. It then colors the remaining tiles and restores a
 * per-class XML layout, which is saved again after every drag. Tile controls are created lazily in
 * the QueryControl handler from each document's ControlTypeName, and the same ShouldInitialize
 * check blocks disabled tiles there too. Header "reload" buttons call refresh methods on the
 * loaded tile controls.
 */
using DaltaVio;
using DaltaVio.DX.Helpers;
using DaltaVio.DX.Modules;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Widget;
using DaltaVio.DX.Modules.Desktop.Controls;
using tornevo.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using DevExpress.MailClient.Win;
using DaltaVio.DX.Modules.Office;
namespace DevExpress.ApplicationUI.Demos
{
    public partial class DashboardWidgets : BaseModule
    {
        /// <summary>
        /// Caption background colors handed out by SetWidgetsAppearances, cycling through the six
        /// entries by document position.
        /// </summary>
        Color[] WidgetColors = new Color[]
           {
            Color.FromArgb(0xFFADB4), // pink
			Color.FromArgb(0xFFF3B6), // yellow
			Color.FromArgb(0xE6C6E4), // purple
			Color.FromArgb(0xFFDBBD), // peach
			Color.FromArgb(0xBDE6FF), // blue
			Color.FromArgb(0xCCF5C2)  // green
           };

        /// <summary>
        /// Per-tile enable rules keyed by document ControlName; a tile with no entry is always
        /// enabled. The BackupInfo rule is false only when a connection exists and reports
        /// IsConnServer, since a null conn falls through to false and the tile stays on.
        /// </summary>
        Dict<Func<bool>> IsEnabled = new Dict<Func<bool>>
        {
            {
                typeof(BackupInfo).Name,
                () => !(Configuration.conn?.IsConnServer ?? false)
            },
            {
                // Named, not typeof: the payment-terminal tile (ucPOSBoxDetails) is written against a
                // card-terminal connection the core no longer has, and it is never shown.
                "ucPOSBoxDetails",
                () => false
            }
        };

        bool ShouldInitialize(BaseDocument document)
        {
            // Example: "BackupInfo" is a key, so its lambda decides; "Clock" is not, so it reaches
            // return true.
            if (IsEnabled.ContainsKey(document.ControlName))
                return IsEnabled[document.ControlName]();

            return true;
        }
        /// <summary>
        /// Module's constructor.
        /// </summary>
        public DashboardWidgets()
        {
            MessagePanel = null;
            components = null;
            InitializeComponent();
            // ToList snapshots the rejected documents first, because removing from Documents while
            // the Where query is still enumerating it would change the collection under the
            // enumerator. With the current table, ucPOSBoxDetails is always removed here, and
            // BackupInfo is removed too on a server connection.
            var widgetsToRemove = widgetView1.Documents.Where(x => !ShouldInitialize(x)).ToList();

            for (int i = 0; i < widgetsToRemove.Count; i++)
            {
                widgetView1.Documents.Remove(widgetsToRemove[i]);
            }

            SetupGlobalSettings();

            EditorHelper Editor = new EditorHelper();

            // Apply widgets appearances
            SetWidgetsAppearances();

            // Restore saved layout
            if (File.Exists(GetXmlFilename()))
                widgetView1.RestoreLayoutFromXml(GetXmlFilename());

            // Each finished drag overwrites the XML file, so the arrangement is read back by the
            // restore above the next time this module is constructed.
            widgetView1.EndDragging += widgetView1_EndDragging;
            widgetView1.PopupMenuShowing += (o, e) =>
            {
                // Cancels every context menu the widget view would show for its tiles.
                e.Cancel = true;
            };
        }
        internal WidgetView widgetview { get { return widgetView1; } }
        internal DocumentManager docmanager { get { return documentManager1; } }
        string GetXmlFilename()
        {
            // The file name depends on the runtime class, e.g. widgetview_DashboardWidgets.xml in
            // the settings directory, so a subclass keeps its own layout file.
            return Path.Combine(Configuration.app_data_settings_dir, "widgetview_" + GetType().Name + ".xml");
        }

        internal override void ShowModule(bool firstShow, NavBarGroup group)
        {
            base.ShowModule(firstShow, group);
            // Clears the wait cursor after the base show, so the module does not keep a busy
            // cursor once it is displayed.
            UseWaitCursor = false;
            Configuration.Out.RestoreCursor();
        }

        private void widgetView1_EndDragging(object sender, EventArgs e)
        {
            widgetView1.SaveLayoutToXml(GetXmlFilename());
        }

        #region Form methods
        public override string ModuleName
        {
            get { return DaltaVio.Properties.Resources.DashboardWidgets; }
        }

        internal override void InitModule(IDXMenuManager manager, object data)
        {
            base.InitModule(manager, data);

            NavBarGroup group = data as NavBarGroup;
            // Nav items are only built outside the designer; data is expected to be the
            // NavBarGroup, and a value of any other type reaches CreateNavBarItems as null.
            if (!DesignTimeTools.IsDesignMode)
            {
                CreateNavBarItems(group);
            }
        }

        /// <summary>
        /// Set by CreateNavBarItems and searched by GetControlByTag; it stays null until InitModule
        /// has run outside design mode.
        /// </summary>
        NavBarGroup NavBarGroup { get; set; }

        void CreateNavBarItems(NavBarGroup group)
        {
            NavBarGroup = group;
            // The final strings of these calls are the same values item_LinkClicked tests
            // ModuleData.Data against.
            NavBarItemLink nbiDesktop = AddNavBarItem(group, Resource1.Desktop, true, "home;size32x32;Office2013", "Desktop");
            NavBarItemLink nbiSpreadsheet = AddNavBarItem(group, Resource1.Spreadsheets, true, "grid;size32x32;Office2013", "Spreadsheet");
            NavBarItemLink nbiWordDocuments = AddNavBarItem(group, Resource1.WordProcessing, true, "edit;size32x32;Office2013", "WordProcessing");
            group.SelectedLink = nbiDesktop;
        }
        #endregion

		/// <summary>
		/// Dispatches on the clicked item's ModuleData.Data string; items whose tag is not a
		/// ModuleData with string Data fall through with nothing changed. Each matching branch
		/// records the desktop group's tag object, so the click is stored as that group's
		/// ActiveItemLink whichever group was opened.
		/// </summary>
		protected override void item_LinkClicked(object sender, NavBarLinkEventArgs e)
		{
            // There is nothing to switch until the main form exists.
            if (_Program.mainFormNew == null)
                return;
			object selectedGroup = null;
			if((e.Link.Item.Tag as ModuleData) != null && (e.Link.Item.Tag as ModuleData).Data is string)
			{
				if((e.Link.Item.Tag as ModuleData).Data.ToString() == "Desktop")
				{
                    _Program.mainFormNew.modulesNavigator.ChangeGroup(_Program.mainFormNew.nbgDesktop, "Desktop");
                    // Unbinds the spreadsheet bar controller when returning to the desktop; the
                    // spreadsheet branch binds it to the module's SpreadsheetControl.
                    _Program.mainFormNew.spreadsheetBarController.Control = null;
                    selectedGroup = _Program.mainFormNew.nbgDesktop.Tag as NavBarGroupTagObject;
                    UseWaitCursor = false;
				}
				else if((e.Link.Item.Tag as ModuleData).Data.ToString() == "Spreadsheet")
				{

					// The predicate matches objects whose type's assembly full name contains
					// XtraSpreadsheet; the word-processing branch uses XtraRichEdit, and the
					// voucher and file-manager branches pass one that matches nothing. The next
					// line requires the group's tag to be a NavBarGroupTagObject whose Module is
					// an OfficeSpreadsheet.
					_Program.mainFormNew.modulesNavigator.ChangeGroup(_Program.mainFormNew.SpreadsheetGroup, "Spreadsheet", (rb) => { return rb.GetType().Assembly.FullName.Contains("XtraSpreadsheet"); });
					_Program.mainFormNew.spreadsheetBarController.Control = ((_Program.mainFormNew.SpreadsheetGroup.Tag as NavBarGroupTagObject).Module as OfficeSpreadsheet).SpreadsheetControl;

                    selectedGroup = _Program.mainFormNew.nbgDesktop.Tag as NavBarGroupTagObject;
					UseWaitCursor = false;
					e.Link.NavBar.UseWaitCursor = false;
				}
				else if((e.Link.Item.Tag as ModuleData).Data.ToString() == "WordProcessing")
				{
					_Program.mainFormNew.modulesNavigator.ChangeGroup(_Program.mainFormNew.WordProcessingGroup, "WordProcessing", (rb) => { return rb.GetType().Assembly.FullName.Contains("XtraRichEdit"); });
					_Program.mainFormNew.richEditBarController.Control = ((_Program.mainFormNew.WordProcessingGroup.Tag as NavBarGroupTagObject).Module as OfficeWordProcessing).RichEditControl;

                    selectedGroup = _Program.mainFormNew.nbgDesktop.Tag as NavBarGroupTagObject;
					UseWaitCursor = false;
					e.Link.NavBar.UseWaitCursor = false;
				}
                else if ((e.Link.Item.Tag as ModuleData).Data.ToString() == "VoucherTypes")
                {
                    _Program.mainFormNew.modulesNavigator.ChangeGroup(_Program.mainFormNew.VoucherTypesGroup, "VoucherTypes", (rb) => { return false; });

                    selectedGroup = _Program.mainFormNew.nbgDesktop.Tag as NavBarGroupTagObject;
                    UseWaitCursor = false;
                    e.Link.NavBar.UseWaitCursor = false;
                }
                else if (e.Link.Item.Tag as ModuleData != null &&  (e.Link.Item.Tag as ModuleData).Data.ToString() == "FileManager")
				{
					_Program.mainFormNew.modulesNavigator.ChangeGroup(_Program.mainFormNew.FileManagerGroup, "FileManager", (rb) => { return false; });

                    selectedGroup = _Program.mainFormNew.nbgDesktop.Tag as NavBarGroupTagObject;
					UseWaitCursor = false;
					e.Link.NavBar.UseWaitCursor = false;
				}

				
			}

			// Example: clicking Spreadsheet sets the ActiveItemLink of nbgDesktop's tag to the
			// Spreadsheet link; a null selectedGroup fails this test and is skipped.
			if(selectedGroup is NavBarGroupTagObject)
			{
				(selectedGroup as NavBarGroupTagObject).ActiveItemLink = e.Link;
			}
		}

		internal void OpenControlByTag(string tag)
		{
			GetControlByTag(tag).PerformClick();
		}
		/// <summary>
		/// Linear search of the group's links for the first whose ModuleData.Data equals tag; it
		/// returns null when none matches, so OpenControlByTag needs a tag that exists. The
		/// (string) cast requires Data to be a string for each ModuleData link it passes before the
		/// match.
		/// </summary>
		internal NavBarItemLink GetControlByTag(string tag)
		{
			return NavBarGroup
				.ItemLinks
				.ToList()
				.Where(p => p.Item.Tag is ModuleData && (string)(p.Item.Tag as ModuleData).Data == tag)
				.FirstOrDefault();
		}

		public MessageFlyPanel MessagePanel;
		/// <summary>
		/// Sets up an error-styled panel with a single OK button that hides it, then starts a
		/// 5-second timer whose tick shows it. MessagePanel is null until this runs, since the
		/// constructor clears it.
		/// </summary>
		void InitTrialMessage()
		{
			MessagePanel = new MessageFlyPanel();
			MessagePanel.OwnerControl = this;
			MessagePanel.SetErrorStyle2();
			MessagePanel.Title = Resource1.TRIAL_ACTIVE_Caption;
			MessagePanel.Body = Resource1.Trial_mode_warning_All_data_will_be_lost_after_full_software_registration;
			MessagePanel.Button1.Text = "OK".S();
			MessagePanel.Button1.Click += (a, b) =>
			{
				MessagePanel.HidePopup();
			};
			MessagePanel.Button2.Visible = false;

			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
			t.Interval = 5000;
			t.Enabled = true;
			t.Start();
			// Subscribing after Start is enough, because a Forms timer raises Tick only through
			// the message loop, after this method returns.
			t.Tick += t_Tick;
		}

        /// <summary>
        /// Stops the timer on the first tick, so the popup appears once per InitTrialMessage call.
        /// </summary>
        void t_Tick(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.Timer).Stop();
            ShowPopup();
        }
        public UserControl GetDesktopControl(string controlname)
        {
            // The name must belong to a document still in the view, so tiles dropped in the
            // constructor cannot be looked up; the as cast gives null for a control that is not a
            // UserControl.
            return documentManager1.View.Documents.FindFirst(p => p.ControlName == controlname).Control as UserControl;
        }
        public void ShowPopup()
        {
            // Any exception from ShowPopup, including one from a null MessagePanel when
            // InitTrialMessage has not run, is logged instead of thrown.
            try
            {
                MessagePanel.ShowPopup();
            }
            catch (Exception ex)
            {
                Log.Exc(ex);
            }
		}

        /// <summary>
        /// The widget view raises this when it needs a tile's control. A rejected document returns
        /// without setting e.Control, so no control is created for it.
        /// </summary>
        private void widgetView1QueryControl(object sender, QueryControlEventArgs e)
        {
            // Type.GetType with a namespace-qualified name and no assembly part searches only the
            // calling assembly and the core library. Each ControlTypeName must therefore name a
            // type there that has a public parameterless constructor.
            if (!string.IsNullOrEmpty(e.Document.ControlTypeName))
            {
                if (!ShouldInitialize(e.Document))
                    return;

                e.Control = Activator.CreateInstance(Type.GetType(e.Document.ControlTypeName)) as Control;
            }
            else
                e.Control = new Control();
        }

        /// <summary>
        /// Gives each widget's caption one of the WidgetColors in turn (pink, yellow, purple, ...),
        /// in the order the widgets stand in the view.
        /// </summary>
        void SetWidgetsAppearances()
        {
            int i = 0;
            foreach (var document in widgetView1.Documents.OfType<DevExpress.XtraBars.Docking2010.Views.Widget.Document>())
            {
                // The index counts only Widget.Document items, so colors follow the order left
                // after the constructor's removals: Clock pink, BackupInfo yellow,
                // BoxDetailsDesktop purple, OnLineHelpSimple peach and NotificationsView_UI blue.
                // Without BackupInfo, BoxDetailsDesktop gets yellow, and a seventh tile would wrap
                // back to pink.
                document.AppearanceCaption.BackColor = WidgetColors[i++ % WidgetColors.Length];
                document.AppearanceCaption.Options.UseBackColor = true;
            }
        }

        /// <summary>
        /// Runs after a deferred tile control loads; the nested checks leave every other tile
        /// untouched.
        /// </summary>
        private void Widgetview_ControlLoaded(object sender, DeferredControlLoadEventArgs e)
        {
            if (e.Document == backupDocument) // hide db cloud sync ui
                if (Configuration.conn_server != null)
                    if (e.Control != null)
                        e.Control.Visible = false;
        }

        private void notifications_CustomButtonClick(object sender, ButtonEventArgs e)
        {
            if ((sender as Document).Control is NotificationsView_UI notificationsWidget)
            {
                // "reload" is the tag given to the header button in InitializeComponent; the
                // button is disabled while ReloadView runs.
                if (e.Button.Properties.Tag as string == "reload")
                {
                    e.Button.Properties.Enabled = false;
                    notificationsWidget.ReloadView();
                    e.Button.Properties.Enabled = true;
                }
            }
        }

        private async void backupDocument_CustomButtonClick(object sender, ButtonEventArgs e)
        {
            if ((sender as Document).Control is BackupInfo widget)
            {
                if (e.Button.Properties.Tag as string == "reload")
                {
                    // The button stays disabled while ReloadCloudDb is awaited and is enabled
                    // again when it completes, so a second click cannot start another reload
                    // meanwhile.
                    e.Button.Properties.Enabled = false;

                    await widget.ReloadCloudDb();

                    e.Button.Properties.Enabled = true;
                }
            }

		}

        /// <summary>
        /// Container that owns the designer-created manager, view, documents and stack groups;
        /// Dispose frees them through it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Docking2010.DocumentManager documentManager1;
        private DevExpress.XtraBars.Docking2010.Views.Widget.WidgetView widgetView1;
        private DevExpress.XtraBars.Docking2010.Views.Widget.Document dateTimeDocument;
        private DevExpress.XtraBars.Docking2010.Views.Widget.Document backupDocument;
        private DevExpress.XtraBars.Docking2010.Views.Widget.Document BoxDetailsDocument;
        private DevExpress.XtraBars.Docking2010.Views.Widget.Document OnLineHelpDocument;
        private DevExpress.XtraBars.Docking2010.Views.Widget.Document POSBoxDetailsDocument;
        private DevExpress.XtraBars.Docking2010.Views.Widget.Document notifications;
        private DevExpress.XtraBars.Docking2010.Views.Widget.StackGroup stackGroup1;
        private DevExpress.XtraBars.Docking2010.Views.Widget.StackGroup stackGroup2;
        private DevExpress.XtraBars.Docking2010.Views.Widget.StackGroup stackGroup3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Six documents go into the view but only five into the three stack groups: backup with
        /// box details, clock with help, and notifications alone, which leaves
        /// POSBoxDetailsDocument in none. Each document disables close, collapse, dock, float,
        /// maximize and resize, and the backup and notifications headers get a refresh button
        /// tagged "reload".
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraBars.Docking.CustomHeaderButtonImageOptions customHeaderButtonImageOptions1 = new DevExpress.XtraBars.Docking.CustomHeaderButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraBars.Docking.CustomHeaderButtonImageOptions customHeaderButtonImageOptions2 = new DevExpress.XtraBars.Docking.CustomHeaderButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            this.documentManager1 = new DevExpress.XtraBars.Docking2010.DocumentManager(this.components);
            this.widgetView1 = new DevExpress.XtraBars.Docking2010.Views.Widget.WidgetView(this.components);
            this.dateTimeDocument = new DevExpress.XtraBars.Docking2010.Views.Widget.Document(this.components);
            this.backupDocument = new DevExpress.XtraBars.Docking2010.Views.Widget.Document(this.components);
            this.BoxDetailsDocument = new DevExpress.XtraBars.Docking2010.Views.Widget.Document(this.components);
            this.OnLineHelpDocument = new DevExpress.XtraBars.Docking2010.Views.Widget.Document(this.components);
            this.POSBoxDetailsDocument = new DevExpress.XtraBars.Docking2010.Views.Widget.Document(this.components);
            this.notifications = new DevExpress.XtraBars.Docking2010.Views.Widget.Document(this.components);
            this.stackGroup1 = new DevExpress.XtraBars.Docking2010.Views.Widget.StackGroup(this.components);
            this.stackGroup2 = new DevExpress.XtraBars.Docking2010.Views.Widget.StackGroup(this.components);
            this.stackGroup3 = new DevExpress.XtraBars.Docking2010.Views.Widget.StackGroup(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.documentManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.widgetView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backupDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoxDetailsDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OnLineHelpDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.POSBoxDetailsDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.notifications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackGroup3)).BeginInit();
            this.SuspendLayout();
            // 
            // documentManager1
            // 
            this.documentManager1.ContainerControl = this;
            this.documentManager1.ShowThumbnailsInTaskBar = DevExpress.Utils.DefaultBoolean.False;
            this.documentManager1.View = this.widgetView1;
            this.documentManager1.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
            this.widgetView1});
            // 
            // widgetView1
            // 
            this.widgetView1.AllowDocumentStateChangeAnimation = DevExpress.Utils.DefaultBoolean.True;
            this.widgetView1.Documents.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseDocument[] {
            this.dateTimeDocument,
            this.backupDocument,
            this.BoxDetailsDocument,
            this.OnLineHelpDocument,
            this.POSBoxDetailsDocument,
            this.notifications});
            this.widgetView1.RootContainer.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.widgetView1.StackGroups.AddRange(new DevExpress.XtraBars.Docking2010.Views.Widget.StackGroup[] {
            this.stackGroup1,
            this.stackGroup2,
            this.stackGroup3});
            this.widgetView1.QueryControl += new DevExpress.XtraBars.Docking2010.Views.QueryControlEventHandler(this.widgetView1QueryControl);
            this.widgetView1.ControlLoaded += new DevExpress.XtraBars.Docking2010.Views.DeferredControlLoadEventHandler(this.Widgetview_ControlLoaded);
            // 
            // dateTimeDocument
            // 
            this.dateTimeDocument.Caption = "Ημέρα & Ώρα";
            this.dateTimeDocument.ControlName = "Clock";
            this.dateTimeDocument.ControlTypeName = "DevExpress.ApplicationUI.Demos.Clock";
            this.dateTimeDocument.Height = 115;
            this.dateTimeDocument.Properties.AllowClose = DevExpress.Utils.DefaultBoolean.False;
            this.dateTimeDocument.Properties.AllowCollapse = DevExpress.Utils.DefaultBoolean.False;
            this.dateTimeDocument.Properties.AllowDock = DevExpress.Utils.DefaultBoolean.False;
            this.dateTimeDocument.Properties.AllowFloat = DevExpress.Utils.DefaultBoolean.False;
            this.dateTimeDocument.Properties.AllowMaximize = DevExpress.Utils.DefaultBoolean.False;
            this.dateTimeDocument.Properties.AllowResize = DevExpress.Utils.DefaultBoolean.False;
            this.dateTimeDocument.Width = 411;
            // 
            // backupDocument
            // 
            this.backupDocument.Caption = "Αντίγραφα Ασφαλείας";
            this.backupDocument.ControlName = "BackupInfo";
            this.backupDocument.ControlTypeName = "DevExpress.ApplicationUI.Demos.BackupInfo";
            customHeaderButtonImageOptions1.ImageUri.Uri = "Refresh;Size16x16;GrayScaled";
            this.backupDocument.CustomHeaderButtons.AddRange(new DevExpress.XtraBars.Docking2010.IButton[] {
            new DevExpress.XtraBars.Docking.CustomHeaderButton("Button", false, customHeaderButtonImageOptions1, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, true, serializableAppearanceObject1, "reload", -1)});
            this.backupDocument.Height = 221;
            this.backupDocument.Properties.AllowClose = DevExpress.Utils.DefaultBoolean.False;
            this.backupDocument.Properties.AllowCollapse = DevExpress.Utils.DefaultBoolean.False;
            this.backupDocument.Properties.AllowDock = DevExpress.Utils.DefaultBoolean.False;
            this.backupDocument.Properties.AllowFloat = DevExpress.Utils.DefaultBoolean.False;
            this.backupDocument.Properties.AllowMaximize = DevExpress.Utils.DefaultBoolean.False;
            this.backupDocument.Properties.AllowResize = DevExpress.Utils.DefaultBoolean.False;
            this.backupDocument.Width = 469;
            this.backupDocument.CustomButtonClick += new DevExpress.XtraBars.Docking2010.ButtonEventHandler(this.backupDocument_CustomButtonClick);
            // 
            // BoxDetailsDocument
            // 
            this.BoxDetailsDocument.Caption = "Φορολογικός Μηχανισμός Σήμανσης (ΕΑΦΔΣΣ)";
            this.BoxDetailsDocument.ControlName = "BoxDetailsDesktop";
            this.BoxDetailsDocument.ControlTypeName = "DevExpress.ApplicationUI.Demos.BoxDetailsDesktop";
            this.BoxDetailsDocument.Height = 290;
            this.BoxDetailsDocument.Properties.AllowClose = DevExpress.Utils.DefaultBoolean.False;
            this.BoxDetailsDocument.Properties.AllowCollapse = DevExpress.Utils.DefaultBoolean.False;
            this.BoxDetailsDocument.Properties.AllowDock = DevExpress.Utils.DefaultBoolean.False;
            this.BoxDetailsDocument.Properties.AllowFloat = DevExpress.Utils.DefaultBoolean.False;
            this.BoxDetailsDocument.Properties.AllowMaximize = DevExpress.Utils.DefaultBoolean.False;
            this.BoxDetailsDocument.Properties.AllowResize = DevExpress.Utils.DefaultBoolean.False;
            this.BoxDetailsDocument.Width = 469;
            // 
            // OnLineHelpDocument
            // 
            this.OnLineHelpDocument.Caption = "Βοήθεια";
            this.OnLineHelpDocument.ControlName = "OnLineHelpSimple";
            this.OnLineHelpDocument.ControlTypeName = "DaltaVio.DX.Modules.Desktop.Controls.OnLineHelpSimple";
            this.OnLineHelpDocument.Height = 180;
            this.OnLineHelpDocument.Properties.AllowClose = DevExpress.Utils.DefaultBoolean.False;
            this.OnLineHelpDocument.Properties.AllowCollapse = DevExpress.Utils.DefaultBoolean.False;
            this.OnLineHelpDocument.Properties.AllowDock = DevExpress.Utils.DefaultBoolean.False;
            this.OnLineHelpDocument.Properties.AllowFloat = DevExpress.Utils.DefaultBoolean.False;
            this.OnLineHelpDocument.Properties.AllowMaximize = DevExpress.Utils.DefaultBoolean.False;
            this.OnLineHelpDocument.Properties.AllowResize = DevExpress.Utils.DefaultBoolean.False;
            this.OnLineHelpDocument.Width = 469;
            // 
            // POSBoxDetailsDocument
            // 
            this.POSBoxDetailsDocument.Caption = "Τερματικό Πληρωμών POS";
            this.POSBoxDetailsDocument.ControlName = "ucPOSBoxDetails";
            this.POSBoxDetailsDocument.ControlTypeName = "DaltaVio.DX.Modules.Desktop.Controls.ucPOSBoxDetails";
            this.POSBoxDetailsDocument.Height = 220;
            this.POSBoxDetailsDocument.Properties.AllowClose = DevExpress.Utils.DefaultBoolean.False;
            this.POSBoxDetailsDocument.Properties.AllowCollapse = DevExpress.Utils.DefaultBoolean.False;
            this.POSBoxDetailsDocument.Properties.AllowDock = DevExpress.Utils.DefaultBoolean.False;
            this.POSBoxDetailsDocument.Properties.AllowFloat = DevExpress.Utils.DefaultBoolean.False;
            this.POSBoxDetailsDocument.Properties.AllowMaximize = DevExpress.Utils.DefaultBoolean.False;
            this.POSBoxDetailsDocument.Properties.AllowResize = DevExpress.Utils.DefaultBoolean.False;
            this.POSBoxDetailsDocument.Width = 469;
            // 
            // notifications
            // 
            this.notifications.Caption = "Ειδοποιήσεις";
            this.notifications.ControlName = "NotificationsView_UI";
            this.notifications.ControlTypeName = "DaltaVio.DX.Modules.NotificationsView_UI";
            customHeaderButtonImageOptions2.ImageUri.Uri = "Refresh;Size16x16;GrayScaled";
            this.notifications.CustomHeaderButtons.AddRange(new DevExpress.XtraBars.Docking2010.IButton[] {
            new DevExpress.XtraBars.Docking.CustomHeaderButton("", false, customHeaderButtonImageOptions2, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, true, serializableAppearanceObject2, "reload", -1)});
            this.notifications.Height = 380;
            this.notifications.Properties.AllowClose = DevExpress.Utils.DefaultBoolean.False;
            this.notifications.Properties.AllowCollapse = DevExpress.Utils.DefaultBoolean.False;
            this.notifications.Properties.AllowDock = DevExpress.Utils.DefaultBoolean.False;
            this.notifications.Properties.AllowFloat = DevExpress.Utils.DefaultBoolean.False;
            this.notifications.Properties.AllowMaximize = DevExpress.Utils.DefaultBoolean.False;
            this.notifications.Properties.AllowResize = DevExpress.Utils.DefaultBoolean.False;
            this.notifications.Width = 469;
            this.notifications.CustomButtonClick += new DevExpress.XtraBars.Docking2010.ButtonEventHandler(this.notifications_CustomButtonClick);
            // 
            // stackGroup1
            // 
            this.stackGroup1.Items.AddRange(new DevExpress.XtraBars.Docking2010.Views.Widget.Document[] {
            this.backupDocument,
            this.BoxDetailsDocument});
            // 
            // stackGroup2
            // 
            this.stackGroup2.Items.AddRange(new DevExpress.XtraBars.Docking2010.Views.Widget.Document[] {
            this.dateTimeDocument,
            this.OnLineHelpDocument});
            // 
            // stackGroup3
            // 
            this.stackGroup3.Items.AddRange(new DevExpress.XtraBars.Docking2010.Views.Widget.Document[] {
            this.notifications});
            // 
            // DashboardWidgets
            // 
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DashboardWidgets";
            this.Size = new System.Drawing.Size(1176, 769);
            ((System.ComponentModel.ISupportInitialize)(this.documentManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.widgetView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backupDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoxDetailsDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OnLineHelpDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.POSBoxDetailsDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.notifications)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackGroup3)).EndInit();
            this.ResumeLayout(false);
        }
	}
}
