/*
 * Wires screens (MyUserControl instances) into the DevExpress UI and loads their icons.
 * ApplyDefaultFormButtons turns short button specs into FormButton entries. PrepareBarItems then
 * walks the host form's ribbon and binds each bar item whose Tag matches a button, attaching its
 * click handler and setting Enabled. ReleaseBarItems detaches those handlers again. Static helpers
 * build a screen by reflection, place it in a UserContainer's MainPanelControl and can show it
 * inside a modal form. Icons are read from size-numbered folders and cached by path, and the file
 * also holds a frame animator for multi-frame images.
 */
using DaltaVio.DX.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;
using DevExpress.XtraTab;
using DevExpress.XtraWizard;
using tornevo;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using static tornevo.Core.Configuration;
using static tornevo.Core.Data;

namespace DaltaVio
{
    public partial class MetaData : IDisposable
    {
        /// <summary>
        /// Evaluated once when the type initializes, from LicenseManager.UsageMode.
        /// </summary>
        public static bool InDesignMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        public static int NOTHING = 0;
        public static int CLOSEONSELECT = 1;
        public static int CLOSEONOK = 2;

        public static List<Form> keydownalreadyregistered = new List<Form>();
        private static PrintingSystemCommand[] HiddenPrintCommands = null;
        public static Dictionary<string, ToolTipControlInfo> CachedToolTips = new Dictionary<string, ToolTipControlInfo>();
        public static bool ShowTooltips = false;
        private static bool requestToCloseVirtualKeyboard = false;
        public static RepositoryItem emptyEditor = new RepositoryItem();

        /// <summary>
        /// Adds a KeyDown handler that shows the formatted error once the text already holds
        /// MaxLength characters and the key code, read as a char, is a letter or digit. The key is
        /// not suppressed, so the editor's own MaxLength still decides whether the character goes
        /// in. Example: MaxLength 10, ten characters typed, pressing A shows the warning with 10.
        /// </summary>
        internal static void WarningWhenExceedLength(TextEdit te)
        {
            te.KeyDown += (sender, e) =>
            {
                var editValue = te.EditValue as string;
                // A null or non-string EditValue fails the as-cast, so the check is skipped.
                if (editValue != null && editValue.Length == te.Properties.MaxLength && Char.IsLetterOrDigit((char)e.KeyCode))
                {
                    Out.ShowError(string.Format(Resource1.Common_WarningWhenExceedLength, te.Properties.MaxLength));
                }
            };
        }

        /// <summary>
        /// Adds two handlers on every call: one swallows two specific key combinations at KeyDown,
        /// the other hides the context-menu entries tagged as copy or paste.
        /// </summary>
        internal static void DisablePaste(TextEdit te)
        {
            te.KeyDown += (o, e) =>
            {
                // Compared against the whole KeyData, so the modifier keys must match exactly.
                // SuppressKeyPress also stops the KeyPress event.
                if ((int)e.KeyData == 131139 || (int)e.KeyData == 131158)
                {
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                }
            };
            te.Properties.BeforeShowMenu += (o, e) =>
            {
                // Assumes the menu is a DXSubMenuItem. Items without a Tag stay visible.
                foreach (DXMenuItem mi in (e.Menu as DXSubMenuItem).Items)
                {
                    if (mi.Tag != null && (mi.Tag.Equals(StringId.TextEditMenuCopy) || mi.Tag.Equals(StringId.TextEditMenuPaste)))
                    {
                        mi.Visible = false;
                    }
                }
            };
        }

        public static List<string> tempS = new List<string>();

        // MetaData def
        public static int T_MASTER = 0;
        public static int T_DETAILS = 1;
        public static int T_LIST = 2;


        public static string NewButton = "NewToolStripButton";
        public static string EditButton = "EditToolStripButton";
        public static string DeleteButton = "DeleteToolStripButton";

        public static bool RequiresInternetWhenNeeded = false;
        public static string DefaultInternetConnectionMessage = "Internet connection is required for this action.";
        public static RibbonPage CurrentRibbonPage = null;
        public static List<MyUserControl> MyList = new List<MyUserControl>();

