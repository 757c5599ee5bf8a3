/*
 * Main window of the digital client register: a ribbon with new, refresh, search and sync
 * commands, a theme switch and a status caption, over a layout control that hosts the dashboard
 * and, once it is first needed, the client form. The constructor builds the ribbon, then the
 * layout, then wires the events, and finally shows the dashboard. Wiring must follow both build
 * steps because it subscribes to the buttons and the dashboard those steps create. Navigation goes
 * through string view names that are stored in _currentView, and only one of the two hosted
 * controls is visible at a time. The AADE sync runs the service call on a worker thread and
 * reports the outcome in the status caption or a message box.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

using DaltaVio.Mod.DigitalClients;

using DevExpress.LookAndFeel;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient;
using tornevo.Core.Services.AADE.DigitalClient.Validation;

namespace DaltaVio.Mod.DigitalClients
{
    public class MainRibbonForm : MyRibbonForm
    {
        private readonly IDigitalClientService _digitalClientService;

        private LayoutControl _mainLayoutControl;
        private DashboardUserControl _dashboardControl;
        private DCLClientControlBase _clientControl;

        private BarButtonItem _newClientButton;
        private BarButtonItem _refreshButton;
        private BarButtonItem _searchButton;
        private BarButtonItem _syncButton;
        private BarToggleSwitchItem _themeToggle;
        private BarStaticItem _statusLabel;

        /// <summary>
        /// Holds the view name last passed to NavigateToView: "dashboard", "create" or "edit".
        /// UpdateRibbonState and RefreshCurrentView read it.
        /// </summary>
        private string _currentView = "dashboard";

        public MainRibbonForm(IDigitalClientService digitalClientService)
        {
            // The service is kept first: the dashboard made in SetupLayout loads its records through it.
            _digitalClientService = digitalClientService;
            InitializeServices();
            SetupRibbon();
            SetupLayout();
            SetupEventHandlers();
            LoadDashboard();
        }

        /// <summary>
        /// Used when no service is supplied; it builds its own DigitalClientService and then runs
        /// the same setup chain.
        /// </summary>
        public MainRibbonForm() : this(new DigitalClientService())
        {
        }

        private void InitializeServices()
        {
        }

        private void SetupRibbon()
        {
            // The ribbon and its status bar are created here, so the groups, pages and status
            // label below have somewhere to be attached.
            Ribbon = new RibbonControl();
            Ribbon.StatusBar = new RibbonStatusBar();

            this.Text = "Ψηφιακό Πελατολόγιο Οχημάτων";

            var homeRibbonPage = new RibbonPage("Αρχική")
            {
                Name = "homeRibbonPage"
            };

            var clientOperationsGroup = new RibbonPageGroup("Λειτουργίες Πελατών")
            {
                Name = "clientOperationsGroup"
            };

            // The Id values 1 to 6 given to the six bar items are all distinct.
            _newClientButton = new BarButtonItem()
            {
                Caption = "Νέα Εγγραφή",
                Id = 1,
                Name = "newClientButton",
                ImageOptions = { SvgImage = CreateNewClientIcon() },
                RibbonStyle = RibbonItemStyles.Large
            };

            _refreshButton = new BarButtonItem()
            {
                Caption = "Ανανέωση",
                Id = 2,
                Name = "refreshButton",
                ImageOptions = { SvgImage = CreateRefreshIcon() },
                RibbonStyle = RibbonItemStyles.Large
            };

            _searchButton = new BarButtonItem()
            {
                Caption = "Αναζήτηση",
                Id = 3,
                Name = "searchButton",
                ImageOptions = { SvgImage = CreateSearchIcon() },
                RibbonStyle = RibbonItemStyles.Large
            };

            _syncButton = new BarButtonItem()
            {
                Caption = "Συγχρονισμός ΑΑΔΕ",
                Id = 4,
                Name = "syncButton",
                ImageOptions = { SvgImage = CreateSyncIcon() },
                RibbonStyle = RibbonItemStyles.Large
            };

            var viewGroup = new RibbonPageGroup("Εμφάνιση")
            {
                Name = "viewGroup"
            };

            _themeToggle = new BarToggleSwitchItem
            {
                Caption = "Σκοτεινό Θέμα",
                Id = 5,
                Name = "themeToggle"
            };

            clientOperationsGroup.ItemLinks.Add(_newClientButton);
            clientOperationsGroup.ItemLinks.Add(_refreshButton);
            clientOperationsGroup.ItemLinks.Add(_searchButton);
            clientOperationsGroup.ItemLinks.Add(_syncButton);

            viewGroup.ItemLinks.Add(_themeToggle);

            homeRibbonPage.Groups.Add(clientOperationsGroup);
            homeRibbonPage.Groups.Add(viewGroup);

            Ribbon.Pages.Add(homeRibbonPage);

            // The caption shown when the form starts. Navigation, refresh and sync later overwrite
            // it.
            _statusLabel = new BarStaticItem()
            {
                Caption = "Έτοιμο",
                Id = 6,
                Name = "statusLabel"
            };

            Ribbon.StatusBar.ItemLinks.Add(_statusLabel);
        }

        private void SetupLayout()
        {
            _mainLayoutControl = new LayoutControl();
            _mainLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            _mainLayoutControl.Name = "mainLayoutControl";

            // The dashboard is the only item in the root group at start. The client form is added
            // next to it later by LoadClientControl.
            _dashboardControl = new DashboardUserControl(_digitalClientService);
            _dashboardControl.Name = "dashboardControl";
            _dashboardControl.Dock = System.Windows.Forms.DockStyle.Fill;

            var layoutRoot = new LayoutControlGroup();
            layoutRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutRoot.GroupBordersVisible = false;
            layoutRoot.Name = "layoutControlGroup1";
            layoutRoot.Size = new System.Drawing.Size(800, 600);
            layoutRoot.TextVisible = false;

            var dashboardItem = new LayoutControlItem
            {
                Control = _dashboardControl,
                Name = "dashboardLayoutItem",
                Size = new System.Drawing.Size(800, 600),
                TextSize = new System.Drawing.Size(0, 0),
                TextVisible = false
            };

            layoutRoot.Items.AddRange(new BaseLayoutItem[] { dashboardItem });

            _mainLayoutControl.Root = layoutRoot;

            this.Controls.Add(_mainLayoutControl);
        }

        private void SetupEventHandlers()
        {
            _newClientButton.ItemClick += NewClientButton_ItemClick;
            _refreshButton.ItemClick += RefreshButton_ItemClick;
            _searchButton.ItemClick += SearchButton_ItemClick;
            _syncButton.ItemClick += SyncButton_ItemClick;
            _themeToggle.CheckedChanged += ThemeToggle_CheckedChanged;

            // The dashboard raises NavigationRequested to ask this form to switch views, for
            // example to open a record for editing.
            _dashboardControl.NavigationRequested += OnNavigationRequested;
        }

        private void NewClientButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            NavigateToView("create");
        }

        private void RefreshButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            RefreshCurrentView();
        }

        private void SearchButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            _dashboardControl.ShowSearchDialog();
        }

        private void SyncButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            SynchronizeWithAADE();
        }

        /// <summary>
        /// Fires both when the user flips the switch and when Checked is changed in code.
        /// ToggleTheme then reads the new Checked value.
        /// </summary>
        private void ThemeToggle_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            ToggleTheme();
        }

        private void OnNavigationRequested(object sender, NavigationEventArgs e)
        {
            NavigateToView(e.TargetView, e.Context);
        }

        private void OnClientCreated(object sender, ClientEventArgs e)
        {
            // Reports the created record by its vehicle registration number and then returns to
            // the dashboard with fresh data.
            _statusLabel.Caption = $"Η εγγραφή {e.Client.VehicleRegistrationNumber} δημιουργήθηκε επιτυχώς";
            NavigateToView("dashboard");
            _dashboardControl.RefreshData();
        }

        private void OnClientUpdated(object sender, ClientEventArgs e)
        {
            _statusLabel.Caption = $"Η εγγραφή {e.Client.VehicleRegistrationNumber} ενημερώθηκε επιτυχώς";
            NavigateToView("dashboard");
            _dashboardControl.RefreshData();
        }

        /// <summary>
        /// Hides both hosted controls first, so exactly one is visible afterwards for the three
        /// known names. An unknown name leaves both hidden, yet it is still stored in _currentView.
        /// For "edit", the context is cast with as. A context that is not a DigitalClientCreate
        /// becomes null, so the form opens as a new record, just as "create" does.
        /// </summary>
        private void NavigateToView(string targetView, object context = null)
        {
            _currentView = targetView;

            _dashboardControl.Visible = false;
            if (_clientControl != null) _clientControl.Visible = false;

            switch (targetView)
            {
                case "dashboard":
                    LoadDashboard();
                    break;
                case "create":
                    LoadCreateClient();
                    break;
                case "edit":
                    LoadEditClient(context as DigitalClientCreate);
                    break;
            }

            UpdateRibbonState();
        }

        private void LoadDashboard()
        {
            _dashboardControl.Visible = true;
            // Reloads the dashboard each time it is shown, so returning from the client form lists
            // current records.
            _dashboardControl.RefreshData();
        }

        private void LoadCreateClient()
        {
            LoadClientControl(null);
        }

        private void LoadEditClient(DigitalClientCreate client)
        {
            LoadClientControl(client);
        }

        /// <summary>
        /// The client form (DCLClientControlBase: the record's phases, each submitted to AADE through
        /// the digital-client service) in the dashboard's place, on a new record (null) or on client.
        /// </summary>
        private void LoadClientControl(DigitalClientCreate client)
        {
            // The client form is created only once. The first call passes this form and the
            // record's Code, or 0 when client is null, to the constructor and adds a layout item
            // for it. Later calls reuse the same control and reload it through Init(client).
            if (_clientControl == null)
            {
                _clientControl = new DCLClientControlBase(this, client?.Code ?? 0, null) { Name = "clientControl" };
                _mainLayoutControl.Root.Items.Add(new LayoutControlItem
                {
                    Control = _clientControl,
                    Name = "clientLayoutItem",
                    Size = new System.Drawing.Size(800, 600),
                    TextSize = new System.Drawing.Size(0, 0),
                    TextVisible = false
                });
            }
            else
                _clientControl.Init(client);
            _clientControl.Visible = true;
        }

        /// <summary>
        /// Example: after navigating to "edit", New stays enabled and Search is disabled. On
        /// "create", both are disabled. On "dashboard", both are enabled.
        /// </summary>
        private void UpdateRibbonState()
        {
            _newClientButton.Enabled = _currentView != "create";
            _searchButton.Enabled = _currentView == "dashboard";
        }

        /// <summary>
        /// Only the dashboard view reloads anything. For "create" or "edit", this just sets the
        /// caption and then resets it to the ready text.
        /// </summary>
        private void RefreshCurrentView()
        {
            _statusLabel.Caption = "Ανανέωση δεδομένων...";

            switch (_currentView)
            {
                case "dashboard":
                    _dashboardControl.RefreshData();
                    break;
            }

            _statusLabel.Caption = "Έτοιμο";
        }

        /// <summary>
        /// Being async void, nobody can await this method, so every exception is caught inside it.
        /// Task.Run keeps the service call off the UI thread. Since the method starts from a ribbon
        /// click on the UI thread, the code after await resumes there and can update the label and
        /// show message boxes.
        /// </summary>
        private async void SynchronizeWithAADE()
        {
            try
            {
                _statusLabel.Caption = "Συγχρονισμός με ΑΑΔΕ...";
                // Disabling the button stops a second sync from starting while one is running. The
                // finally block enables it again on every path, whether the call succeeds, returns
                // errors or throws.
                _syncButton.Enabled = false;

                var userInfo = new UserInfo();
                var result = await Task.Run(() =>
                    _digitalClientService.SynchronizeWithAADE(userInfo));

                // Errors reported in the result are shown from result.Errors, and the view is left
                // as it was. Only a result without errors leads to a refresh.
                if (result.HasErrors)
                {
                    XtraMessageBox.Show($"Σφάλμα συγχρονισμού: {result.Errors.ToText(", ")}",
                        "Σφάλμα", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _statusLabel.Caption = "Σφάλμα συγχρονισμού";
                }
                else
                {
                    _statusLabel.Caption = "Συγχρονισμός ολοκληρώθηκε επιτυχώς";
                    RefreshCurrentView();
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show($"Σφάλμα: {ex.Message}", "Σφάλμα",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                _statusLabel.Caption = "Σφάλμα";
            }
            finally
            {
                _syncButton.Enabled = true;
            }
        }

        private void ToggleTheme()
        {
            // The caption always names the theme the switch will change to next: once dark is set,
            // it offers the light theme.
            if (_themeToggle.Checked)
            {
                UserLookAndFeel.Default.SetSkinStyle("DevExpress Dark");
                _themeToggle.Caption = "Φωτεινό Θέμα";
            }
            else
            {
                UserLookAndFeel.Default.SetSkinStyle("Office 2019 Colorful");
                _themeToggle.Caption = "Σκοτεινό Θέμα";
            }
        }

        /// <summary>
        /// Encodes the markup as UTF-8 into an in-memory stream and parses it into an SvgImage. The
        /// stream is disposed when the method returns, so the image has to be read from it inside
        /// the using block.
        /// </summary>
        public static SvgImage CreateSvgFromString(string svgContent)
        {
            var byteArray = System.Text.Encoding.UTF8.GetBytes(svgContent);
            using (var stream = new System.IO.MemoryStream(byteArray))
            {
                return SvgImage.FromStream(stream);
            }
        }

        private SvgImage CreateNewClientIcon()
        {
            var svgString = @"<svg viewBox='0 0 24 24' fill='currentColor'>
        <path d='M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z'/>
    </svg>";
            return CreateSvgFromString(svgString);
        }

        private SvgImage CreateRefreshIcon()
        {
            var svgString = @"<svg viewBox='0 0 24 24' fill='currentColor'>
                <path d='M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.690-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z'/>
            </svg>".Replace("2.690-6", "2.69-6");
            return CreateSvgFromString(svgString);
        }

        private SvgImage CreateSearchIcon()
        {
            var svgString = @"<svg viewBox='0 0 24 24' fill='currentColor'>
                <path d='M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z'/>
            </svg>";
            return CreateSvgFromString(svgString);
        }

        private void InitializeComponent()
        {
        }

        private SvgImage CreateSyncIcon()
        {
            var svgString = @"<svg viewBox='0 0 24 24' fill='currentColor'>
                <path d='M12 4V1L8 5l4 4V6c3.31 0 6 2.69 6 6 0 1.01-.25 1.97-.7 2.8l1.46 1.46C19.54 15.03 20 13.57 20 12c0-4.42-3.58-8-8-8zm0 14c-3.31 0-6-2.69-6-6 0-1.01.25-1.97.7-2.8L5.24 7.74C4.46 8.97 4 10.43 4 12c0 4.42 3.58 8 8 8v3l4-4-4-4v3z'/>
            </svg>";
            return CreateSvgFromString(svgString);
        }
    }

    /// <summary>
    /// Carries a target view name for NavigateToView, plus an optional context. For "edit", the
    /// context should be the DigitalClientCreate record to open.
    /// </summary>
    public class NavigationEventArgs : EventArgs
    {
        public string TargetView { get; set; }
        public object Context { get; set; }

        public NavigationEventArgs(string targetView, object context = null)
        {
            TargetView = targetView;
            Context = context;
        }
    }

    /// <summary>
    /// Wraps the record that was created or updated. The form's handlers read its
    /// VehicleRegistrationNumber for the status text.
    /// </summary>
    public class ClientEventArgs : EventArgs
    {
        public DigitalClientCreate Client { get; set; }

        public ClientEventArgs(DigitalClientCreate client)
        {
            Client = client;
        }
    }
}
