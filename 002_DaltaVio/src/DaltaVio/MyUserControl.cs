/*
 * Base user control for pages that implement IUCExtension and are hosted either in a document or
 * in a modal form reached through Metadata. Objects registered with AddDisposable are disposed
 * together with the child controls when the control is disposed, and a BehaviorManager is created
 * on first request and joins that list. Setting Title runs ProcessTitle, which picks a prefix from
 * EmptyTile or TitlePrefix, and then ProcessTitleModified, which writes the caption to the
 * document or modal form. Initialization follows the BeginInit/EndInit pattern, and
 * SetEndInitOnFormShown can defer EndInit until the parent form is first shown.
 */
using DaltaVio.DX.Controls.DXLayout;
using DaltaVio.DX.Forms;
using DaltaVio.DX.Helpers;
using DevExpress.Data.Filtering;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Behaviors;
using DevExpress.Utils.Extensions;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList.Columns;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using DaltaVio.DX.Controls.DXLayout;
using DaltaVio.DX.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Behaviors;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList.Columns;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using System.Linq;
using System;
using tornevo.Core.ORM.Model;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using DaltaVio.DX;

namespace DaltaVio
{
    public class MyUserControl : DevExpress.XtraEditors.XtraUserControl, IUCExtension
    {
        /// <summary>
        /// Disposed in insertion order by OnDisposing; AddDisposable keeps nulls and duplicates out
        /// of it.
        /// </summary>
        private List<IDisposable> Disposables = new List<IDisposable>();
        private string title;
        /// <summary>
        /// Keyed by a behavior type's Name; each list holds the names that IsAttached looks up for
        /// that type.
        /// </summary>
        Dictionary<string, List<string>> attachedContainers = new Dictionary<string, List<string>>();
        /// <summary>
        /// Created on the first GetBehaviorManager call and disposed with the control through
        /// Disposables.
        /// </summary>
        DevExpress.Utils.Behaviors.BehaviorManager behaviorManager = null;
        MetaData metadata;
        private bool hasfixedsize = false;
        /// <summary>
        /// Created lazily by the EventHelper getter.
        /// </summary>
        EventRegistrationHelper eventhelper = null;

        #region "Configuration"

        /// <summary>
        /// Shortcuts onto the shared static Configuration; Out is null whenever Configuration.Out
        /// is not an XtraOut, because of the as-cast.
        /// </summary>
        protected XtraOut Out => Configuration.Out as XtraOut;
        protected alneria.Connectivity.ConnBase conn => Configuration.conn;
        protected alneria.ORM.Model.OptionsBase options => Configuration.options;
        protected int opt_code => Configuration.opt_code;
        #endregion

        #region "Interface IUCExtension Members"
        /// <summary>
        /// Derived pages override this; the base reports MASTERLIST.
        /// </summary>
        public virtual PageType PageType { get { return PageType.MASTERLIST; } }

        public virtual Type ListType
        {
            get { return null; }
        }

        /// <summary>
        /// The base reload only clears tab error icons, so Metadata must be set before it is
        /// called.
        /// </summary>
        public virtual void ReloadData()
        {
            this.Metadata.CleanTabErrorIcons(this);
        }

        public ActivityEnum Activity { get; set; }

        public ToolTipController ToolTip { get; set; }

        public bool Cancelled { get; set; }

        public object Changed { get; set; }

        public long CurrentVersion { get; set; }

        /// <summary>
        /// Static, so one repository is shared by every instance.
        /// </summary>
        public static PersistentRepository PersistentRepository { get; set; }
        public object[] Args { get; set; }

        /// <summary>
        /// The getter returns the processed text, not the assigned value: with TitlePrefix
        /// "Orders", assigning "42" makes Title "Orders: 42".
        /// </summary>
        public string Title
        {
            get { return title; }
            set
            {
                ProcessTitle(value);
            }
        }

