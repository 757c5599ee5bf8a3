/*
 * Main is the ribbon window. Its tabbed documents open in its MDI area, and on load it decides
 * whether the program may start at all. Main_LoadAsync looks up the owner record. With no owner it
 * exits. With an owner that has no name it runs the first-run wizard in a modal window of its own.
 * Authorized or expired installations then log in, and afterwards the core program starts. While
 * documents open, close and change places, the ribbon's shared bar items are released by every
 * other document and prepared by the one in front. Window size, location and skin are saved when
 * the window closes and read back in the constructor.
 */
using DaltaVio.DBTasks;
using DaltaVio.DX;
using DaltaVio.DX.Controls;
using DaltaVio.DX.Forms;
using DevExpress.ApplicationUI.Demos;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Customization;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.TextEditController;
using DevExpress.XtraNavBar;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTab;
using DevExpress.XtraWizard;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.Registration;
using tornevo.Core.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
namespace DaltaVio;

public class Main : MyRibbonForm
{
	/// <summary>
	/// This instance is made before InitializeComponent and is not the dockManager1 that
	/// InitializeComponent attaches to the form.
	/// </summary>
	public DockManager dockManager;

	/// <summary>
	/// Built last in the constructor as the main form's metadata, without a full load;
	/// options_Click and voucherStartRBItem_ItemClick pass it to CreateModalForm as the owner of
	/// their modal forms.
	/// </summary>
	private MetaData metadata;

	public Dictionary<string, int> tabpages = new Dictionary<string, int>();
	/// <summary>
	/// Each caption must read width, then 'x', then height, because bi_ItemClick parses it.
	/// InitializeComponent hooks every item to bi_ItemClick and adds the items to
	/// ScreenResPopupMenu in this order.
	/// </summary>
	private List<BarButtonItem> resolutions = new List<BarButtonItem>
	{
		new BarButtonItem
		{
			Caption = "1024x768"
		},
		new BarButtonItem
		{
			Caption = "1280x800"
		},
		new BarButtonItem
		{
			Caption = "1366x768"
		},
		new BarButtonItem
		{
			Caption = "1280x1024"
		},
		new BarButtonItem
		{
			Caption = "1440x900"
		},
		new BarButtonItem
		{
			Caption = "1680x1050"
		},
		new BarButtonItem
		{
			Caption = "1920x1080"
		},
		new BarButtonItem
		{
			Caption = "1152x864"
		},
		new BarButtonItem
		{
			Caption = "1600x900"
		},
		new BarButtonItem
		{
			Caption = "800x600"
		}
	};

	/// <summary>
	/// Designer components register with this container, and Dispose releases it.
	/// </summary>
	private IContainer components;

	private MenuStrip menuStrip1;

	/// <summary>
	/// Main_LoadAsync subscribes to this manager's View events; its view is tabbedView1, set in
	/// InitializeComponent.
	/// </summary>
	public DocumentManager DocManager => documentManager1;

	private void ImportHelper()
	{
		List<PropertyInfo> orderedProps = ORMObject.GetOrderedProps(typeof(Customer), true);
		Dictionary<PropertyInfo, AllAttrs> dictionary = ORMObject.ModelAttributes[typeof(Customer)];
		string[] array = new string[4];
		ResourceManager resourceManager = new ResourceManager(typeof(CustomerForm));
		foreach (KeyValuePair<PropertyInfo, AllAttrs> item in from p in dictionary
			where !p.Value.IsCustomField
			select p)
		{
			array[0] = array[0] + item.Key.Name + "\t";
			array[1] = array[1] + item.Value.Field + "\t";
			array[2] = array[2] + resourceManager.GetString(item.Value.Field + ".Text") + "\t";
			array[3] = array[3] + item.Key.PropertyType.Name + "\t";
		}
		string[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			Log.WriteLine(array2[i]);
		}
	}

	/// <summary>
	/// HandleWizardProcess sets this to true; nothing in this class sets it back to false.
	/// </summary>
	public static bool IsWizard { get; set; }

	public Main()
	{
		dockManager = new DockManager();
		
		InitializeComponent();
		// The commands tagged "debug" (deactivate the key, remove the data, read-only mode) and the panel that shows the active
		// object are for debug mode (logging on, as FormUtils.SetDebugMode reads it): then they stand in a strip along the
		// bottom of the window, where they cover no command; otherwise they are not shown.
		panelControl1.Dock = DockStyle.Bottom;
		panelControl1.Height = 30;
		panelControl1.Visible = Configuration.LogQueries || Configuration.LogOther;
		// ToList copies the matches first, because setting Parent takes each control out of
		// Controls and would otherwise change the collection while it is being enumerated.
		// InitializeComponent tags three controls "debug": removedataButton, ReadonlyModeButton
		// and deactivateregkey.
		foreach (Control debugcontrol in Controls.Cast<Control>().Where(c => "debug".Equals(c.Tag)).ToList())
		{
			debugcontrol.Parent = panelControl1;
			debugcontrol.Dock = DockStyle.Left;
		}
		// The documents show in the window's MDI area (documentManager1); the tab control behind the ribbon pages holds only the
		// empty welcome page and the page of the first-run wizard, which HandleWizardProcess shows in a window of its own.
		MainTabControl.Visible = false;
		// The working area of the monitor that holds the window, kept in the Screen property.
		Rectangle screen = System.Windows.Forms.Screen.FromControl(this).WorkingArea;
		Screen = screen;
		// A zero width or height means no size has been saved yet, so the window fills the working
		// area; a saved 1280x800 is restored as is.
		if (tornevo.Core.Properties.Settings.Default.WindowSize.Width == 0 || tornevo.Core.Properties.Settings.Default.WindowSize.Height == 0)
		{
			base.Size = System.Windows.Forms.Screen.GetWorkingArea(this).Size;
		}
		else
		{
			base.Size = tornevo.Core.Properties.Settings.Default.WindowSize;
		}
		SetupGlobalSettings();
		
		Text = "i-spirit";
		base.Shown += Main_Shown;
		// Created after InitializeComponent, so the controls it is given already exist.
		metadata = new MetaData(this, this, mainform: true, fullload: false);
	}