        public List<FormButton> FormButtons
        {
            get
            {
                return this.formButtons;
            }
            set
            {
                this.formButtons = value;
            }
        }

        /// <summary>
        /// Matches by name only, ignoring case. Returns the bar item bound by SetupItemLinks, or
        /// null when no button matches or its item is not bound yet.
        /// </summary>
        public BarItem GetFormButton(string name)
        {
            return this.FormButtons.FirstOrDefault(x =>
            {
                if (x.name != null)
                    return x.name.EqNoCase(name);
                else
                    return false;
            })?.control;
        }

        public FormButton GetButtonByName(string name)
        {
            return this.formButtons.FirstOrDefault(x =>
            {
                if (x.name != null)
                    return x.name.EqNoCase(name);
                else
                    return false;
            });
        }

        /// <summary>
        /// Reads the named object from the project resources. A missing name yields null.
        /// </summary>
        internal static Image GetProjectImage(string imagename)
        {
            var o = Properties.Resources.ResourceManager.GetObject(imagename);
            return (Image)o;
        }

        /// <summary>
        /// Maps a clicked bar item back to its button by comparing the item's Tag text with each
        /// button's name or Tag, ignoring case. Anything that is not a BarItem gives null, and the
        /// item's Tag must be non-null here.
        /// </summary>
        public FormButton GetButtonByBarItem(object baritem)
        {
            if (baritem is BarItem)
            {
                var bi = baritem as BarItem;
                return this.FormButtons.FirstOrDefault(x => (x.name != null && x.name.EqNoCase(bi.Tag.ToString())) || (x.Tag != null && x.Tag.EqNoCase(bi.Tag.ToString())));
            }
            else
                return null;
        }

        private static string PrintDialog_SettingsFile = "";