        internal virtual bool UpdateTouchUIMode()
        {
            return MetaData.IsTouchMode();
        }

        public void AddDisposable(IDisposable disposable)
        {
            if (disposable != null && !Disposables.Contains(disposable))
                Disposables.Add(disposable);
        }

        /// <summary>
        /// Runs only from Dispose(true); exceptions are logged and swallowed so that base.Dispose
        /// still runs afterwards.
        /// </summary>
        private void OnDisposing()
        {
            try
            {
                if (Disposables != null)
                {
                    foreach (IDisposable d in Disposables)
                        d.Dispose();
                }
                // Child controls are disposed here explicitly, after the registered disposables,
                // and the collection is then cleared.
                foreach (Control c in this.Controls)
                    c.Dispose();
                this.Controls.Clear();
            }
            catch (Exception e)
            {
                Log.WriteLine("MyUserControl.OnDisposing: " + e.Message);
            }
        }

        /// <summary>
        /// Lazy creation: every call after the first returns the same manager instance.
        /// </summary>
        public DevExpress.Utils.Behaviors.BehaviorManager GetBehaviorManager()
        {
            if (behaviorManager == null)
            {
                behaviorManager = new DevExpress.Utils.Behaviors.BehaviorManager();
                this.AddDisposable(behaviorManager);
            }
            return behaviorManager;
        }

        /// <summary>
        /// True only when the type's Name has an entry whose list contains the given name; an
        /// unknown type gives false.
        /// </summary>
        internal bool IsAttached<TBehavior>(string name) where TBehavior : DevExpress.Utils.Behaviors.Behavior
        {
            string name_ = typeof(TBehavior).Name;

            if (name_ != null && attachedContainers.ContainsKey(name_) && attachedContainers[name_].Contains(name))
                return true;

            return false;
        }

        protected void AttachToUserControlInner<TBehavior>(IEnumerable<IComponent> excludedItems = null, bool includeLayoutControls = true, bool includeGridControls = true, bool forceDetach = false) where TBehavior : DevExpress.Utils.Behaviors.Behavior
        {

            if (excludedItems != null)
            {
                foreach (IComponent c in excludedItems)
                    this.AddDisposable(c);
            }

            string name = typeof(TBehavior).Name;

            // With forceDetach the recorded names for this behavior type are cleared, so
            // IsAttached reports false for them afterwards.
            if (forceDetach && attachedContainers.ContainsKey(name)) attachedContainers[name]?.Clear();

            // Guarantees an entry exists for the type, so later lookups in attachedContainers find
            // a list.
            if (!this.attachedContainers.ContainsKey(name))
                this.attachedContainers.Add(name, new List<string>());
        }


        /// <summary>
        /// Excluded items are normalised to layout items: a LayoutControlItem is kept as is, a
        /// Control is mapped through GetItemByControl, and a control with no layout item or any
        /// other component is dropped.
        /// </summary>
        protected Result AttachToLayoutControlInner<TBehavior>(LayoutControl layoutControl, IEnumerable<IComponent> excluded = null, bool forceDetach = false) where TBehavior : DevExpress.Utils.Behaviors.Behavior
        {
            Result ret = new Result();
            List<IComponent> excludedItems = new List<IComponent>();
            if (excluded != null)
            {
                foreach (var item in excluded)
                {
                    if (item is LayoutControlItem)
                        excludedItems.Add(item);
                    else if (item is Control control)
                    {
                        var layoutItem = layoutControl.GetItemByControl(control);
                        if (layoutItem != null)
                            excludedItems.Add(layoutItem);
                    }
                }
            }

            // The attach runs through ResultUIExecutor with ret, so ret carries the timing that
            // the log line below reports via DurationText.
            ResultUIExecutor.RunUI("AI integration: Attaching to LayoutControl ", ret, () => AILayoutControlIntegration.AttachToLayoutControl<TBehavior>(this.GetBehaviorManager(), layoutControl, excludedItems, forceDetach));
            Configuration.SetLogQueries(true, false);
            Log.WriteLine(String.Format("AI integration: Attaching {0} to LayoutControl tool {1}", typeof(DevExpress.Utils.Behaviors.IBehaviorSource).Name, ret.DurationText()));
            return ret;
        }