	private void Main_Shown(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// The location is always saved. When the window is maximized or minimized, RestoreBounds
	/// supplies its normal size, so the next start does not open at the maximized size. The skin is
	/// written only if it changed, and Save persists everything.
	/// </summary>
	private void Main_FormClosing(object sender, FormClosingEventArgs e)
	{
		// save settings
		tornevo.Core.Properties.Settings.Default.WindowLocation = base.Location;
		if (base.WindowState == FormWindowState.Normal)
		{
			tornevo.Core.Properties.Settings.Default.WindowSize = base.Size;
		}
		else
		{
			tornevo.Core.Properties.Settings.Default.WindowSize = base.RestoreBounds.Size;
		}
		if (UserLookAndFeel.Default.SkinName != tornevo.Core.Properties.Settings.Default.Theme)
		{
			tornevo.Core.Properties.Settings.Default.Theme = UserLookAndFeel.Default.SkinName;
		}
		tornevo.Core.Properties.Settings.Default.Save();
	}

	private void bi_ItemClick(object sender, ItemClickEventArgs e)
	{
		System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromControl(this);
		// For the caption "1366x768", Split('x') gives "1366" and "768", so the window becomes
		// 1366 wide and 768 high; only the window is resized, not the display.
		base.Size = new Size(int.Parse(e.Link.Caption.Split('x')[0]), int.Parse(e.Link.Caption.Split('x')[1]));
	}

	private void Main_FormClosed(object sender, FormClosedEventArgs e)
	{
		// Closing the main window (after its questions) ends the program: the modules window is the form the
		// program runs. A new start that the first-run wizard asks for (Retry) builds both windows again.
		if (DialogResult != DialogResult.Retry)
			_Program.mainFormNew?.Close();
	}

	/// <summary>
	/// Holds the working area that the constructor found.
	/// </summary>
	public Rectangle Screen { get; set; }

	/// <summary>
	/// Main_LoadAsync is an ordinary synchronous method, so the whole start sequence, including the
	/// wizard and the login, runs inside the Load event.
	/// </summary>
	public void Main_Load(object sender, EventArgs e)
	{
		Main_LoadAsync(sender, e);
	}

	/// <summary>
	/// Runs the start sequence in order: subscribe to the document events, set read-only mode, find
	/// the owner, run the wizard or log in, then initialise the program and refresh the backup
	/// widget.
	/// </summary>
	public void Main_LoadAsync(object sender, EventArgs e)
	{
		BaseView baseView = DocManager.View;
		if (baseView != null)
		{
			baseView.DocumentActivated += View_DocumentActivated;
			baseView.DocumentClosing += View_DocumentClosing;
			baseView.DocumentClosed += View_DocumentClosed;
		}
		UserRegInfo.SetReadOnlyMode();
		UpdateReadOnlyMode();
		Individual owner = null;
		try
		{
			// A zero opt_cust_code means the owner's code is not known yet, so it is read from the
			// Options record's Owner.
			if (Configuration.opt_cust_code == 0)
			{
				Options orm = Configuration.conn.ORMObject<Options>();
				Configuration.opt_cust_code = orm.Owner.Code;
			}
			// Any exception while reading is logged and leaves owner null, which the next branch
			// treats like a missing owner.
			owner = Configuration.conn.ORMObject<Individual>("cust_code = " + Configuration.opt_cust_code);
		}
		catch (Exception ex)
		{
			Log.Exc(ex);
		}
		// With no owner, the installed version string is compared with PublishVersion. If it sorts
		// after PublishVersion, a newer-database error is shown; otherwise a support warning is
		// shown and logged. Both paths end the process.
		if (owner == null)
		{
			string installedVersion = VersionUtils.FormatVersion(Deployment.GetInstalledVersion(null, true));
			if (installedVersion.CompareTo(Configuration.PublishVersion) > 0)
			{
				Configuration.Out.ShowError(tornevo.Core.API.Resource1.Support_DBNewerVersion + $" ({installedVersion} > {Configuration.PublishVersion})");
			}
			else
			{
				string message = string.Format("{0} {1}", tornevo.Core.API.Resource1.Support_ContactUsAndReportIssueNo, "015");
				Configuration.Out.ShowWarning(message);
				Log.WriteLine(message);
			}
			Environment.Exit(0);
		}
		else
		{
			// With an empty name and an Invalid status, SetupTrialInstallation gets the owner by
			// ref and may replace it before the name is checked again.
			if (string.IsNullOrWhiteSpace(owner.Name) && UserRegInfo.Status == StatusEnum.Invalid)
			{
				Deployment.SetupTrialInstallation(ref owner, _Configuration.options_Owner.Code);
			}
			if (string.IsNullOrWhiteSpace(owner.Name))
			{
				// BlockingWithUIUpdate waits for the wizard's result. Retry closes this window,
				// and Main_FormClosed then leaves the modules window open; any other result except
				// OK ends the process.
				DialogResult dialogResult = AsyncHelperUI.BlockingWithUIUpdate(delegate
				{
					DialogResult result = HandleWizardProcess(owner);
					return Task.FromResult(result);
				}, true);
				if (dialogResult == DialogResult.Retry)
				{
					Close();
					return;
				}
				if (dialogResult != DialogResult.OK)
				{
					Environment.Exit(0);
					return;
				}
			}
			else
			{
				// Index 1 is WizardTabPage, in the order InitializeComponent adds the pages, so an
				// owner that already has a name drops the wizard page.
				MainTabControl.TabPages.Remove(MainTabControl.TabPages[1]);
				removedataButton.Enabled = true;
			}
			// Only Authorized or Expired installations log in; a failed login ends the process
			// before LoadingApp and SaveLastLogin run.
			if (UserRegInfo.Status == StatusEnum.Authorized || UserRegInfo.Status == StatusEnum.Expired)
			{
				bool flag = AsyncHelperUI.BlockingWithUIUpdate(() => SplashScreen1.HandleLogin(), false);
				if (!flag)
				{
					Environment.Exit(0);
				}
				Configuration.Out.LoadingApp();
				UserRegInfo.SaveLastLogin(tornevo.Core.Properties.Settings.Default);
			}
			// These two run for every status once the owner exists and the wizard, if any,
			// returned OK.
			tornevo.Core.Program.Init();
			_Program.mainForm.RefreshBackupInfo();
		}
	}

	/// <summary>
	/// Shows wizardControl1 modally in a new window and returns its DialogResult; for Retry or any
	/// other non-OK result it also closes Main, with Main's DialogResult set to Retry or Cancel.
	/// </summary>
	private DialogResult HandleWizardProcess(Individual owner)
	{
		// An expired installation cannot create its owner, so the process ends here.
		if (UserRegInfo.Status == StatusEnum.Expired)
		{
			Configuration.Out.ShowError(Resource1.CannotCreateOwnerWhenExpired);
			Environment.Exit(0);
			return DialogResult.Cancel;
		}
		// Stays disabled while the wizard runs; wizardControl1_FinishClick enables it again.
		removedataButton.Enabled = false;
		IsWizard = true;
		MyXtraForm myXtraForm = new MyXtraForm();
		myXtraForm.MaximizeBox = true;
		myXtraForm.MinimizeBox = true;
		myXtraForm.Text = " :: i-spirit :: ";
		myXtraForm.ShowInTaskbar = true; 
		myXtraForm.AllowDrop = true;
		// The panel is added first, so it is Controls[0] when wizardControl1 is moved into it
		// below.
		myXtraForm.Controls.Add(new XtraPanel
		{
			Dock = DockStyle.Fill,
			AllowDrop = true
		});
		myXtraForm.PlaceFormCenter(new Size(1120, 855));
		myXtraForm.Controls.Add(wizardControl1);
		// Through this panel, wizardControl1.Parent.Parent is myXtraForm, which
		// wizardControl1_SelectedPageChanging passes as the options form's owner.
		wizardControl1.Parent = myXtraForm.Controls[0];
		wizardControl1.AllowDrop = true;
		wizardControl1.WizardStyle = WizardStyle.Wizard97;
		wizardControl1.Appearance.PageTitle.Font = AppAppearanceCore.BoldFont;
		welcomeWizardPage1.Text = Resource1.WelcomeTitle;
		welcomeWizardPage1.IntroductionText = Resource1.WelcomeIntro1;
		// The image is loaded from Images\wizard1.jpg under startup_dir; the Bitmap constructor
		// throws if that file is missing.
		PictureBox pictureBox = new PictureBox
		{
			Image = new Bitmap(Path.Combine(Configuration.startup_dir, "Images", "wizard1.jpg")),
			Dock = DockStyle.Fill,
			SizeMode = PictureBoxSizeMode.AutoSize
		};
		welcomeWizardPage1.Controls.Add(pictureBox);
		wizardControl1.ImageLayout = ImageLayout.None;
		wizardControl1.Image = new Bitmap(Path.Combine(Configuration.startup_dir, "Images", "wizardleft.png"));
		wizardControl1.Text = Resource1.tornevo_wizard;
		completionWizardPage1.Text = Resource1.CompletionTitle;
		completionWizardPage1.FinishText = "";
		ucYoutube ucYoutube = new ucYoutube();
		ucYoutube.Dock = DockStyle.Fill;
		ucYoutube.Padding = new Padding(5, 20, 5, 20);
		ucYoutube.HeaderText = Resource1.WizardHeaderVideo;
		ucYoutube.FooterText = Resource1.CompletionText1;
		completionWizardPage1.Controls.Add(ucYoutube);
		// The default HTML embeds a video; a video.txt file in app_data_dir replaces it
		// completely.
		string text = "<meta http-equiv=\"X-UA-Compatible\" content=\"IE=10\" /><iframe width='95%' height='95%' style='position:absolute;' src=\"https://www.youtube.com/embed/4OSiwYyEyeQ\" frameborder=\"0\" allowfullscreen=\"true\"></iframe>";
		string text2 = Configuration.app_data_dir + "//video.txt";
		if (File.Exists(text2))
		{
			text = File.ReadAllText(text2);
		}
		ucYoutube.WebBrowser.DocumentText = text;
		welcomeWizardPage1.ProceedText = "";
		completionWizardPage1.ProceedText = "";
		wizardControl1.Pages[0].AllowCancel = false;
		// SelectedPageChanged and CustomizeCommandButtons are removed before being added, so each
		// of those two stays attached only once even if this method runs again.
		wizardControl1.SelectedPageChanging += wizardControl1_SelectedPageChanging;
		wizardControl1.SelectedPageChanged -= wizardControl1_SelectedPageChanged;
		wizardControl1.SelectedPageChanged += wizardControl1_SelectedPageChanged;
		wizardControl1.CustomizeCommandButtons -= WizardControl1_CustomizeCommandButtons;
		wizardControl1.CustomizeCommandButtons += WizardControl1_CustomizeCommandButtons;
		wizardControl1.NextClick += wizardControl1_NextClick;
		wizardControl1.FinishClick += wizardControl1_FinishClick;
		Configuration.Out.RestoreApp();
		// A Retry on the modules window is passed on as this window's result. A close with
		// CloseReason.None reloads the owner and sets OK if the name is still empty. Any result
		// other than Retry or OK then waits for RemoveAllData to erase the data.
		myXtraForm.FormClosed += delegate(object s2, FormClosedEventArgs e2)
		{
			if (_Program.mainFormNew.DialogResult == DialogResult.Retry)
			{
				myXtraForm.DialogResult = DialogResult.Retry;
			}
			else
			{
				if (e2.CloseReason == CloseReason.None)
				{
					owner = Configuration.conn.ORMObject<Individual>("cust_code = " + Configuration.opt_cust_code);
					if (string.IsNullOrWhiteSpace(owner.Name))
					{
						myXtraForm.DialogResult = DialogResult.OK;
					}
				}
				if (myXtraForm.DialogResult != DialogResult.Retry && myXtraForm.DialogResult != DialogResult.OK)
				{
					AsyncHelper.BlockUntilCompletion(() => Configuration2.data.RemoveAllData());
				}
			}
		};
		// The dialog's owner is the topmost form, or Main if there is none.
		Form form = FormUtils.GetTopForm() ?? this;
		myXtraForm.StartPosition = FormStartPosition.CenterScreen;
		DialogResult dialogResult = myXtraForm.ShowDialog(form);
		// Setting Main's DialogResult before Close lets Main_FormClosed see Retry and keep the
		// modules window open.
		if (dialogResult == DialogResult.Retry)
		{
			DialogResult = dialogResult;
			Close();
			return DialogResult;
		}
		if (dialogResult != DialogResult.OK)
		{
			DialogResult = DialogResult.Cancel;
			Close();
			return DialogResult;
		}
		return dialogResult;
	}

	private void WizardControl1_CustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
	{
		// Next and Finish get the skin's primary colour. Cancel and Back are hidden, so the user
		// moves on only through Next; tab-by-tab back moves are handled in
		// wizardControl1_SelectedPageChanging.
		e.NextButton.Button.Appearance.BackColor = (e.FinishButton.Button.Appearance.BackColor = DXSkinColors.FillColors.Primary);
		e.CancelButton.Visible = false;
		e.PrevButton.Visible = false;
	}

	/// <summary>
	/// Before leaving a page other than the welcome page, the page's form is saved. If it is not
	/// then MODIFIED_SAVED or the enum's zero value, e.Handled keeps the wizard on the page.
	/// </summary>
	private void wizardControl1_NextClick(object sender, WizardCommandButtonClickEventArgs e)
	{
		if (!(e.Page is WelcomeWizardPage))
		{
			// The chain expects the page's first control to hold a UserContainer whose first
			// child's first child is a MyUserControl.
			MetaData metaData = ((e.Page.Controls[0].Controls[0] as UserContainer).Controls[0].Controls[0] as MyUserControl).Metadata;
			metaData.toolsave_Click(null, null);
			if (metaData.IsModified != ModifiedEnum.MODIFIED_SAVED && metaData.IsModified != 0)
			{
				e.Handled = true;
			}
		}
	}

	private void View_DocumentClosed(object sender, DocumentEventArgs e)
	{
		// a closed screen's ribbon items call it no more (the screen in front binds them); one disposed with the main window
		// has no controls left
		if (e.Document.Control is UserContainer container && !container.IsDisposed)
			container.GetMyUserControl?.Metadata.ReleaseBarItems();
	}

	private void View_DocumentClosing(object sender, DocumentCancelEventArgs e)
	{
		// The close is cancelled when the document's metadata refuses RequestClosing. When the
		// closing document is the only one left, it prepares the bar items again.
		e.Cancel = !((e.Document.Control as UserContainer)?.GetMyUserControl.Metadata).RequestClosing();
		if (DocManager.View.Documents.Count == 1 && DocManager.View.Documents[0] == e.Document)
		{
			(e.Document.Control as UserContainer).GetMyUserControl.Metadata.PrepareBarItems();
		}
	}

	private void View_DocumentActivated(object sender, DocumentEventArgs e)
	{
		// the ribbon's items call the screen in front only
		foreach (BaseDocument other in DocManager.View.Documents.Where(d => d != e.Document))
			(other.Control as UserContainer)?.GetMyUserControl?.Metadata.ReleaseBarItems();
		(e.Document.Control as UserContainer).GetMyUserControl.Metadata.PrepareBarItems();
		(e.Document.Control as UserContainer).GetMyUserControl.Metadata.isdisabledevent?.Invoke(null, null);
		(e.Document.Control as UserContainer).GetMyUserControl.Metadata.ProcessModifiedStatus();
	}

	private void HookManager_MouseMove(object sender, MouseEventArgs e)
	{
	}

	/// <summary>
	/// Runs only for non-server connections and only when the modules window's desktop has a
	/// "BackupInfo" widget. The work starts on a pool thread, and SafeControlInvoke runs it against
	/// the widget, which loads the cloud backups and then refreshes. As async void it cannot be
	/// awaited, so Main_LoadAsync goes on without waiting.
	/// </summary>
	public async void RefreshBackupInfo()
	{
		if (!Configuration.conn.IsConnServer)
		{
			DashboardWidgets d;
			if (_Program.mainFormNew != null && (d = _Program.mainFormNew.GetDesktop) != null)
			{
				UserControl binfo;
				if ((binfo = d.GetDesktopControl("BackupInfo")) != null)
				{
					await Task.Run(delegate
					{
						MetaData.SafeControlInvoke(binfo, async delegate
						{
							await (binfo as BackupInfo).GetAvailableBackupsOnCloud();
							(binfo as BackupInfo).UpdateInfo();
						});
					});
				}
			}
		}
	}

	private void UpdateReadOnlyMode()
	{
	}

	/// <summary>
	/// Does nothing for the welcome page. At index 1, wizardPage1 in the wizard's page order, it
	/// sets the title and description. Once SelectedPageChanging has stored the options form in
	/// Tag, Back is disabled and the form is told its content is loaded. RestoreApp runs for every
	/// page except the welcome page.
	/// </summary>
	private void wizardControl1_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
	{
		if (e.Page == welcomeWizardPage1)
		{
			return;
		}
		if ((sender as WizardControl).SelectedPageIndex == 1)
		{
			e.Page.Text = Resource1.optionstabpage1;
			(e.Page as WizardPage).DescriptionText = Resource1.WizardText1 + "\n" + Resource1.ProceedText;
			if (wizardControl1 != null && wizardControl1.Tag is OptionsForm)
			{
				e.Page.AllowBack = false;
				(wizardControl1.Tag as OptionsForm).ContentIsLoaded();
			}
		}
		Configuration.Out.RestoreApp();
	}

	private void wizardControl1_FinishClick(object sender, CancelEventArgs e)
	{
		removedataButton.Enabled = true;
	}

	/// <summary>
	/// Cancel is disabled on each page the wizard moves to. The options form is built only on the
	/// first arrival from the welcome page, because afterwards the page's Tag already holds its
	/// MetaData; AllowNext stays false while the form is built.
	/// </summary>
	private void wizardControl1_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
	{
		e.Page.AllowCancel = false;
		if (e.PrevPage == welcomeWizardPage1 && !(e.Page.Tag is MetaData))
		{
			(e.Page as WizardPage).AllowNext = false;
			XtraPanel xtraPanel = new XtraPanel
			{
				Dock = DockStyle.Fill
			};
			e.Page.Controls.Add(xtraPanel);
			// The options form opens inside a new fill panel for the owner's code, owned by the
			// wizard's window; wizardControl1.Tag keeps the control for
			// wizardControl1_SelectedPageChanged.
			MyUserControl myUserControl = MetaData.OpenUserControlInModal(typeof(OptionsForm), xtraPanel, null, Configuration.opt_cust_code, true, (wizardControl1.Parent.Parent as XtraForm));
			wizardControl1.Tag = myUserControl;
			wizardControl1.SelectedPageChanged -= wizardControl1_SelectedPageChanged;
			wizardControl1.SelectedPageChanged += wizardControl1_SelectedPageChanged;
			if (!myUserControl.Metadata.HeadLessTabControl)
			{
				myUserControl.Metadata.HeadLessTabControl = true;
			}
			e.Page.Tag = myUserControl.Metadata;
			(e.Page as WizardPage).AllowNext = true;
		}
		else if (e.PrevPage == wizardPage1)
		{
			if (e.Direction == Direction.Forward)
			{
				if (e.PrevPage.Tag is MetaData && (e.PrevPage.Tag as MetaData).TabControl.SelectedTabPageIndex < (from p in (e.PrevPage.Tag as MetaData).TabControl.TabPages
					where p.PageVisible
					select p).Count() - 1)
				{
					(e.PrevPage.Tag as MetaData).TabControl.SelectedTabPageIndex++;
					e.Cancel = true;
				}
			}
			else if (e.PrevPage.Tag is MetaData && (e.PrevPage.Tag as MetaData).TabControl.SelectedTabPageIndex > 0)
			{
				(e.PrevPage.Tag as MetaData).TabControl.SelectedTabPageIndex--;
				e.Cancel = true;
			}
			// The page title follows the selected tab's Tag when it is a string, translated
			// through Translations.S.
			object tag = (e.PrevPage.Tag as MetaData).TabControl.SelectedTabPage.Tag;
			if (tag is string)
			{
				e.PrevPage.Text = Translations.S((string)tag);
			}
		}
	}

	/// <summary>
	/// Each ribbon page's Tag holds its tab page; homeRibbonPage's Tag is WelcomeTabPage. When that
	/// tab's Tag is a DETAIL form's MetaData, its close_detail popup link joins the ribbon. A
	/// MASTERLIST form instead gets its refresh button added and its toolstrip items checked.
	/// </summary>
	private void Ribbon_SelectedPageChanging(object sender, RibbonPageChangingEventArgs e)
	{
		if (e.Page == null)
		{
			return;
		}
		MainTabControl.SelectedTabPage = e.Page.Tag as XtraTabPage;
		XtraTabPage selectedTabPage = MainTabControl.SelectedTabPage;
		MetaData metaData = null;
		if (selectedTabPage != null && selectedTabPage.Tag != null && (selectedTabPage.Tag as MetaData).UserForm.PageType == PageType.DETAIL)
		{
			metaData = selectedTabPage.Tag as MetaData;
		}
		if (metaData != null)
		{
			BarItem popupLink;
			if ((popupLink = metaData.GetPopupLink("close_detail")) != null)
			{
				metaData.AddRibbonItem(PageType.DETAIL, popupLink);
			}
		}
		else if (selectedTabPage != null && selectedTabPage.Tag != null && (selectedTabPage.Tag as MetaData).UserForm.PageType == PageType.MASTERLIST)
		{
			MetaData metaData2 = selectedTabPage.Tag as MetaData;
			BarItem formButton;
			if ((formButton = metaData2.GetFormButton("refresh")) != null)
			{
				metaData2.AddRibbonItem(PageType.MASTERLIST, formButton);
			}
			metaData2.CheckAllToolStripIfEnabled();
		}
	}

	private void newInvoice_Click(object sender, EventArgs e)
	{
		NewInvoice(this, null);
	}

	/// <summary>As the invoices list makes a new invoice: the user picks its voucher type first (also the customer form's create invoice).</summary>
	internal static void NewInvoice(IWin32Window owner, Dictionary<string, object> prefilled)
	{
		Invoice invoice = new Invoice();
		using (MyNotDirectXForm dialog = DevExpress.MailClient.Win.Invoices.GetPreferredDialog())
		{
			// A cancelled dialog or a voucher code of 0 opens nothing; the assignment inside the
			// condition stores the chosen code on the invoice.
			if (dialog.ShowDialog(owner) != DialogResult.OK || (invoice.VoucherType = ((ICaption<int>)dialog).Code) == 0)
				return;
		}
		// Sales or purchase follows the chosen voucher type, and the prefilled values are handed
		// to the invoice form.
		invoice.IsSales = tornevo.Core.PersistentData.ObjectLists.GetVoucherType(invoice.VoucherType).IsSales;
		MetaData.OpenUserControlInTab(typeof(InvoiceForm), prefilled, invoice, null);
	}

	private void newCostumer_Click(object sender, EventArgs e)
	{
		MetaData.OpenUserControlInTab(typeof(CustomerForm), null, ActivityEnum.Activity_Empty, -1);
	}

	private void newItem_Click(object sender, EventArgs e)
	{
		// A new item is a sales item, as the items list makes it when no side is chosen.
		MetaData.OpenUserControlInTab(typeof(ItemForm), null, ActivityEnum.Sales, -1);
	}

	private void options_Click(object sender, EventArgs e)
	{
		// The options form needs the window it is shown in (its parentform): a modal form, as the vouchers command opens it.
		MySimpleForm myForm = MetaData.CreateModalForm(metadata);
		// Passes code 0 and no option string, where voucherStartRBItem_ItemClick passes
		// Configuration.opt_code and "tabonly=VouchersTabPage".
		MetaData.OpenUserControlInModal(typeof(OptionsForm), myForm.MyPanel, null, 0, false, myForm);
	}

	/// <summary>
	/// The ribbon handlers here forward to the click handlers with null arguments, which those
	/// handlers do not read.
	/// </summary>
	private void newInvoiceRButton_ItemClick(object sender, ItemClickEventArgs e)
	{
		newInvoice_Click(null, null);
	}

	private void newCustomerRButton_ItemClick(object sender, ItemClickEventArgs e)
	{
		newCostumer_Click(null, null);
	}

	private void newItemRButton_ItemClick(object sender, ItemClickEventArgs e)
	{
		newItem_Click(null, null);
	}

	private void optionsRButton_ItemClick(object sender, ItemClickEventArgs e)
	{
		options_Click(null, null);
	}

	private void voucherStartRBItem_ItemClick(object sender, ItemClickEventArgs e)
	{
		MySimpleForm myForm = MetaData.CreateModalForm(metadata);
		MetaData.OpenUserControlInModal(typeof(OptionsForm), myForm.MyPanel, null, Configuration.opt_code, false, myForm, "tabonly=VouchersTabPage");
	}

	private void Options_ItemClick(object sender, ItemClickEventArgs e)
	{
		options_Click(null, null);
	}

	private void TabControl1_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
	{
	}

	/// <summary>
	/// SkinHelper fills the gallery and the popup menu with skins; the chosen skin is saved by
	/// Main_FormClosing from UserLookAndFeel.Default.SkinName.
	/// </summary>
	public static void AddThemeChooser(RibbonGalleryBarItem rgb, PopupMenu pop)
	{
		SkinHelper.InitSkinGallery(rgb);
		SkinHelper.InitSkinPopupMenu(pop);
	}

	private void AM_closeButtonItem_ItemClick(object sender, ItemClickEventArgs e)
	{
		// Closing raises Main_FormClosing, which saves the window settings, and then
		// Main_FormClosed.
		Close();
	}

	private void modulesRButton_ItemClick(object sender, ItemClickEventArgs e)
	{
		// The modules window (navigator, desktop, lists and reports) comes in front of the documents.
		_Program.mainFormNew.BringToFront();
		_Program.mainFormNew.Activate();
	}

	private void ribbon_MouseClick(object sender, MouseEventArgs e)
	{
		// A right click anywhere on the ribbon opens the resolution menu at the click's location.
		if (e.Button == MouseButtons.Right)
		{
			ScreenResPopupMenu.ShowPopup(e.Location);
		}
	}

	private void ReadonlyModeButton_CheckedChanged(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Invalid and OnlyUpdateAvailable installations only get a warning. Otherwise the backup runs
	/// and RestoreApp follows once it completes. Being static async void, it is hooked directly to
	/// backupRBItem, and nothing waits for it.
	/// </summary>
	public async static void Backup_ItemClick(object sender, ItemClickEventArgs e)
	{
		if (UserRegInfo.Status == StatusEnum.Invalid || UserRegInfo.Status == StatusEnum.OnlyUpdateAvailable)
		{
			Configuration.Out.ShowWarning(Resource1.BackupRestoreInTrialMode);
		}
		else
		{
			await Backup_UI.DoBackup(null);
			Configuration.Out.RestoreApp();
		}
	}

	public void deactivateregkey_Click(object sender, EventArgs e)
	{
		// The deactivation runs through InternetAction, and the main window closes only when the
		// action reports Finished.
		if (MetaData.InternetAction(this, delegate
		{
			Configuration.AuthKeys.Deactivate(true);
			return true;
		}, null, null, true).InternetResult == InternetResultEnum.Finished)
		{
			Close();
		}
	}

	/// <summary>
	/// Releases the designer container's components before the form's own resources.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The constructor relies on this having run before it moves the debug controls and hides
	/// MainTabControl. Beside the usual designer settings, it makes rpgDocuments' action items in a
	/// loop, each named "bbi_" plus its tag, with that tag in Tag and a caption translated from
	/// "BarItem_" plus the tag. It also hooks every resolution item to bi_ItemClick and fills the
	/// skin gallery.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
		DevExpress.XtraEditors.TileItemElement tileItemElement1 = new DevExpress.XtraEditors.TileItemElement();
		this.menuStrip1 = new System.Windows.Forms.MenuStrip();
		this.themeStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.iconSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.MainTabControl = new DevExpress.XtraTab.XtraTabControl();
		this.WelcomeTabPage = new DevExpress.XtraTab.XtraTabPage();
		this.WizardTabPage = new DevExpress.XtraTab.XtraTabPage();
		this.wizardControl1 = new DevExpress.XtraWizard.WizardControl();
		this.wizardPage1 = new DevExpress.XtraWizard.WizardPage();
		this.welcomeWizardPage1 = new DevExpress.XtraWizard.WelcomeWizardPage();
		this.completionWizardPage1 = new DevExpress.XtraWizard.CompletionWizardPage();
		this.applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
		this.CustomersTabPage = new DevExpress.XtraTab.XtraTabPage();
		this.panelToolStrip = new DevExpress.XtraEditors.PanelControl();
		this.InvoicesTabPage = new DevExpress.XtraTab.XtraTabPage();
		this.ItemsTabPage = new DevExpress.XtraTab.XtraTabPage();
		this.TransactionsTabPage = new DevExpress.XtraTab.XtraTabPage();
		this.OptionsTabPage = new DevExpress.XtraTab.XtraTabPage();
		this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
		this.ActiveObjectLabel = new DevExpress.XtraEditors.LabelControl();
		this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
		this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
		this.InvoicePeriodsPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
		this.ScreenResPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
		this.navBarGroup2 = new DevExpress.XtraNavBar.NavBarGroup();
		this.removedataButton = new DevExpress.XtraEditors.SimpleButton();
		this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::DaltaVio.WaitForm1), false, false);
		this.ReadonlyModeButton = new DevExpress.XtraEditors.CheckButton();
		this.tileItem2 = new DevExpress.XtraEditors.TileItem();
		this.documentManager1 = new DevExpress.XtraBars.Docking2010.DocumentManager(this.components);
		this.tabbedView1 = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView(this.components);
		this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
		this.deactivateregkey = new DevExpress.XtraEditors.SimpleButton();
		this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
		this.homeRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
		this.rpgDocuments = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
		this.rpgSettings = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
		this.rpgView = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
		this.rpgModules = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
		this.modulesRButton = new DevExpress.XtraBars.BarButtonItem();
		this.newInvoiceRButton = new DevExpress.XtraBars.BarButtonItem();
		this.newCustomerRButton = new DevExpress.XtraBars.BarButtonItem();
		this.newItemRButton = new DevExpress.XtraBars.BarButtonItem();
		this.optionsRButton = new DevExpress.XtraBars.BarButtonItem();
		this.voucherStartRBItem = new DevExpress.XtraBars.BarButtonItem();
		this.backupRBItem = new DevExpress.XtraBars.BarButtonItem();
		this.AM_closeButtonItem = new DevExpress.XtraBars.BarButtonItem();
		this.skinGalleryItem = new DevExpress.XtraBars.RibbonGalleryBarItem();
		this.menuStrip1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.MainTabControl)).BeginInit();
		this.MainTabControl.SuspendLayout();
		this.WizardTabPage.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).BeginInit();
		this.wizardControl1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).BeginInit();
		this.CustomersTabPage.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.panelToolStrip)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
		this.panelControl1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.InvoicePeriodsPopupMenu)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.ScreenResPopupMenu)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.documentManager1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.tabbedView1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
		this.SuspendLayout();
		// 
		// menuStrip1
		// 
		this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.themeStripMenuItem,
            this.iconSetToolStripMenuItem});
		resources.ApplyResources(this.menuStrip1, "menuStrip1");
		this.menuStrip1.Name = "menuStrip1";
		// 
		// themeStripMenuItem
		// 
		this.themeStripMenuItem.Name = "themeStripMenuItem";
		resources.ApplyResources(this.themeStripMenuItem, "themeStripMenuItem");
		// 
		// iconSetToolStripMenuItem
		// 
		this.iconSetToolStripMenuItem.Name = "iconSetToolStripMenuItem";
		resources.ApplyResources(this.iconSetToolStripMenuItem, "iconSetToolStripMenuItem");
		// 
		// MainTabControl
		// 
		this.MainTabControl.AppearancePage.Header.Font = ((System.Drawing.Font)(resources.GetObject("MainTabControl.AppearancePage.Header.Font")));
		this.MainTabControl.AppearancePage.Header.Options.UseFont = true;
		resources.ApplyResources(this.MainTabControl, "MainTabControl");
		this.MainTabControl.Name = "MainTabControl";
		this.MainTabControl.SelectedTabPage = this.WelcomeTabPage;
		this.MainTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.WelcomeTabPage,
            this.WizardTabPage});
		this.MainTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.TabControl1_SelectedPageChanged);
		// 
		// WelcomeTabPage
		// 
		resources.ApplyResources(this.WelcomeTabPage, "WelcomeTabPage");
		this.WelcomeTabPage.Name = "WelcomeTabPage";
		// 
		// WizardTabPage
		// 
		this.WizardTabPage.Controls.Add(this.wizardControl1);
		this.WizardTabPage.Name = "WizardTabPage";
		resources.ApplyResources(this.WizardTabPage, "WizardTabPage");
		// 
		// wizardControl1
		// 
		this.wizardControl1.Controls.Add(this.wizardPage1);
		this.wizardControl1.Controls.Add(this.welcomeWizardPage1);
		this.wizardControl1.Controls.Add(this.completionWizardPage1);
		resources.ApplyResources(this.wizardControl1, "wizardControl1");
		this.wizardControl1.Name = "wizardControl1";
		this.wizardControl1.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage1,
            this.wizardPage1,
            this.completionWizardPage1});
		// 
		// wizardPage1
		// 
		this.wizardPage1.Name = "wizardPage1";
		resources.ApplyResources(this.wizardPage1, "wizardPage1");
		// 
		// welcomeWizardPage1
		// 
		this.welcomeWizardPage1.Name = "welcomeWizardPage1";
		resources.ApplyResources(this.welcomeWizardPage1, "welcomeWizardPage1");
		// 
		// completionWizardPage1
		// 
		this.completionWizardPage1.Name = "completionWizardPage1";
		resources.ApplyResources(this.completionWizardPage1, "completionWizardPage1");
		// 
		// applicationMenu1
		// 
		this.applicationMenu1.Name = "applicationMenu1";
		// 
		// CustomersTabPage
		// 
		this.CustomersTabPage.Appearance.Header.Options.UseImage = true;
		this.CustomersTabPage.Appearance.PageClient.Options.UseBackColor = true;
		this.CustomersTabPage.Controls.Add(this.panelToolStrip);
		this.CustomersTabPage.Image = ((System.Drawing.Image)(resources.GetObject("CustomersTabPage.Image")));
		this.CustomersTabPage.Name = "CustomersTabPage";
		resources.ApplyResources(this.CustomersTabPage, "CustomersTabPage");
		// 
		// panelToolStrip
		// 
		resources.ApplyResources(this.panelToolStrip, "panelToolStrip");
		this.panelToolStrip.Name = "panelToolStrip";
		// 
		// InvoicesTabPage
		// 
		this.InvoicesTabPage.Appearance.Header.Image = ((System.Drawing.Image)(resources.GetObject("InvoicesTabPage.Appearance.Header.Image")));
		this.InvoicesTabPage.Appearance.Header.Options.UseImage = true;
		this.InvoicesTabPage.Image = ((System.Drawing.Image)(resources.GetObject("InvoicesTabPage.Image")));
		this.InvoicesTabPage.Name = "InvoicesTabPage";
		resources.ApplyResources(this.InvoicesTabPage, "InvoicesTabPage");
		// 
		// ItemsTabPage
		// 
		this.ItemsTabPage.Image = ((System.Drawing.Image)(resources.GetObject("ItemsTabPage.Image")));
		this.ItemsTabPage.Name = "ItemsTabPage";
		resources.ApplyResources(this.ItemsTabPage, "ItemsTabPage");
		// 
		// TransactionsTabPage
		// 
		this.TransactionsTabPage.Appearance.Header.Font = ((System.Drawing.Font)(resources.GetObject("TransactionsTabPage.Appearance.Header.Font")));
		this.TransactionsTabPage.Appearance.Header.Options.UseFont = true;
		this.TransactionsTabPage.Image = ((System.Drawing.Image)(resources.GetObject("TransactionsTabPage.Image")));
		this.TransactionsTabPage.Name = "TransactionsTabPage";
		resources.ApplyResources(this.TransactionsTabPage, "TransactionsTabPage");
		// 
		// OptionsTabPage
		// 
		this.OptionsTabPage.Name = "OptionsTabPage";
		resources.ApplyResources(this.OptionsTabPage, "OptionsTabPage");
		// 
		// panelControl1
		// 
		this.panelControl1.Controls.Add(this.ActiveObjectLabel);
		resources.ApplyResources(this.panelControl1, "panelControl1");
		this.panelControl1.Name = "panelControl1";
		// 
		// ActiveObjectLabel
		// 
		resources.ApplyResources(this.ActiveObjectLabel, "ActiveObjectLabel");
		this.ActiveObjectLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("ActiveObjectLabel.Appearance.Font")));
		this.ActiveObjectLabel.Name = "ActiveObjectLabel";
		// 
		// ribbonPageGroup1
		// 
		this.ribbonPageGroup1.Name = "ribbonPageGroup1";
		this.ribbonPageGroup1.ShowCaptionButton = false;
		// 
		// barButtonItem1
		// 
		resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
		this.barButtonItem1.Id = 9;
		this.barButtonItem1.Name = "barButtonItem1";
		// 
		// InvoicePeriodsPopupMenu
		// 
		this.InvoicePeriodsPopupMenu.Name = "InvoicePeriodsPopupMenu";
		// 
		// ScreenResPopupMenu
		// 
		this.ScreenResPopupMenu.Name = "ScreenResPopupMenu";
		// 
		// navBarGroup2
		// 
		resources.ApplyResources(this.navBarGroup2, "navBarGroup2");
		this.navBarGroup2.Expanded = true;
		this.navBarGroup2.Name = "navBarGroup2";
		// 
		// removedataButton
		// 
		resources.ApplyResources(this.removedataButton, "removedataButton");
		this.removedataButton.Name = "removedataButton";
		this.removedataButton.Tag = "debug";
		// 
		// ReadonlyModeButton
		// 
		resources.ApplyResources(this.ReadonlyModeButton, "ReadonlyModeButton");
		this.ReadonlyModeButton.Name = "ReadonlyModeButton";
		this.ReadonlyModeButton.Tag = "debug";
		// 
		// tileItem2
		// 
		this.tileItem2.AppearanceItem.Normal.Font = ((System.Drawing.Font)(resources.GetObject("tileItem2.AppearanceItem.Normal.Font")));
		this.tileItem2.AppearanceItem.Normal.Options.UseFont = true;
		resources.ApplyResources(tileItemElement1, "tileItemElement1");
		this.tileItem2.Elements.Add(tileItemElement1);
		this.tileItem2.ItemSize = DevExpress.XtraEditors.TileItemSize.Wide;
		this.tileItem2.Name = "tileItem2";
		// 
		// documentManager1
		// 
		this.documentManager1.MdiParent = this;
		this.documentManager1.View = this.tabbedView1;
		this.documentManager1.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
            this.tabbedView1});
		// 
		// dockManager1
		// 
		this.dockManager1.Form = this;
		this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
		// 
		// deactivateregkey
		// 
		resources.ApplyResources(this.deactivateregkey, "deactivateregkey");
		this.deactivateregkey.Name = "deactivateregkey";
		this.deactivateregkey.Tag = "debug";
		// 
		// ribbon
		// 
		this.ribbon.ApplicationButtonDropDownControl = this.applicationMenu1;
		this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.modulesRButton,
            this.newInvoiceRButton,
            this.newCustomerRButton,
            this.newItemRButton,
            this.optionsRButton,
            this.voucherStartRBItem,
            this.backupRBItem,
            this.AM_closeButtonItem,
            this.barButtonItem1,
            this.skinGalleryItem});
		this.ribbon.Name = "ribbon";
		this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.homeRibbonPage});
		this.ribbon.SelectedPageChanging += new DevExpress.XtraBars.Ribbon.RibbonPageChangingEventHandler(this.Ribbon_SelectedPageChanging);
		this.ribbon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ribbon_MouseClick);
		this.applicationMenu1.ItemLinks.Add(this.AM_closeButtonItem);
		this.applicationMenu1.Ribbon = this.ribbon;
		// 
		// homeRibbonPage
		// 
		this.homeRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgModules,
            this.ribbonPageGroup1,
            this.rpgDocuments,
            this.rpgSettings,
            this.rpgView});
		this.homeRibbonPage.Name = "homeRibbonPage";
		this.homeRibbonPage.Text = "Αρχική";
		this.homeRibbonPage.Tag = this.WelcomeTabPage;
		this.rpgModules.ItemLinks.Add(this.modulesRButton);
		this.rpgModules.Name = "rpgModules";
		this.rpgModules.Text = "Ενότητες";
		this.modulesRButton.Caption = "Ενότητες";
		this.modulesRButton.Name = "modulesRButton";
		this.modulesRButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
		this.modulesRButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.modulesRButton_ItemClick);
		this.ribbonPageGroup1.ItemLinks.Add(this.newInvoiceRButton);
		this.ribbonPageGroup1.ItemLinks.Add(this.newCustomerRButton);
		this.ribbonPageGroup1.ItemLinks.Add(this.newItemRButton);
		this.ribbonPageGroup1.Text = "Νέο";
		this.newInvoiceRButton.Caption = "Νέο παραστατικό";
		this.newInvoiceRButton.Name = "newInvoiceRButton";
		this.newInvoiceRButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
		this.newInvoiceRButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.newInvoiceRButton_ItemClick);
		this.newCustomerRButton.Caption = "Νέος πελάτης";
		this.newCustomerRButton.Name = "newCustomerRButton";
		this.newCustomerRButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
		this.newCustomerRButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.newCustomerRButton_ItemClick);
		this.newItemRButton.Caption = "Νέο είδος";
		this.newItemRButton.Name = "newItemRButton";
		this.newItemRButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
		this.newItemRButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.newItemRButton_ItemClick);
		// 
		// rpgDocuments: the items that the open document's FormButtons bind to by Tag
		// 
		this.rpgDocuments.Name = "rpgDocuments";
		this.rpgDocuments.Text = "Ενέργειες";
		foreach (var tag in new[] { "new", "edit", "delete", "save", "saveclose", "record", "preview", "ExportPreview", "select", "Daterange" })
		{
			var item = new DevExpress.XtraBars.BarButtonItem(this.ribbon.Manager, tornevo.Core.Translations.S("BarItem_" + tag)) { Name = "bbi_" + tag, Tag = tag };
			this.rpgDocuments.ItemLinks.Add(item);
		}
		// 
		// rpgSettings
		// 
		this.rpgSettings.ItemLinks.Add(this.optionsRButton);
		this.rpgSettings.ItemLinks.Add(this.voucherStartRBItem);
		this.rpgSettings.ItemLinks.Add(this.backupRBItem);
		this.rpgSettings.Name = "rpgSettings";
		this.rpgSettings.Text = "Ρυθμίσεις";
		this.optionsRButton.Caption = "Παράμετροι";
		this.optionsRButton.Name = "optionsRButton";
		this.optionsRButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
		this.optionsRButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.optionsRButton_ItemClick);
		this.voucherStartRBItem.Caption = "Σειρές παραστατικών";
		this.voucherStartRBItem.Name = "voucherStartRBItem";
		this.voucherStartRBItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.voucherStartRBItem_ItemClick);
		this.backupRBItem.Caption = "Αντίγραφο ασφαλείας";
		this.backupRBItem.Name = "backupRBItem";
		this.backupRBItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(Main.Backup_ItemClick);
		this.AM_closeButtonItem.Caption = "Κλείσιμο";
		this.AM_closeButtonItem.Name = "AM_closeButtonItem";
		this.AM_closeButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.AM_closeButtonItem_ItemClick);
		// 
		// rpgView
		// 
		this.rpgView.ItemLinks.Add(this.skinGalleryItem);
		this.rpgView.ItemLinks.Add(this.barButtonItem1);
		this.rpgView.Name = "rpgView";
		this.rpgView.Text = "Εμφάνιση";
		this.skinGalleryItem.Name = "skinGalleryItem";
		this.barButtonItem1.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
		this.barButtonItem1.DropDownControl = this.ScreenResPopupMenu;
		this.ScreenResPopupMenu.Ribbon = this.ribbon;
		foreach (var bi in this.resolutions)
		{
			bi.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bi_ItemClick);
			this.ScreenResPopupMenu.AddItem(bi);
		}
		Main.AddThemeChooser(this.skinGalleryItem, new DevExpress.XtraBars.PopupMenu(this.components) { Ribbon = this.ribbon });
		this.deactivateregkey.Click += new System.EventHandler(this.deactivateregkey_Click);
		// 
		// Main
		// 
		this.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("Main.Appearance.BackColor")));
		this.Appearance.Options.UseBackColor = true;
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.deactivateregkey);
		this.Controls.Add(this.MainTabControl);
		this.Controls.Add(this.ReadonlyModeButton);
		this.Controls.Add(this.removedataButton);
		this.Controls.Add(this.panelControl1);
		this.Controls.Add(this.menuStrip1);
		this.Controls.Add(this.ribbon);
		this.Ribbon = this.ribbon;
		this.IsMdiContainer = true;
		this.MainMenuStrip = this.menuStrip1;
		this.Name = "Main";
		this.Load += new System.EventHandler(this.Main_Load);
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
		this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Main_FormClosed);
		this.menuStrip1.ResumeLayout(false);
		this.menuStrip1.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.MainTabControl)).EndInit();
		this.MainTabControl.ResumeLayout(false);
		this.WizardTabPage.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).EndInit();
		this.wizardControl1.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).EndInit();
		this.CustomersTabPage.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.panelToolStrip)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
		this.panelControl1.ResumeLayout(false);
		this.panelControl1.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.InvoicePeriodsPopupMenu)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.ScreenResPopupMenu)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.documentManager1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.tabbedView1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();

	}

	private XtraTabPage CustomersTabPage;

	private XtraTabPage InvoicesTabPage;

	private XtraTabPage TransactionsTabPage;

	private PanelControl panelToolStrip;

	private XtraTabPage ItemsTabPage;

	private XtraTabPage WelcomeTabPage;

	private PanelControl panelControl1;

	private ToolStripMenuItem themeStripMenuItem;

	private ToolStripMenuItem iconSetToolStripMenuItem;

	private XtraTabPage OptionsTabPage;

	/// <summary>
	/// Kept hidden by the constructor; it holds WelcomeTabPage and, until Main_LoadAsync removes it
	/// for a named owner, WizardTabPage.
	/// </summary>
	public XtraTabControl MainTabControl;

	private RibbonPageGroup ribbonPageGroup1;

	private BarButtonItem barButtonItem1;

	private ApplicationMenu applicationMenu1;

	private XtraTabPage WizardTabPage;

	/// <summary>
	/// Created inside WizardTabPage, but HandleWizardProcess moves it into the panel of its own
	/// modal window.
	/// </summary>
	private WizardControl wizardControl1;

	private WelcomeWizardPage welcomeWizardPage1;

	/// <summary>
	/// The wizard's middle page, which hosts the options form; its Tag later holds that form's
	/// MetaData.
	/// </summary>
	private WizardPage wizardPage1;

	private CompletionWizardPage completionWizardPage1;


	private NavBarGroup navBarGroup2;

	public PopupMenu InvoicePeriodsPopupMenu;

	/// <summary>
	/// Opened by barButtonItem1's drop-down and by a right click on the ribbon; it lists the
	/// resolutions items.
	/// </summary>
	public PopupMenu ScreenResPopupMenu;

	/// <summary>
	/// Disabled while the wizard runs and enabled after it finishes or when an owner with a name
	/// already exists.
	/// </summary>
	private SimpleButton removedataButton;

	private CheckButton ReadonlyModeButton;

	public LabelControl ActiveObjectLabel;

	private TileItem tileItem2;

	/// <summary>
	/// MDI document host for this window, showing its documents in tabbedView1.
	/// </summary>
	private DocumentManager documentManager1;

	private TabbedView tabbedView1;

	private DockManager dockManager1;

	private SimpleButton deactivateregkey;

	private SplashScreenManager splashScreenManager1;

	private RibbonControl ribbon;

	private RibbonPage homeRibbonPage;

	/// <summary>
	/// Holds the action items that InitializeComponent makes in a loop, one for each tag.
	/// </summary>
	private RibbonPageGroup rpgDocuments;

	private RibbonPageGroup rpgSettings;

	private RibbonPageGroup rpgView;

	private RibbonPageGroup rpgModules;

	private BarButtonItem modulesRButton;

	private BarButtonItem newInvoiceRButton;

	private BarButtonItem newCustomerRButton;

	private BarButtonItem newItemRButton;

	private BarButtonItem optionsRButton;

	private BarButtonItem voucherStartRBItem;

	private BarButtonItem backupRBItem;

	private BarButtonItem AM_closeButtonItem;

	private RibbonGalleryBarItem skinGalleryItem;

	private class ControlNavigationHelper
	{
		public static Control getYoungestChildUnderMouse(Control topControl)
		{
			return getYoungestChildAtDesktopPoint(topControl, Cursor.Position);
		}

		private static Control getYoungestChildAtDesktopPoint(Control topControl, Point desktopPoint)
		{
			Control childAtPoint = topControl.GetChildAtPoint(topControl.PointToClient(desktopPoint), GetChildAtPointSkip.Invisible | GetChildAtPointSkip.Transparent);
			if (childAtPoint != null && childAtPoint.HasChildren)
			{
				return getYoungestChildAtDesktopPoint(childAtPoint, desktopPoint);
			}
			return childAtPoint;
		}
	}
}
