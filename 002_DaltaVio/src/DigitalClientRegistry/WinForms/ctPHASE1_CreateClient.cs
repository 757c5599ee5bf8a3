/*
 * Builds a data-entry screen in code for registering a new digital client. The screen has a header
 * with cancel and create buttons, an information panel, and two grouped sections of editors. Only
 * the constructor that takes the service creates the controls, fills the service-type and country
 * lists, wires the button handlers and clears the form, in that order; the parameterless
 * constructor only sets the name and size. On create, the form is validated and its values are
 * packed into a DigitalClientCreateData. That data is sent to the service on a worker thread, and
 * a successful result is raised through ClientCreated before the form resets. Cancel raises
 * NavigationRequested instead.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using tornevo.Core.Services.AADE.DigitalClient;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient.Validation;

namespace DigitalClientRegistry.WinForms
{
    /// <summary>
    /// ✅ PHASE 1 COMPLETE - CreateClient User Control με Modern DevExpress Interface
    /// ✅ INTEGRATED με το tornevo.Core.Services.AADE.DigitalClient
    /// </summary>
    public class CreateClientUserControl : XtraUserControl
    {
        /// <summary>
        /// Performs the actual creation. It is set only by the injecting constructor, so it stays
        /// null when the parameterless constructor is used on its own.
        /// </summary>
        private readonly IDigitalClientService _digitalClientService;

        // UI Controls (implemented programmatically to avoid designer conflicts)
        private LabelControl _titleLabel;
        private SimpleButton _cancelButton;
        private SimpleButton _createButton;
        private PanelControl _phaseInfoPanel;
        private LabelControl _phaseInfoLabel;
        private GroupControl _basicInfoGroup;
        private ComboBoxEdit _serviceTypeCombo;
        private LabelControl _serviceTypeDescription;
        private TextEdit _vehicleRegNumberEdit;
        private TextEdit _vehicleFactoryEdit;
        private TextEdit _branchEdit;
        private TextEdit _customerInfoEdit;
        private GroupControl _additionalInfoGroup;
        private TextEdit _customerVatEdit;
        private ComboBoxEdit _customerCountryCombo;
        private MemoEdit _commentsEdit;

        /// <summary>
        /// Raised by the cancel button with the target "dashboard"; what that target leads to is up
        /// to the host.
        /// </summary>
        public event EventHandler<NavigationEventArgs> NavigationRequested;
        /// <summary>
        /// Raised only after the service reports no errors. It carries a DigitalClientCreate built
        /// from the submitted data and the service result.
        /// </summary>
        public event EventHandler<ClientEventArgs> ClientCreated;

        public CreateClientUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the name and size are set before any
        /// control is added. The null check runs before any control is built, so a missing service
        /// fails construction instead of the first create click.
        /// </summary>
        public CreateClientUserControl(IDigitalClientService digitalClientService) : this()
        {
            _digitalClientService = digitalClientService ?? throw new ArgumentNullException(nameof(digitalClientService));
            
            // PHASE 1: Initialize UI after construction with dependency injection
            InitializeControls();
            // The lists are filled after InitializeControls because the combo boxes must exist
            // first. ResetForm comes last because it selects the default country from the filled
            // list.
            PopulateComboBoxes();
            SetupEventHandlers();
            ResetForm();
        }

        /// <summary>
        /// Required method for Designer support - must not modify
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            
            // Set up basic control properties
            Name = "CreateClientUserControl";
            Size = new System.Drawing.Size(1000, 700);
            
            ResumeLayout(false);
        }

        /// <summary>
        /// Εκκίνηση όλων των controls
        /// </summary>
        private void InitializeControls()
        {
            // Layout is suspended while every section adds its controls. ResumeLayout(false) then
            // resumes without forcing an immediate layout pass.
            SuspendLayout();
            
            CreateHeader();
            CreatePhaseInfo();
            CreateBasicInfoSection();
            CreateAdditionalInfoSection();
            
            ResumeLayout(false);
        }

        /// <summary>
        /// Header με τίτλο και navigation buttons
        /// </summary>
        private void CreateHeader()
        {
            // Title
            _titleLabel = new LabelControl
            {
                Text = "Νέα Εγγραφή Πελάτη",
                Appearance = { Font = new System.Drawing.Font("Segoe UI", 16, System.Drawing.FontStyle.Bold) },
                Location = new System.Drawing.Point(20, 20),
                Size = new System.Drawing.Size(300, 35),
                AutoSizeMode = LabelAutoSizeMode.None
            };

            // Cancel button
            _cancelButton = new SimpleButton
            {
                Text = "Ακύρωση",
                Size = new System.Drawing.Size(100, 32),
                Location = new System.Drawing.Point(760, 22)
            };

            // Create button
            _createButton = new SimpleButton
            {
                Text = "Δημιουργία Εγγραφής",
                Size = new System.Drawing.Size(160, 32),
                Location = new System.Drawing.Point(870, 22)
            };

            // The buttons sit at fixed coordinates directly on this control with the default
            // top-left anchoring, so they do not move when the control is resized.
            Controls.AddRange(new Control[] { _titleLabel, _cancelButton, _createButton });
        }

        /// <summary>
        /// Phase 1 information panel
        /// </summary>
        private void CreatePhaseInfo()
        {
            // At y=70 the panel sits between the header (y 20 to 55) and the basic-information
            // group at y=150.
            _phaseInfoPanel = new PanelControl
            {
                Location = new System.Drawing.Point(20, 70),
                Size = new System.Drawing.Size(960, 60),
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple
            };
            _phaseInfoPanel.Appearance.BackColor = System.Drawing.Color.AliceBlue;

            _phaseInfoLabel = new LabelControl
            {
                Text = "ℹ Phase 1: CreateClient Functionality\r\nΑυτή η φόρμα υλοποιεί τη βασική λειτουργικότητα δημιουργίας πελάτη με επικύρωση δεδομένων.",
                Appearance = { ForeColor = System.Drawing.Color.Blue },
                Location = new System.Drawing.Point(10, 10),
                Size = new System.Drawing.Size(940, 40),
                AutoSizeMode = LabelAutoSizeMode.None
            };

            _phaseInfoPanel.Controls.Add(_phaseInfoLabel);
            Controls.Add(_phaseInfoPanel);
        }

        /// <summary>
        /// Βασικά στοιχεία section
        /// </summary>
        private void CreateBasicInfoSection()
        {
            // The group spans y 150 to 350 of this control. The editors added to it use
            // coordinates relative to the group, not to the control.
            _basicInfoGroup = new GroupControl
            {
                Text = "Βασικά Στοιχεία",
                Location = new System.Drawing.Point(20, 150),
                Size = new System.Drawing.Size(960, 200)
            };

            // Service Type
            var serviceTypeLabel = new LabelControl
            {
                Text = "Τύπος Πελατολογίου",
                Location = new System.Drawing.Point(20, 30),
                Size = new System.Drawing.Size(120, 16)
            };

            _serviceTypeDescription = new LabelControl
            {
                Text = "Επιλέξτε τον τύπο υπηρεσίας που θα παρέχετε",
                Location = new System.Drawing.Point(20, 48),
                Size = new System.Drawing.Size(300, 16),
                Appearance = { ForeColor = System.Drawing.Color.Gray }
            };

            _serviceTypeCombo = new ComboBoxEdit
            {
                Location = new System.Drawing.Point(20, 68),
                Size = new System.Drawing.Size(920, 20)
            };
            // DisableTextEditor lets the user only pick from the list, so SelectedItem is either
            // null or one of the ServiceTypeItem entries.
            _serviceTypeCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

            // Vehicle Registration Number
            var vehicleRegLabel = new LabelControl
            {
                Text = "Αρ. Κυκλ. Οχήματος",
                Location = new System.Drawing.Point(20, 110),
                Size = new System.Drawing.Size(200, 16)
            };

            _vehicleRegNumberEdit = new TextEdit
            {
                Location = new System.Drawing.Point(20, 130),
                Size = new System.Drawing.Size(450, 20)
            };
            // NullValuePrompt only shows hint text while the editor is empty; the hint is not part
            // of Text, so validation still sees an empty field.
            _vehicleRegNumberEdit.Properties.NullValuePrompt = "π.χ. ΑΒΓ-1234";

            // Vehicle Factory
            var vehicleFactoryLabel = new LabelControl
            {
                Text = "Εργοστάσιο Κατασκευής",
                Location = new System.Drawing.Point(490, 110),
                Size = new System.Drawing.Size(150, 16)
            };

            _vehicleFactoryEdit = new TextEdit
            {
                Location = new System.Drawing.Point(490, 130),
                Size = new System.Drawing.Size(450, 20)
            };
            _vehicleFactoryEdit.Properties.NullValuePrompt = "π.χ. Toyota";

            // Branch Number
            var branchLabel = new LabelControl
            {
                Text = "Αριθμός Εγκατάστασης",
                Location = new System.Drawing.Point(20, 160),
                Size = new System.Drawing.Size(150, 16)
            };

            // Validation requires this text to parse as a positive integer, which
            // CreateDigitalClientData then parses again.
            _branchEdit = new TextEdit
            {
                Location = new System.Drawing.Point(20, 180),
                Size = new System.Drawing.Size(450, 20)
            };
            _branchEdit.Properties.NullValuePrompt = "π.χ. 001";

            // Customer Info
            var customerInfoLabel = new LabelControl
            {
                Text = "Στοιχεία Πελάτη",
                Location = new System.Drawing.Point(490, 160),
                Size = new System.Drawing.Size(100, 16)
            };

            _customerInfoEdit = new TextEdit
            {
                Location = new System.Drawing.Point(490, 180),
                Size = new System.Drawing.Size(450, 20)
            };
            _customerInfoEdit.Properties.NullValuePrompt = "π.χ. Γιάννης Παπαδόπουλος";

            // The labels are locals, so after this call only the group holds them.
            _basicInfoGroup.Controls.AddRange(new Control[] {
                serviceTypeLabel, _serviceTypeDescription, _serviceTypeCombo,
                vehicleRegLabel, _vehicleRegNumberEdit,
                vehicleFactoryLabel, _vehicleFactoryEdit,
                branchLabel, _branchEdit,
                customerInfoLabel, _customerInfoEdit
            });

            Controls.Add(_basicInfoGroup);
        }

        /// <summary>
        /// Πρόσθετα στοιχεία section
        /// </summary>
        private void CreateAdditionalInfoSection()
        {
            _additionalInfoGroup = new GroupControl
            {
                Text = "Πρόσθετα Στοιχεία",
                Location = new System.Drawing.Point(20, 370),
                Size = new System.Drawing.Size(960, 140)
            };

            // Customer VAT
            var customerVatLabel = new LabelControl
            {
                Text = "ΑΦΜ Πελάτη",
                Location = new System.Drawing.Point(20, 30),
                Size = new System.Drawing.Size(80, 16)
            };

            // Not checked by ValidateForm; whatever is typed is sent trimmed.
            _customerVatEdit = new TextEdit
            {
                Location = new System.Drawing.Point(20, 50),
                Size = new System.Drawing.Size(450, 20)
            };
            _customerVatEdit.Properties.NullValuePrompt = "π.χ. 123456789";

            // Customer Country
            var customerCountryLabel = new LabelControl
            {
                Text = "Χώρα Πελάτη",
                Location = new System.Drawing.Point(490, 30),
                Size = new System.Drawing.Size(80, 16)
            };

            _customerCountryCombo = new ComboBoxEdit
            {
                Location = new System.Drawing.Point(490, 50),
                Size = new System.Drawing.Size(450, 20)
            };
            // Selection only, like the service type, so SelectedItem is null or a CountryItem.
            _customerCountryCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

            // Comments
            var commentsLabel = new LabelControl
            {
                Text = "Σχόλια",
                Location = new System.Drawing.Point(20, 90),
                Size = new System.Drawing.Size(50, 16)
            };

            // A MemoEdit allows multi-line comments, which are sent trimmed and unvalidated.
            _commentsEdit = new MemoEdit
            {
                Location = new System.Drawing.Point(20, 110),
                Size = new System.Drawing.Size(920, 60)
            };
            _commentsEdit.Properties.NullValuePrompt = "Πρόσθετες πληροφορίες...";

            _additionalInfoGroup.Controls.AddRange(new Control[] {
                customerVatLabel, _customerVatEdit,
                customerCountryLabel, _customerCountryCombo,
                commentsLabel, _commentsEdit
            });

            Controls.Add(_additionalInfoGroup);
        }

        /// <summary>
        /// Populate combo boxes with data
        /// </summary>
        private void PopulateComboBoxes()
        {
            // Service Types
            _serviceTypeCombo.Properties.Items.BeginUpdate();
            // The try/finally makes EndUpdate run even if filling the list throws, so the item
            // collection is not left in update mode.
            try
            {
                // Clearing first means a repeated call does not duplicate the entries.
                _serviceTypeCombo.Properties.Items.Clear();
                // Items are objects rather than strings, so the selection carries the enum value,
                // while ToString supplies the shown text.
                _serviceTypeCombo.Properties.Items.AddRange(new[]
                {
                    new ServiceTypeItem { Value = ClientServiceType.Garage, Display = "Συνεργεία" },
                    new ServiceTypeItem { Value = ClientServiceType.Rental, Display = "Ενοικίαση Οχημάτων" },
                    new ServiceTypeItem { Value = ClientServiceType.ParkingCarWash, Display = "Πάρκινγκ/Πλυντήρια" }
                });
            }
            finally
            {
                _serviceTypeCombo.Properties.Items.EndUpdate();
            }

            // Countries (simplified - using common country types)
            _customerCountryCombo.Properties.Items.BeginUpdate();
            try
            {
                _customerCountryCombo.Properties.Items.Clear();
                var countries = new[]
                {
                    new CountryItem { Value = tornevo.Core.ORM.Model.myDATA.CountryType.GR, Display = "Ελλάδα" },
                    new CountryItem { Value = tornevo.Core.ORM.Model.myDATA.CountryType.CY, Display = "Κύπρος" },
                    new CountryItem { Value = tornevo.Core.ORM.Model.myDATA.CountryType.DE, Display = "Γερμανία" },
                    new CountryItem { Value = tornevo.Core.ORM.Model.myDATA.CountryType.FR, Display = "Γαλλία" },
                    new CountryItem { Value = tornevo.Core.ORM.Model.myDATA.CountryType.IT, Display = "Ιταλία" }
                };
                _customerCountryCombo.Properties.Items.AddRange(countries);
                // First cannot fail here because GR is in the array just built. Greece becomes the
                // initial choice, and ResetForm restores the same choice later.
                _customerCountryCombo.SelectedItem = countries.First(c => c.Value == tornevo.Core.ORM.Model.myDATA.CountryType.GR);
            }
            finally
            {
                _customerCountryCombo.Properties.Items.EndUpdate();
            }
        }

        /// <summary>
        /// Setup event handlers
        /// </summary>
        private void SetupEventHandlers()
        {
            _cancelButton.Click += CancelButton_Click;
            _createButton.Click += CreateButton_Click;
        }

        /// <summary>
        /// Cancel button click - navigate to dashboard
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Nothing is cleared on cancel; the editors keep whatever was typed.
            NavigationRequested?.Invoke(this, new NavigationEventArgs("dashboard"));
        }

        /// <summary>
        /// ✅ Create button click - execute CreateClient logic
        /// </summary>
        private async void CreateButton_Click(object sender, EventArgs e)
        {
            // Validation sits inside the try as well, so the finally block also runs on the early
            // return after a failed validation.
            try
            {
                // ✅ VALIDATION FIRST
                if (!ValidateForm())
                    return;

                // ✅ SHOW LOADING STATE
                _createButton.Enabled = false;
                // The button is disabled before the await, so a second click cannot start another
                // create while the request is pending.
                _createButton.Text = "Δημιουργία...";

                // ✅ PREPARE CREATE DATA
                var createData = CreateDigitalClientData();
                // The service call that follows runs on a thread-pool thread through Task.Run,
                // which keeps the UI responsive. The await resumes on the UI thread, so the
                // message boxes and control changes below need no marshalling.
                var userInfo = GetCurrentUserInfo();

                // ✅ CALL DIGITAL CLIENT SERVICE
                var result = await Task.Run(() => 
                    _digitalClientService.CreateClient(createData, userInfo));

                // ✅ HANDLE RESULT
                if (result.HasErrors)
                {
                    // Each error is turned into text with ToString and placed on its own line; for
                    // example, two errors give two lines under the heading.
                    var errorMessage = string.Join("\r\n", result.Errors.Select(error => error.ToString()));
                    XtraMessageBox.Show(
                        $"Σφάλμα δημιουργίας:\r\n{errorMessage}",
                        "Σφάλμα", 
                        System.Windows.Forms.MessageBoxButtons.OK, 
                        System.Windows.Forms.MessageBoxIcon.Error);
                    // Returning here keeps the entered values so the user can correct them; the
                    // finally block still restores the button.
                    return;
                }

                // ✅ SUCCESS
                XtraMessageBox.Show(
                    "Η εγγραφή δημιουργήθηκε επιτυχώς!",
                    "Επιτυχία", 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Information);

                // ✅ TRIGGER EVENT FOR PARENT MODULE
                var createdClient = new DigitalClientCreate
                {
                    IdDcl = result.Object?.DclId,
                    ClientServiceType = createData.ClientServiceType,
                    Branch = createData.Branch,
                    VehicleRegistrationNumber = createData.VehicleRegistrationNumber,
                    VehicleFactory = createData.VehicleFactory,
                    CustomerVatNumber = createData.CustomerVatNumber,
                    CustomerCountry = createData.CustomerCountry,
                    Comments = createData.Comments,
                    CreationDateTime = result.Object?.CreationDateTime ?? DateTime.Now,
                    CurrentPhase = result.Object?.CurrentPhase ?? WorkflowPhase.Phase1
                };

                // When result.Object is null, IdDcl is null, the creation time is the local
                // DateTime.Now and the phase is Phase1. The event is raised before ResetForm, and
                // since the payload was built from createData, clearing the editors afterwards
                // does not change what handlers receive.
                ClientCreated?.Invoke(this, new ClientEventArgs(createdClient));
                ResetForm();
            }
            catch (Exception ex)
            {
                // Catches anything thrown by validation, by building the data (for example
                // int.Parse) or by the service. Because the handler is async void, nothing would
                // otherwise stop the exception from reaching the UI thread unhandled.
                XtraMessageBox.Show(
                    $"Σφάλμα: {ex.Message}",
                    "Σφάλμα", 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path, including a failed validation and a service error, and
                // restores both the enabled state and the original caption.
                _createButton.Enabled = true;
                _createButton.Text = "Δημιουργία Εγγραφής";
            }
        }

        /// <summary>
        /// Validate form data
        /// </summary>
        private bool ValidateForm()
        {
            // All problems are collected before any message is shown, so the user sees every issue
            // in one box instead of one at a time.
            var errors = new System.Collections.Generic.List<string>();

            // Null when nothing has been chosen, which is the state ResetForm leaves.
            if (_serviceTypeCombo.SelectedItem == null)
                errors.Add("Επιλέξτε τύπο υπηρεσίας");

            if (string.IsNullOrWhiteSpace(_vehicleRegNumberEdit.Text))
                errors.Add("Εισάγετε αριθμό κυκλοφορίας");

            // TryParse with the default style accepts surrounding spaces and leading zeros, so "
            // 12 " and "001" pass and later parse to 12 and 1. "0", "-5", "1.5", "abc" and an
            // out-of-range value such as "99999999999" are rejected.
            if (string.IsNullOrWhiteSpace(_branchEdit.Text) || !int.TryParse(_branchEdit.Text, out var branch) || branch <= 0)
                errors.Add("Εισάγετε έγκυρο αριθμό εγκατάστασης");

            // The vehicle factory, VAT number, country and comments are not checked here.
            if (string.IsNullOrWhiteSpace(_customerInfoEdit.Text))
                errors.Add("Εισάγετε στοιχεία πελάτη");

            if (!errors.Any())
                return true;

            // Every error is prefixed with a bullet on its own line; for example, two errors give
            // "• A\r\n• B" under the heading.
            XtraMessageBox.Show(
                $"Παρακαλώ διορθώστε τα ακόλουθα σφάλματα:\r\n• {string.Join("\r\n• ", errors)}",
                "Σφάλματα Επικύρωσης", 
                System.Windows.Forms.MessageBoxButtons.OK, 
                System.Windows.Forms.MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>
        /// Create DigitalClient data from UI
        /// </summary>
        private DigitalClientCreateData CreateDigitalClientData()
        {
            // The as-casts yield null when nothing is selected. The Garage fallback below is
            // therefore reached only if this runs without a prior validation. int.Parse relies on
            // ValidateForm having accepted the branch text, and otherwise throws into the click
            // handler's catch.
            var serviceType = _serviceTypeCombo.SelectedItem as ServiceTypeItem;
            var country = _customerCountryCombo.SelectedItem as CountryItem;

            // Text fields are trimmed of surrounding spaces; empty optional editors are passed
            // through as empty values, not rejected.
            return new DigitalClientCreateData
            {
                ClientServiceType = serviceType?.Value ?? ClientServiceType.Garage,
                VehicleRegistrationNumber = _vehicleRegNumberEdit.Text?.Trim(),
                Branch = int.Parse(_branchEdit.Text.Trim()),
                CustomerInfo = _customerInfoEdit.Text?.Trim(),
                VehicleFactory = _vehicleFactoryEdit.Text?.Trim(),
                CustomerVatNumber = _customerVatEdit.Text?.Trim(),
                CustomerCountry = country?.Value,
                Comments = _commentsEdit.Text?.Trim()
            };
        }

        /// <summary>
        /// Get current user info
        /// </summary>
        private UserInfo GetCurrentUserInfo()
        {
            // Every call returns a new UserInfo with the same user id and role and no entity VAT
            // number; the service receives it alongside the create data.
            return new UserInfo
            {
                EntityVatNumber = null,
                UserId = "user001",     // Phase 1 test value
                Role = "ServiceManager"
            };
        }

        /// <summary>
        /// Reset form to initial state
        /// </summary>
        public void ResetForm()
        {
            // Public, so the host can clear the form as well. It also runs at construction and
            // after each successful create.
            _serviceTypeCombo.SelectedItem = null;
            _vehicleRegNumberEdit.Text = "";
            _vehicleFactoryEdit.Text = "";
            _branchEdit.Text = "";
            _customerInfoEdit.Text = "";
            _customerVatEdit.Text = "";
            _commentsEdit.Text = "";

            // The Cast assumes every item is a CountryItem, as PopulateComboBoxes adds only those.
            // FirstOrDefault leaves the current selection unchanged if Greece is not in the list.
            var defaultCountry = _customerCountryCombo.Properties.Items.Cast<CountryItem>()
                .FirstOrDefault(c => c.Value == tornevo.Core.ORM.Model.myDATA.CountryType.GR);
            if (defaultCountry != null)
                _customerCountryCombo.SelectedItem = defaultCountry;
        }

        // Helper classes for dropdown items
        private class ServiceTypeItem
        {
            public ClientServiceType Value { get; set; }
            public string Display { get; set; }
            /// <summary>
            /// The combo box shows items through ToString. A null Display falls back to the enum
            /// name; for example, Rental with no Display shows "Rental".
            /// </summary>
            public override string ToString() => Display ?? Value.ToString();
        }

        private class CountryItem
        {
            public tornevo.Core.ORM.Model.myDATA.CountryType Value { get; set; }
            public string Display { get; set; }
            /// <summary>
            /// Same display rule as ServiceTypeItem: Display text first, otherwise the CountryType
            /// name.
            /// </summary>
            public override string ToString() => Display ?? Value.ToString();
        }
    }

    // Navigation and Event Args
    public class NavigationEventArgs : EventArgs
    {
        /// <summary>
        /// The only target sent from this form is "dashboard".
        /// </summary>
        public string Target { get; }
        public NavigationEventArgs(string target) => Target = target;
    }

    public class ClientEventArgs : EventArgs
    {
        /// <summary>
        /// Built from the submitted data plus the id, time and phase returned by the service.
        /// </summary>
        public DigitalClientCreate Client { get; }
        public ClientEventArgs(DigitalClientCreate client) => Client = client;
    }
}