        protected void AttachToGridControl<TBehavior>(GridControl gridControl, LayoutControl layoutControl, IEnumerable<IComponent> excluded = null, bool forceDetach = false) where TBehavior : DevExpress.Utils.Behaviors.Behavior
        {
            List<IComponent> excludedItems = new List<IComponent>();
            if (excluded != null)
            {
                // Excluded columns are collected only when the grid has at least one ColumnView.
                var column = gridControl.Views.OfType<DevExpress.XtraGrid.Views.Base.ColumnView>().FirstOrDefault();
                if (column != null)
                {
                    foreach (var item in excluded)
                    {
                        if (item is GridColumn) excludedItems.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// With Metadata.SelectedCode equal to -1 EmptyTile is the prefix, otherwise TitlePrefix,
        /// and a null Metadata takes the TitlePrefix branch. Example: EmptyTile "New", value
        /// "Invoice" gives "New: Invoice"; a null prefix leaves just the value.
        /// </summary>
        public void ProcessTitle(string value)
        {
            if (Metadata != null && Metadata.SelectedCode == -1)
            {
                this.title = (EmptyTile != null ? EmptyTile + ": " : "") + value;
            }
            else
            {
                this.title = (TitlePrefix != null ? TitlePrefix + ": " : "") + value;
            }
            ProcessTitleModified();
        }

        public void ProcessTitleModified()
        {
            // The " * " mark is added only when the title is non-empty and Metadata reports
            // MODIFIED_YES, so "New: Invoice" becomes " * New: Invoice".
            string caption = (!string.IsNullOrEmpty(title) && (Metadata != null && Metadata.IsModified == ModifiedEnum.MODIFIED_YES) ? " * " : "") + title;
            
            // The document caption takes precedence over the modal form; with neither available no
            // caption is written.
            if (this.metadata != null && this.metadata.GetDocument() != null)
                this.metadata.GetDocument().Caption = caption;
            else if (this.metadata != null && this.metadata.ModalForm != null)
            {
                this.metadata.ModalForm.Text = caption;
            }

            // The null-conditional passes a null form when metadata is not set.
            FormUtils.SetDebugMode(this.metadata?.ModalForm, false, false, false);
        }

        public MetaData Metadata { get { return metadata; } set { metadata = value; } }

        public System.Drawing.Size OrigSize { get; set; }

        public List<ResizableControl> ResizableControls { get; private set; }
        #endregion

        public Boolean HasFixedSize { get => hasfixedsize; set => hasfixedsize = value; }

        public string EmptyTile { get; set; }

        public string TitlePrefix { get; set; }

        public EventRegistrationHelper EventHelper
        {
            get
            {
                if (eventhelper == null) eventhelper = new EventRegistrationHelper();
                return eventhelper;
            }
        }

        /// <summary>
        /// Returns func only when EventHelper accepts the registration, otherwise null, so callers
        /// can test the result.
        /// </summary>
        public Func<String, Result<T>> RegisterNew<T>(Control control, Func<String, Result<T>> func)
        {
            if (EventHelper.RegisterNew<String, Result<T>>(control, func)) return func;
            return null;
        }

        public virtual bool SaveAll()
        {
            return false;
        }


        public bool ErrorDialogOpened { get; set; }

        public MyUserControl()
        {
            // Created before InitializeComponent so the list is never null for derived code.
            ResizableControls = new List<ResizableControl>();
            InitializeComponent();
            SetupGlobalSettings();
        }


        protected virtual void SetupGlobalSettings()
        {
            FormUtils.SetupGlobalControlSettings<MyUserControl>(this);
        }

        public void MyUserControl_Load(object sender, EventArgs e)
        {
        }

        private void ToolTip_BeforeShow(object sender, ToolTipControllerShowEventArgs e)
        {
        }
        private void MyUserControl_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                try
                {
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Designer-style setup that sets scaling and default size and wires the Load and
        /// VisibleChanged handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Name = "MyUserControl";
            this.Size = new Size(399, 365);
            this.Load += new System.EventHandler(this.MyUserControl_Load);
            this.VisibleChanged += new System.EventHandler(this.MyUserControl_VisibleChanged);
            this.ResumeLayout(false);
        }

        internal ResultItem ValidateSmartPaste()
        {
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // After components and before the base, so children are still accessible. Not on the
            // finalizer path: the children are finalized on their own there.
            if (disposing)
                this.OnDisposing();
            base.Dispose(disposing);
        }

        protected System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The base export performs no work and reports success at once; derived pages override it.
        /// </summary>
        public virtual async Task<Boolean> Export(ExportKind exportkind, params Object[] obj)
        {
            return await Task.FromResult(true);
        }

        /// <summary>
        /// Default empty values are applied only when a source is supplied.
        /// </summary>
        public virtual void BindFormControls(ref BindingSource source)
        {
            if (source != null)
            {
                MetaData.SetDefaultEmptyValues(source);
            }
        }
        /// <summary>
        /// Initialisation is completed only when the parent form is first shown; a null form is
        /// rejected at once.
        /// </summary>
        /// <summary>The loading ends with EndInit when the host window is shown (SetEndInitOnFormShown).</summary>
        public bool EndsInitOnFormShown { get; private set; }

        /// <summary>
        /// Each call subscribes one more Shown handler; a null form throws before anything changes.
        /// The handler runs EndInit, and then the tool strip check only when this instance also
        /// implements ISupportInitializeNotification.
        /// </summary>
        public virtual void SetEndInitOnFormShown(Form parentform)
        {
            if (parentform == null) throw new Exception();
            EndsInitOnFormShown = true;
            parentform.Shown += (o, e) =>
            {
                EndInit();
                if (this is ISupportInitializeNotification)
                {
                    this.Metadata?.CheckAllToolStripIfEnabled();
                }
                Log.WriteLineDebug("Parentform_Shown");
            };
        }

        /// <summary>
        /// Raised by EndInit after the flag is set.
        /// </summary>
        public event EventHandler Initialized;

        private bool isinitialized = false;
        public bool IsInitialized
        {
            get { return isinitialized; }
        }

        /// <summary>
        /// BeginInit and InitInProgress reset the flag; only EndInit sets it.
        /// </summary>
        public void BeginInit()
        {
            isinitialized = false;
        }

        public void EndInit()
        {
            // The flag is set before the event fires, so Initialized handlers already see
            // IsInitialized as true.
            isinitialized = true;
            if (Initialized != null)
            {
                Initialized(this, EventArgs.Empty);
            }
        }

        protected virtual void InitInProgress()
        {
            isinitialized = false;
        }
    }

    /// <summary>
    /// Wraps a control with size limits; a new instance starts with VerticalMin 30, HorizontalMin
    /// -1 and VerticalMax 0.
    /// </summary>
    public class ResizableControl
    {
        public ResizableControl(Control c)
        {
            Control = c;
            VerticalMin = 30;
            HorizontalMin = -1;
        }
        public Control Control { get; private set; }
        public Int32 VerticalMin { get; set; }
        public Int32 HorizontalMin { get; set; }
        public Int32 VerticalMax { get; set; }
    }

    /// <summary>
    /// Generic variant that also carries the ORM object the page is editing, restricted to
    /// ORMObject types.
    /// </summary>
    public class MyUserControl<T> : MyUserControl where T : ORMObject
    {
        public T Current_ORMObject { get; set; }
    }
}