        /// <summary>
        /// Binds ribbon items to this screen's buttons. Button groups are walked recursively. Every
        /// other item whose Tag is a non-empty string is matched to the first button whose name or
        /// Tag equals it, ignoring case. That button records the item as its control and gets its
        /// click handler and enabled state.
        /// </summary>
        private void SetupItemLinks(BarItemLinkCollection itemlinks)
        {
            foreach (BarItemLink bil in itemlinks)
            {
                if (bil.Item is BarButtonGroup)
                {
                    this.SetupItemLinks((bil.Item as BarButtonGroup).ItemLinks);
                }
                else if (!string.IsNullOrEmpty(bil.Item.Tag as string))
                {
                    this.formButtons.FindAll(p => p.name != null && p.name.ToLower() == (string)bil.Item.Tag);
                    var fb = this.formButtons.Find(p =>
                    {
                        if (p.name != null)
                            return p.name.EqNoCase(bil.Item.Tag.ToString()) || (p.Tag != null && p.Tag.EqNoCase(bil.Item.Tag.ToString()));
                        else
                            return false;
                    });

                    if (fb != null)
                    {
                        fb.control = bil.Item;
                        // Removing before adding keeps a single subscription when the same item is
                        // set up again. ReleaseBarItems undoes it.
                        bil.Item.ItemClick -= fb.postevent;

                        // When Unsubscribeevents is set, RemoveAllClickEvents runs between the
                        // removal and the new subscription, so the post event is attached after
                        // it.
                        if (fb.Unsubscribeevents) this.RemoveAllClickEvents(bil.Item);
                        bil.Item.ItemClick += fb.postevent;


                        // A button without an enabled callback is always disabled. Otherwise
                        // AlwaysDisabled wins, and the callback is only called when AlwaysDisabled
                        // is false.
                        if (fb.methodenabled == null)
                            bil.Item.Enabled = false;
                        else
                        {
                            bil.Item.Enabled = !fb.AlwaysDisabled && fb.methodenabled(bil.Item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Visits the application menu, then the toolbar, then page groups, in that order. A page
        /// is taken if it is visible or belongs to a category other than the ribbon's default one.
        /// Only visible groups inside those pages are bound.
        /// </summary>
        public void SetupRibbonControls_New(RibbonControl rc)
        {
            var appmenu = rc.ApplicationButtonDropDownControl as ApplicationMenu;
            if (appmenu != null)
            {
                this.SetupItemLinks(appmenu.ItemLinks);
            }
            if (rc.Toolbar != null) this.SetupItemLinks(rc.Toolbar.ItemLinks);

            foreach (var rp in rc.TotalPageCategory.Pages.Cast<RibbonPage>().Where(p => p.Visible || p.Category != p.Ribbon.DefaultPageCategory).ToList())
            {
                foreach (var rpg in rp.Groups.Cast<RibbonPageGroup>().Where(k => k.Visible).ToList())
                {
                    this.SetupItemLinks(rpg.ItemLinks);
                }
            }
        }


        /// <summary>
        /// Only a MyRibbonForm host has a ribbon to bind. Under any other ModalForm, buttons stay
        /// unbound and GetFormButton returns null.
        /// </summary>
        public void PrepareBarItems()
        {
            if (this.ModalForm is MyRibbonForm) this.SetupRibbonControls_New((this.ModalForm as MyRibbonForm).Ribbon);
        }

        /// <summary>The shared ribbon's items stop calling this screen's buttons (another screen comes to the front).</summary>
        public void ReleaseBarItems()
        {
            // Only the post events are detached. Each button's control stays set and its Enabled
            // state is untouched, so a later PrepareBarItems reattaches through the
            // remove-then-add in SetupItemLinks.
            foreach (var fb in this.formButtons)
                if (fb.control != null && fb.postevent != null) fb.control.ItemClick -= fb.postevent;
        }

        /// <summary>
        /// A spec is name or name#tag, and the text after the first # becomes the button Tag that
        /// SetupItemLinks matches against item Tags. Example: edit#grid gives name edit, Tag grid.
        /// Names are tested with Contains in a fixed order, so saveclose lands in the save branch
        /// and unknown names add nothing. When edata contains selectrow, the specs are ignored and
        /// only a Select button is added.
        /// </summary>
        public void ApplyDefaultFormButtons(params string[] fbs)
        {
            if (!this.edata.Contains("selectrow"))
            {
                foreach (string fb in fbs)
                {
                    string fbname = "";
                    string fbTag = null;

                    if (fb.Contains("#"))
                    {
                        fbname = fb.Substring(0, fb.IndexOf("#"));
                        fbTag = fb.Substring(fb.IndexOf("#") + 1);
                    }
                    else
                        fbname = fb;

                    // New stays enabled in read-only mode. Most other branches leave
                    // DisableIfInReadOnly unset.
                    if (fbname.Contains("new")) this.DefaultFormButtons.Add(new FormButton("New", "new", true, true, this.toolnew_Click, CheckToolStripEnabled, null)
                    {
                        DisableIfInReadOnly = false,
                        Tag = fbTag
                    });
                    else if (fbname.Contains("edit")) this.DefaultFormButtons.Add(new FormButton("Edit", "edit", true, true, this.tooledit_Click, CheckToolStripEnabled, null) { ShowOnGrid = true, Tag = fbTag });

                    else if (fbname.Contains("delete")) this.DefaultFormButtons.Add(new FormButton("Delete", "delete", true, true, this.tooldelete_Click, this.UserForm.PageType == PageType.DETAIL ? (EnabledBarItemCallback)CheckForSavedOnceRecord : CheckToolStripEnabled, null) { ShowOnGrid = true, Tag = fbTag });
                    else if (fbname.Contains("save"))
                    {
                        // Save is always enabled and sits on the modal top bar. Detail pages also
                        // get a save-and-close button carrying the same Tag.
                        this.DefaultFormButtons.Add(new FormButton("Save", "save", true, true, this.toolsave_Click, KeepEnabled, null) { ShowOnModalTopBar = true, Tag = fbTag });
                        if (this.userform.PageType == PageType.DETAIL)
                        {
                            this.DefaultFormButtons.Add(new FormButton("saveclose", "saveandclose", true, true, this.toolsaveclosedetail_ClickEvent, KeepEnabled, null) { ShowOnModalTopBar = true, Tag = fbTag });
                        }
                    }
                    else if (fbname.Contains("line")) this.DefaultFormButtons.Add(new FormButton(null, null, true, true, null, null, null));
                    else if (fbname.Contains("export")) this.DefaultFormButtons.Add(new FormButton("ExportPreview", "preview", true, true, this.tool_export, CheckForGridControlOrLayoutControl, null) { Tag = fbTag });
                    else if (fbname.Contains("print")) this.DefaultFormButtons.Add(new FormButton("Preview", "preview", true, true, this.tool_preview, AlwaysTrue, null));
                    else if (fbname.Contains("select")) this.DefaultFormButtons.Add(new FormButton("Select", "select", true, true, this.toolselect_Click, CheckForFocusedRecord, null) { ShowOnGrid = true, Tag = fbTag });
                    else if (fbname.Contains("daterange")) this.DefaultFormButtons.Add(new FormButton("Daterange", "period", false, true, null, AlwaysTrue, null));
                    else if (fbname.Contains("themes")) this.DefaultFormButtons.Add(new FormButton("Themes", "themes", true, true, this.toolselect_Click, AlwaysTrue, null) { DisableIfInReadOnly = false, Tag = fbTag });
                }
            }
            else
                this.DefaultFormButtons.Add(new FormButton("Select", "select", true, true, this.toolselect_Click, CheckForFocusedRecord, null) { ShowOnGrid = true });
            // The whole DefaultFormButtons list is appended, including any entries it held before
            // this call.
            this.formButtons.AddRange(this.DefaultFormButtons);
        }

        /// <summary>
        /// Builds the screen by reflection, so uc needs a public constructor matching args. The
        /// modal flag, prefilled fields, container, modified label and top bar are set before
        /// insertion. Any screen already in MainPanelControl is disposed, so a container holds one
        /// screen at a time.
        /// </summary>
        public static MyUserControl CreateNewUserControl(Type uc, UserContainer container, bool ismodal, Dictionary<string, object> prefilled, params object[] args)
        {
            MyUserControl form = (MyUserControl)Activator.CreateInstance(uc, args);
            form.Metadata.SetAsModal = ismodal;
            form.Args = args;

            if (prefilled != null)
            {
                form.Metadata.FillFields = prefilled;
            }

            if (form.HasFixedSize)
            {
                form.Dock = DockStyle.None;
            }
            else
            {
                form.Dock = DockStyle.Fill;
            }

            form.Metadata.UC = container;

            form.Metadata.ModifiedLabel = container.InitModifiedLabel();

            // Both operands of & are evaluated. Only a modal OptionsForm skips the container's top
            // bar.
            if (!(uc == typeof(OptionsForm) & ismodal)) form.Metadata.TopBar = container.TopBar;

            // Assumes the first child is a MyUserControl.
            if (container.Controls["MainPanelControl"].Controls.Count > 0)
            {
                (container.Controls["MainPanelControl"].Controls[0] as MyUserControl).Dispose();
            }

            // Taken before the control is parented, so Fill docking has not resized it yet.
            form.OrigSize = form.Size;

            MethodInvoker mi = () =>
            {
                container.Controls["MainPanelControl"].Controls.Add(form);
            };

            // With a main form, the add runs on its thread through Invoke, which waits until the
            // add is done.
            if (_Program.mainForm != null)
                _Program.mainForm.Invoke(mi);
            else
                mi();

            // Moves focus to the first tab-stop control inside the new screen.
            form.SelectNextControl(null, true, true, true, false);

            return form;
        }

        public static MySimpleForm CreateModalForm(MetaData md = null)
        {
            return CreateModalForm<MySimpleForm>(md);
        }

        /// <summary>
        /// Reuses the form that already hosts md's container, two Parent levels up, and marks it
        /// DontShow so OpenUserControlInModal does not show it again. Otherwise it creates an
        /// 800x700 form with a filling XtraPanel and records it as md.ModalForm.
        /// </summary>
        public static T CreateModalForm<T>(MetaData md) where T : XtraForm, IXtraPanel, new()
        {
            T mf = default(T);

            if (md != null && md.UC != null && md.UC.Parent.Parent is T)
            {
                mf = md.UC.Parent.Parent as T;
                mf.DontShow = true;
            }
            else
            {
                mf = new T();
                mf.Size = new Size(800, 700);
                if (md != null) md.ModalForm = mf;

                var xp = new XtraPanel();
                xp.Dock = System.Windows.Forms.DockStyle.Fill;
                mf.Controls.Add(xp);
            }

            return mf;
        }




        /// <summary>
        /// Does nothing until Out.Loaded is set; then it shows the loading state and opens the
        /// screen as a normal tab.
        /// </summary>
        public static void OpenUserControlInTab(Type uc, Dictionary<string, object> prefilled = null, params object[] args)
        {
            if (Out.Loaded)
            {
                Out.LoadingApp(null);
                OpenUserControlInTab(uc, TabTypeEnum.Normal, prefilled, args);
            }
        }
        /// <summary>
        /// The typed wrappers cast with as, so they return null when the created control is not a
        /// T.
        /// </summary>
        public static T OpenUserControlInModal<T, K>(System.Windows.Forms.Panel panel, Dictionary<string, object> prefilled, params object[] args) where T : MyUserControl<K> where K : ORMObject
        {
            return OpenUserControlInModal(typeof(T), panel, prefilled, args) as T;
        }

        public static T OpenUserControlInModal<T>(System.Windows.Forms.Panel panel, Dictionary<string, object> prefilled, params object[] args) where T : MyUserControl
        {
            return OpenUserControlInModal(typeof(T), panel, prefilled, args) as T;
        }

        public static T OpenUserControlInModalForm<T, KForm>(System.Windows.Forms.Panel panel, Dictionary<string, object> prefilled, params object[] args) where T : MyUserControl where KForm : XtraForm, IXtraPanel, new()
        {
            return OpenUserControlInModal<KForm>(typeof(T), panel, prefilled, args) as T;
        }
        /// <summary>
        /// Uses MySimpleForm as the host form type.
        /// </summary>
        public static MyUserControl OpenUserControlInModal(Type uc, System.Windows.Forms.Panel panel, Dictionary<string, object> prefilled, params object[] args)
        {
            return OpenUserControlInModal<MySimpleForm>(uc, panel, prefilled, args);

        }
        /// <summary>
        /// Reuses the panel's UserContainer or docks a new one, then builds the screen into it and
        /// looks up the enclosing KForm. If that form exists and is not DontShow, loading ends, the
        /// modal commands appear and ShowDialog blocks until the dialog closes. With a null panel,
        /// nothing is built, null is returned and the loading state from the first line stays on.
        /// </summary>
        public static MyUserControl OpenUserControlInModal<KForm>(Type uc, System.Windows.Forms.Panel panel, Dictionary<string, object> prefilled, params object[] args) where KForm : XtraForm, IXtraPanel, new()
        {
            Out.LoadingApp(null);

            MyUserControl form = null;

            if (panel != null)
            {
                panel.SuspendLayout();
                UserContainer uc_cont = new UserContainer();
                uc_cont.SuspendLayout();

                // Reusing the existing container means a second screen opened into this panel
                // replaces the first one.
                if (!panel.Controls.ContainsKey("UserContainer"))
                {
                    uc_cont.Dock = System.Windows.Forms.DockStyle.Fill;
                    panel.Controls.Add(uc_cont);
                }
                else
                    uc_cont = panel.Controls["UserContainer"] as UserContainer;

                form = CreateNewUserControl(uc, uc_cont, true, prefilled, args);

                // Layout resumes only after the screen is inserted.
                panel.ResumeLayout();
                uc_cont.ResumeLayout();
                var modalform = panel.GetParent<KForm>();
                if (modalform != null && !modalform.DontShow)
                {
                    Out.Loaded = true;
                    Out.RestoreApp();
                    Form parent = FormUtils.GetTopForm();
                    uc_cont.ShowModalCommands(form.Metadata);
                    form.Metadata.AnswersClosingOf(modalform);

                    modalform.ShowDialog();
                }
                else Out.RestoreApp();     // the caller shows its own dialog (frmEditCustomer): the loading has ended, the commands open forms again
            }

            return form;
        }

        private static double maxwidth = 4.0 / 3.0;
        private static Thread t = null;
        /// <summary>
        /// Creates a hidden, fill-docked UserContainer and adds it to a host. For Normal, the host
        /// is a new control named after the type and added to the main tab control's pages. For any
        /// other tab type, it is page 1 of the wizard on tab 1. Returns the host, not the
        /// container.
        /// </summary>
        public static Control InsertUserContainer(Type name, TabTypeEnum tabtype)
        {
            Control cont = null;
            var uc_cont = new UserContainer();
            uc_cont.Hide();
            uc_cont.Dock = DockStyle.Fill;

            if (tabtype == TabTypeEnum.Normal)
            {
                if (name == null)
                {

                }
                else
                {
                    cont = new Control();
                    cont.Name = name.Name;
                    _Program.mainForm.MainTabControl.TabPages.Add(cont as XtraTabPage);
                }

            }
            else
            {
                cont = ((_Program.mainForm.MainTabControl.TabPages[1].Controls[0] as WizardControl)).Pages[1];
            }

            cont.Controls.Add(uc_cont);

            return cont;
        }

        /// <summary>
        /// Four int edges in left, top, right, bottom order.
        /// </summary>
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        public delegate void DataChangedHandler(object sender, DataChangedArgs dc);

        public delegate void IsModifiedHandler(ModifiedEnum new_status, ModifiedEnum previous_status);

        public delegate void RowDeleteHandler(object sender, Result result);


        public Image CreateIcon(string imagename, ImageSizeEnum size, string iconset, string extention = null)
        {
            return CreateStaticIcon(imagename, size, iconset, extention);
        }

        /// <summary>
        /// Path is root/(int)size/name.png, where root is _Program.iconset or
        /// startup_dir/Images/iconset. Any non-null extention, whatever its text, selects .gif
        /// instead. Example: a size whose value is 16 and name save give root/16/save.png. Results
        /// are cached in _Program.Repository.Images by full path, so repeated calls return the same
        /// Image instance. A missing file gives null.
        /// </summary>
        public static Image CreateStaticIcon(string imagename, ImageSizeEnum size = ImageSizeEnum.NORMAL, string iconset = null, string extention = null)
        {
            string filename = System.IO.Path.Combine((iconset == null ? _Program.iconset : System.IO.Path.Combine(startup_dir, "Images", iconset)), System.IO.Path.Combine(((int)size).ToString(), imagename + (extention == null ? ".png" : ".gif")));

            // An empty name returns null without touching the cache.
            if (string.IsNullOrEmpty(imagename)) return null;

            filename = System.IO.Path.Combine((iconset == null ? _Program.iconset : System.IO.Path.Combine(startup_dir, "Images", iconset)), ((int)size).ToString(), imagename + (extention == null ? ".png" : ".gif"));

            if (_Program.Repository.Images.ContainsKey(filename))
                return _Program.Repository.Images[filename];
            else if (imagename.Contains("#"))
            {
                var imagenames = imagename.Split('#');
                // A name like base#overlay draws the overlay at SMALL2 onto the base at the
                // requested size. Each part goes through the same cache, and the result is cached
                // under the combined path.
                var img = Utils.AddIconOnImage(CreateStaticIcon(imagenames[0], size, iconset), CreateStaticIcon(imagenames[1], ImageSizeEnum.SMALL2, iconset));
                img.Tag = filename;
                _Program.Repository.Images.Add(filename, img);
                return _Program.Repository.Images[filename];
            }
            else if (File.Exists(filename))
            {
                Image tmp = new Bitmap(filename);
                tmp.Tag = filename;
                // Guards against adding a second entry under the same path.
                if (!_Program.Repository.Images.ContainsKey(filename)) _Program.Repository.Images.Add(filename, tmp);
                return _Program.Repository.Images[filename];
            }

            return null;
        }

        public Image GetImage(string name, string orig, ImageSizeEnum size)
        {
            return GetStaticImage(name, orig, size);
        }

        /// <summary>
        /// The lowercased name is looked up in ImageNames, and a non-empty mapping overrides orig.
        /// Example: name Save with ImageNames[save] = disk loads disk. name must not be null.
        /// </summary>
        public static Image GetStaticImage(string name, string orig, ImageSizeEnum size, string iconset = null, string extention = null)
        {
            string img = "";

            if (ImageNames.ContainsKey(name.ToLower()) && ImageNames[name.ToLower()] != "")
                img = ImageNames[name.ToLower()];
            else
                img = orig;

            // A mapped or default name containing # returns null here, so composed icons come only
            // from direct CreateStaticIcon calls.
            if (img != null && img.Contains("#")) return null;

            return CreateStaticIcon(img, size, iconset, extention);  // orig is default, if not in ImageNames Dictionary
        }

        /// <summary>
        /// Empty body: disposing MetaData releases nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Steps through a multi-frame image's frames on a timer and raises FrameChange with each new
    /// index. PrepareImages copies every frame into an ImageCollection, so a listener can show
    /// frame n by that index.
    /// </summary>
    public class ImageAnimator
    {
        private int frameIndex = 0;
        private int frameCount = 0;
        System.Timers.Timer timer = new System.Timers.Timer();
        private Image original;
        private FrameDimension frameDimension;
        public event FrameChangedHandler FrameChange;
        public delegate void FrameChangedHandler(object sender, int framindex);
        /// <summary>
        /// Milliseconds. Read only when Start runs.
        /// </summary>
        public int Interval { get; set; }
        public ImageAnimator(Image original)
        {
            this.original = original;
            // Frames are counted along the image's first frame dimension.
            frameDimension = new FrameDimension(original.FrameDimensionsList[0]);
            frameCount = original.GetFrameCount(frameDimension);
            Interval = 100;
        }

        public ImageCollection PrepareImages()
        {
            ImageCollection images = new ImageCollection();

            for (int i = 0; i < frameCount; i++)
            {
                // Selecting the frame changes the shared image, so the clone taken next captures
                // frame i. The original is left on the last frame.
                original.SelectActiveFrame(frameDimension, i);
                images.AddImage((Image)original.Clone());
            }

            return images;
        }

        /// <summary>
        /// Does nothing for an image with zero frames. Each call replaces the timer field; a timer
        /// from an earlier Start keeps running unless Stop ran first.
        /// </summary>
        public void Start()
        {
            if (frameCount > 0)
            {
                timer = new System.Timers.Timer();
                timer.Interval = Interval;
                timer.Enabled = true;
                timer.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_Elapsed);

                this.timer.Start();
            }
        }

        public void Stop()
        {
            // The timer is disposed here, so a later Start must create a new one, which it does.
            this.timer.Enabled = false;
            this.timer.Stop();
            this.timer.Dispose();
        }

        /// <summary>
        /// System.Timers.Timer raises this on a thread-pool thread when no SynchronizingObject is
        /// set, so handlers that touch controls must marshal to the UI thread. Example with three
        /// frames: the raised indices are 1, 2, 0, 1, so the first one is 1, not 0.
        /// </summary>
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (++this.frameIndex == this.frameCount)
            {
                this.frameIndex = 0;
            }

            if (FrameChange != null) FrameChange(this, this.frameIndex);
        }


    }

    /// <summary>
    /// Carries the changed row, its table name and the DataRowAction to DataChangedHandler
    /// subscribers.
    /// </summary>
    public class DataChangedArgs : EventArgs
    {
        public System.Data.DataRow DataRow { get; set; }
        public string TableName { get; set; }
        public System.Data.DataRowAction Action { get; set; }
    }
}
