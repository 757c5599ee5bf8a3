/*
 * Overlays DevExpress adorner guides on a WinForms form so a user can point at ribbon pages, bar
 * items, tab pages and editor controls and inspect their accessibility data. The constructor hooks
 * the adorner manager and the form's KeyDown: F2 toggles the guides, F5 rebuilds them while shown,
 * and Escape hides them. Each rebuild clears the elements, then adds a window badge and one guide
 * per found element. When a guide asks for its flyout, an AccessibilityInfo is resolved for the
 * target and FlyoutPanelHelper builds a panel with a property grid. That helper keeps static
 * editors and a grid that each new flyout replaces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.VisualEffects;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using DevExpress.XtraGrid;

using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.API;
using tornevo.Core;
using System.Reflection;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;


using static tornevo.Core.Configuration;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.Accessibility;

namespace DaltaVio.DX.Forms
{
        /// <summary>
        /// It helps to write and check scripts for the UI automation.
        /// </summary>
        public class AutomationUI
    {
      

        /// <summary>
        /// The form becomes the adorner manager's Owner, which OwnerForm later reads back; the
        /// guides stay hidden until ToggleVisibility sets ShowGuides.
        /// </summary>
        public AutomationUI(Form form)
        {
            AdornerUIManager = new AdornerUIManager();
            AdornerUIManager.Owner = form;
            AdornerUIManager.Click += AdornerUIManager_Click;
            AdornerUIManager.QueryGuideFlyoutControl += AdornerUIManager_QueryGuideFlyoutControl;
            form.KeyDown += Form_KeyDown;
            AdornerUIManager.SelectedElementChanged += AdornerUIManager_SelectedElementChanged;

        }

        /// <summary>
        /// Merges data for a DXAccessible query: the info from AccessibilityInfo.Get(e) keeps its
        /// own Name and DescriptionActual and only takes those of a fresh AccessibilityInfo where
        /// they are null, then Update(e) applies it to the event.
        /// </summary>
        public static void DXAccessible_QueryAccessibleInfo(object? sender, DevExpress.Accessibility.DXAccessible.QueryAccessibleInfoEventArgs e)
        {
            var r = new Result<AccessibilityInfo>();
            string msg = nameof(AccessibilityInfo);
            try
            {
                // Guarded so that if e.ToString() throws, the message prefix stays as just the
                // type name.
                msg = msg + " (" + e.ToString() + "): ";
            }
            catch (Exception)
            {
            }
            var info = AccessibilityInfo.Get(e);
            if (info != null)
            {
                var a = new AccessibilityInfo(e.OwnerControl, e.Owner);
                if (a != null)
                {
                    info.Name = info.Name ?? a.Name;
                    info.DescriptionActual = info.DescriptionActual ?? a.DescriptionActual;
                }
                
                r.Object = info;
                info.Update(e);
            }
            else
            {
                r.AddError($"{msg}BaseAccessible not found.");
            }

            // The result is written to the log only when r.Finished is false.
            if (!r.Finished) Log.WriteResult(r);
        }

        #region flyoutpopup
        /// <summary>
        /// Builds the flyout for a clicked guide by turning its target into an AccessibilityInfo,
        /// trying the type checks in order; a LayoutControlGroup outside a tabbed group falls
        /// through to the later checks.
        /// </summary>
        private void AdornerUIManager_QueryGuideFlyoutControl(object? sender, QueryGuideFlyoutControlEventArgs e)
        {
            var r = new Result<AccessibilityInfo>();
            var obj = e.SelectedElement.TargetElement;
            var msg = $"QueryGuideFlyoutControl {obj.ToString()}: ";
            Log.WriteLine($"QueryGuideFlyoutControl: {obj.ToString()}");
            AccessibilityInfo? info = null;
            string propertyname = "DXAccessible";
            // in this case, the find obj. will be of type BaseAccessible
            if (obj is XtraTabPage) propertyname = "DXAccessibleHeader";
            if (obj is LayoutControlGroup group && group.IsInTabbedGroup) info = new AccessibilityInfo(group);
            else if (obj is RibbonPage rp) info = new AccessibilityInfo(rp);
            else if (obj is IAccessiblePropertiesProvider x) info = new AccessibilityInfo(x);
            else if (obj is NavigationBarItem nbi) info = new AccessibilityInfo(nbi);
            else
            {
                // Last resort: reads the first non-public instance property of the given name that
                // yields a BaseAccessible.
                BaseAccessible? dxacc = ReflectionUtils.GetAllPropertiesInfo<BaseAccessible>(obj, false, propertyname, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty).FirstOrDefault().Value;

                if (dxacc != null) info = new AccessibilityInfo(dxacc);
                else r.AddError($"{msg}cannot find Accessibility info.");
            }

            r.Object = info;

            // With no info found, GetFlyoutPanel returns null, so the guide gets no flyout
            // control.
            e.Control = FlyoutPanelHelper.GetFlyoutPanel(info);
            if (!r.Finished) Log.WriteResult(r);
        }
        #endregion
        private void Form_KeyDown(object? sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                ToggleVisibility();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F5 && IsVisible)
            {
                AddAll();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                if (IsVisible) { ToggleVisibility(); e.Handled = true; }
            }
        }

        
        public AdornerUIManager AdornerUIManager { get; private set; }


        private void AdornerUIManager_Click(object? sender, MouseEventArgs e)
        {
        }

        internal static AutomationUI SetForm(Form form)
        {
            var c = new AutomationUI(form);
            c.AddAll();
            c.AdornerUIManager.ShowGuides = DefaultBoolean.Default;
            return c;
        }


        #region all
        /// <summary>
        /// Clears the elements first so repeated F5 presses or toggles do not stack duplicate
        /// guides.
        /// </summary>
        private void AddAll()
        {
            AdornerUIManager.Elements?.Clear();
            AddWindow();
            // The query is lazy and is enumerated twice, once here and once for the selected
            // pages' items below.
            var pages = OwnerForm.GetAll<RibbonControl>()
                .SelectMany(x => x.TotalPageCategory.GetVisiblePages().Cast<RibbonPage>());
            AddAll(pages);


            // Only item links in visible groups of the currently selected ribbon page get guides,
            // e.g. tabs Home and View give guides for both pages but only Home's buttons while
            // Home is selected.
            var pageitems = pages.Where(p => p.PageInfo.IsSelected)
                .SelectMany(p => p.Groups.Where(x => x.Visible)
                .SelectMany(g => g.ItemLinks.Where(x => x.Visible)));
            AddAll(pageitems);

            var navbaritems = this.OwnerForm.GetAll<OfficeNavigationBar>()
                .SelectMany(x => x.Items.Where(a => a.Visible));
            AddAll(navbaritems);

            var tabgroups = this.OwnerForm.GetAll<LayoutControl>()
                .SelectMany(x => x.Items.OfType<TabbedGroup>().Where(a => a.Visible))
                .ToList();
            var tabpages = tabgroups.SelectMany(x => x.TabPages).Where(x => x.Visible);
            AddAll(tabpages);

            var tabs = this.OwnerForm.GetAll<XtraTabPage>().Where(x => x.PageVisible);
            AddAll(tabs);

            // buttons, inputfields, etc.
            AddAll<DevExpress.XtraEditors.BaseControl>(false);
        }
        /// <summary>
        /// Null when the manager's owner is not a Form; AddWindow then adds nothing.
        /// </summary>
        private Form OwnerForm => (this.AdornerUIManager.Owner as Form);

        private void AddWindow()
        {
            if (this.OwnerForm == null) return;
            var info = new AccessibilityInfo(OwnerForm);
            // The window gets a hidden badge carrying its accessibility description rather than a
            // guide.
            AdornerUIManager.Elements.Add(SetBadgeOnElement(OwnerForm, info.Description, false));
        }

        /// <summary>
        /// With focusable_only true, controls whose CanFocus is false are skipped.
        /// </summary>
        private void AddAll<T>(bool focusable_only = true) where T : Control
        {
            var cols = OwnerForm.GetAll<T>().Where(x => !focusable_only || x.CanFocus);
            AddAll(cols);
        }
        private void AddAll(IEnumerable<object> all)
        {
            // Elements refused by SetGuideOnElement come back as null and are dropped before
            // AddRange.
            var a = all.Select(x => SetGuideOnElement(x, null, false)).Where(x => x != null).ToList<AdornerElement>();
            AdornerUIManager.Elements.AddRange(a);
        }
        private void AdornerUIManager_SelectedElementChanged(object? sender, AdornerUIEventArgs e)
        {
        }
        #endregion


        #region element
        /// <summary>
        /// Returns null for PictureEdit targets; any other object gets a guide covering the whole
        /// element, with its flyout panel allowed and shown on the right.
        /// </summary>
        public static Guide? SetGuideOnElement(object el, string? text = null, bool setvisible = false)
        {
            if (el is PictureEdit) return null;
            Guide o = new();
            o.TargetElement = el;
            o.Properties.AllowFlyoutPanel = DevExpress.Utils.DefaultBoolean.True;
            o.TargetElementRegion = TargetElementRegion.Element;
            o.Properties.FlyoutLocation = GuideFlyoutLocation.Right;
   
            return o;
        }
        /// <summary>
        /// The badge text falls back from the given text to AccessibleName, then Name, then "?".
        /// </summary>
        public static DevExpress.Utils.VisualEffects.Badge SetBadgeOnElement<T>(T el, string? text = null, bool setvisible = false) where T : System.Windows.Forms.Control
        {
            text = text ?? el.AccessibleName ?? el.Name ?? "?";
            var badge = new DevExpress.Utils.VisualEffects.Badge();
            badge.Properties.Location = System.Drawing.ContentAlignment.TopRight;
            // Shifts the badge 60 pixels left and 14 down from the element's top-right corner.
            badge.Properties.Offset = new Point(-60, 14);
            badge.Properties.Text = text;
            badge.Properties.TextMargin = new Padding(1);
            badge.TargetElement = el;
            // Created hidden, so the badge does not appear until something sets it visible.
            badge.Visible = false;
            badge.TargetElementRegion = TargetElementRegion.Element;
            return badge;
        }
        #endregion



        bool IsVisible { get; set; }
        internal void ToggleVisibility()
        {
            // Turning the guides on rebuilds all elements, so they match the controls and pages
            // visible at that moment.
            IsVisible = !IsVisible;
            AdornerUIManager.ShowGuides = IsVisible.ToDXBoolean();
            if (IsVisible) AddAll();
        }

        /// <summary>
        /// Builds flyout content; its static fields are shared by all flyouts, and the button
        /// handlers always act on the most recently built panel and grid.
        /// </summary>
        public static class FlyoutPanelHelper
        {
            private static DevExpress.XtraEditors.XtraPanel? FlyoutPanel { get; set; } = null;

            /// <summary>
            /// The clipboard button is recreated on each call, while the two repository editors and
            /// their buttons are created once and reused.
            /// </summary>
            private static void PrepareStatic()
            {
                sb = new SimpleButton { Text = "Copy to clipboard" };
                sb.Click += (o, e) =>
                {
                    // Copies the Name of the AccessibilityInfo stored in the latest panel's Tag.
                    string? text = (FlyoutPanel.Tag as AccessibilityInfo)?.Name;
                    CopyToClipboard(text);
                };

                if (propertyeditor == null)
                {
                    propertyeditor = new();
                    propertyeditor.Buttons.Clear();
                    copybutton = new("copy", ButtonPredefines.OK);
                    copybutton.Click += (o, e) =>
                    {
                        // Copies the displayed value of whichever grid row has focus.
                        string? text = pgrid.FocusedRow?.Properties.Value?.ToString();
                        CopyToClipboard(text);
                    };
                    propertyeditor.Buttons.Add(copybutton);
                }
                if (fullbuttoneditor == null)
                {
                    fullbuttoneditor = new();
                    fullbuttoneditor.TextEditStyle = TextEditStyles.DisableTextEditor;
                    createbutton = new("create", ButtonPredefines.Up);
                    // The focused row's value is cast to UIActions and used to pick the action
                    // whose script is built.
                    createbutton.Click += (o, e) => BuildUIActionScript(pgrid.FocusedRow, (UIActions)pgrid.FocusedRow?.Properties.Value);
                    fullbuttoneditor.Buttons.Clear();
                    fullbuttoneditor.Buttons.Add(createbutton);
                }
            }

            /// <summary>
            /// Looks up the first UIAction of the grid's object whose Action matches, links the
            /// info to it and shows its generated script lines in a dialog; if nothing matches,
            /// nothing is shown.
            /// </summary>
            private static void BuildUIActionScript(DevExpress.XtraVerticalGrid.Rows.BaseRow row, UIActions action)
            {
                AccessibilityInfo? info = pgrid.GetRecordObject(0) as AccessibilityInfo;
                UIAction? obj;
                if (info != null && (obj = info.UIActions.FirstOrDefault(x => x.Action == action)) != null)
                {
                    obj.Info = info;
                    
                    string[] s = obj.GetScript("ouga");
                    Out.ShowDialog(s.ToTextLines(), null, OutChoices.OK);
                }
            }

            /// <summary>
            /// Returns null for a null info; otherwise builds a new panel each time with the
            /// property grid stacked above the clipboard button.
            /// </summary>
            public static Control? GetFlyoutPanel(AccessibilityInfo info)
            {
                if (info == null) return null;

                PrepareStatic();


                FlyoutPanel = new DevExpress.XtraEditors.XtraPanel();
                FlyoutPanel.AutoSize = true;
                FlyoutPanel.SuspendLayout();
                FlyoutPanel.Controls.Clear();

                var infolayout = new DevExpress.XtraLayout.LayoutControl();

                infolayout.AddItem("", SetupPropertyGrid(info)).TextVisible = false;
                infolayout.AddItem("", sb).TextVisible = false;
                infolayout.Dock = DockStyle.Fill;
                infolayout.AutoSize = true;
                FlyoutPanel.Controls.Add(infolayout);
                FlyoutPanel.ResumeLayout();
                // The Tag is what the clipboard button reads, so it must hold the info shown in
                // this panel.
                FlyoutPanel.Tag = info;
                return FlyoutPanel;
            }

            private static void CopyToClipboard(string? text)
            {
                // Null or empty text copies nothing and shows no message.
                if (string.IsNullOrEmpty(text)) return;
                System.Windows.Forms.Clipboard.SetText(text);
                Out.ShowInfo($"Copied: {text}");
            }

            /// <summary>
            /// Replaces the shared grid with a new one, so the editor buttons' handlers refer to
            /// this flyout's grid and record.
            /// </summary>
            private static PropertyGridControl SetupPropertyGrid(AccessibilityInfo info)
            {
                pgrid = null;
                pgrid = new DevExpress.XtraVerticalGrid.PropertyGridControl();
                pgrid.MinimumSize = new System.Drawing.Size(250, 220);
                pgrid.ActiveViewType = DevExpress.XtraVerticalGrid.PropertyGridView.Office;
                pgrid.AutoGenerateRows = true;
                pgrid.Dock = DockStyle.Fill;
                pgrid.OptionsView.AllowRowHeaderReadOnlyAppearance = DevExpress.Utils.DefaultBoolean.False;
                pgrid.OptionsView.ShowRootCategories = false;
                pgrid.OptionsView.EditorAlignment = DevExpress.XtraVerticalGrid.EditorAlignment.Right;
                // Must be attached before SelectedObject is set, so rows are generated from the
                // filtered descriptors.
                pgrid.CustomPropertyDescriptors += (object o, DevExpress.XtraVerticalGrid.Events.CustomPropertyDescriptorsEventArgs e) =>
                {
                    var col = new PropertyDescriptorCollection(null);
                    // Adds one extra row per UIAction, named after its action, under the "Action"
                    // category.
                    var extraProperties = (e.Source as AccessibilityInfo).UIActions.Select(x => new CustomPropertyDescriptor(x, x.Action.ToString(), "Action"));
                    // Keeps only properties whose value is not null or default, then merges in the
                    // action rows; Union drops duplicates.
                    var uiactionprops = e.Properties.Cast<PropertyDescriptor>().Where(x => !x.GetValue(e.Source).IsNullOrDefault()).Union(extraProperties);
                    foreach (var p in uiactionprops)
                    {
                        col.Add(p);
                    }
                    // Sort with a name list puts "Name" first and orders the rest alphabetically.
                    e.Properties = col.Sort(new string[] { "Name" });
                };
                pgrid.SelectedObject = info;
                // Visits only the direct children of the top-level rows: action rows get the
                // create-button editor, all other rows become read-only with a copy button.
                pgrid.Rows.SelectMany(x => x.ChildRows).ToList().ForEach(x =>
                {
                    if (x.Properties.RowType == typeof(UIActions)) x.Properties.RowEdit = fullbuttoneditor;
                    else
                    {
                        x.Properties.RowEdit = propertyeditor;
                        x.Properties.ReadOnly = true;
                    }
                });

                return pgrid;
            }

            /// <summary>
            /// Shared static state, set by PrepareStatic and SetupPropertyGrid and read by the
            /// button handlers.
            /// </summary>
            private  static SimpleButton? sb { get; set; } = null;
            private static DevExpress.XtraEditors.Controls.EditorButton? copybutton { get; set; } = null;
            private static DevExpress.XtraEditors.Controls.EditorButton? createbutton { get; set; } = null;
            private static PropertyGridControl pgrid = null;
            private static RepositoryItemButtonEdit? propertyeditor = null;
            private static RepositoryItemButtonEdit? fullbuttoneditor = null;
        }
    }


    /// <summary>
    /// Defines the UI roles of UI elemnts related to given obj.
    /// </summary>
    public class UIRolesAttribute : System.Attribute
    {
        /// <summary>
        /// Stores the given roles array as passed; with no arguments it holds an empty array.
        /// </summary>
        public UIRolesAttribute(params AccessibleRole[] roles) => Roles = roles;
        public AccessibleRole[] Roles { get; }
    }
}
