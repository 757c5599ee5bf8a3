/*
 * Shows a dashboard of up to 100 digital client records, fetched from IDigitalClientService, in a
 * read-only multi-select grid with per-service-type counts above it. The service constructor
 * builds everything in a fixed order: create controls, place them in the layout, add grid columns,
 * wire handlers, then load data, because each step uses fields set by the one before. LoadData
 * refills the BindingList bound to the grid and then recounts the statistics labels from those
 * same rows, and RefreshData repeats this on demand. The control never navigates itself: the
 * new-record button and row double-clicks raise NavigationRequested with a "create" or "edit"
 * action for the host to act on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient;
using tornevo.Core.Services.AADE.DigitalClient.Validation;


namespace DaltaVio.Mod.DigitalClients
{
    #region Dashboard UserControl
    public class DashboardUserControl : XtraUserControl
    {
        /// <summary>
        /// Set only by the service constructor; every LoadData call searches through it.
        /// </summary>
        private readonly IDigitalClientService _digitalClientService;
        /// <summary>
        /// Mirror of the grid's current selection, rebuilt from scratch on each SelectionChanged;
        /// it holds the row objects themselves, not row handles, so entries stay tied to records
        /// even if the grid is re-sorted.
        /// </summary>
        private readonly List<DigitalClientCreate> _selectedClients = new();

        // UI Controls
        private LayoutControl _mainLayout;
        private GridControl _clientsGrid;
        /// <summary>
        /// The view owns the columns, selection state and custom cell drawing; it becomes the
        /// grid's MainView below.
        /// </summary>
        private GridView _clientsGridView;
        private LabelControl _titleLabel;
        private SimpleButton _newClientButton;
        private GroupControl _statisticsGroup;
        private LabelControl _garageStatsLabel;
        private LabelControl _rentalStatsLabel;
        private LabelControl _parkingStatsLabel;

        // Data
        private BindingList<DigitalClientCreate> _clientsDataSource;

        // Events
        public event EventHandler<NavigationEventArgs> NavigationRequested;

        /// <summary>
        /// Builds no controls and loads nothing; the service overload chains here before doing all
        /// of the setup.
        /// </summary>
        public DashboardUserControl()
        {
        }

        /// <summary>
        /// Order matters: SetupLayout places controls that InitializeControls creates, SetupGrid
        /// and SetupEventHandlers need the view, and LoadData needs the bound data source and the
        /// statistics labels.
        /// </summary>
        public DashboardUserControl(IDigitalClientService digitalClientService) : this()
        {
            _digitalClientService = digitalClientService;
            InitializeControls();
            SetupLayout();
            SetupGrid();
            SetupEventHandlers();
            LoadData();
        }

        /// <summary>
        /// Creates and configures controls but places none of them; SetupLayout adds them to the
        /// layout, which is what puts them on screen.
        /// </summary>
        private void InitializeControls()
        {
            // Main layout
            _mainLayout = new LayoutControl
            {
                Dock = DockStyle.Fill,
                Name = "mainLayout"
            };

            // Title
            _titleLabel = new LabelControl
            {
                Text = "Ψηφιακό Πελατολόγιο Οχημάτων",
                Name = "titleLabel"
            };
            _titleLabel.Appearance.Font = new Font("Segoe UI", 18, FontStyle.Bold);

            // New Client Button
            _newClientButton = new SimpleButton
            {
                Text = "Νέα Εγγραφή",
                Name = "newClientButton",
                ImageOptions = { SvgImage = CreateAddIcon() },
                Size = new Size(120, 32)
            };

            // Statistics Group
            _statisticsGroup = new GroupControl
            {
                Text = "Στατιστικά Υπηρεσιών",
                Name = "statisticsGroup"
            };

            // The statistics labels must exist before SetupLayout puts them into the table
            // columns.
            CreateStatisticsLabels();

            // Clients Grid
            _clientsGrid = new GridControl
            {
                Name = "clientsGrid"
            };

            // Passing the grid ties the view to it; assigning MainView below is what makes it the
            // view the grid shows.
            _clientsGridView = new GridView(_clientsGrid)
            {
                Name = "clientsGridView",
                OptionsView = { ShowGroupPanel = false }
            };

            // Multi-select lets several rows be highlighted at once, which is what fills
            // _selectedClients; Editable false keeps every cell read-only regardless of per-column
            // settings.
            _clientsGridView.OptionsSelection.MultiSelect = true;
            _clientsGridView.OptionsBehavior.Editable = false;

            _clientsGrid.MainView = _clientsGridView;

            // Data source
            _clientsDataSource = new BindingList<DigitalClientCreate>();
            // Binding a BindingList means the Clear and Add calls in LoadData update the visible
            // rows without rebinding the grid.
            _clientsGrid.DataSource = _clientsDataSource;
        }

        private void CreateStatisticsLabels()
        {
            _garageStatsLabel = new LabelControl
            {
                Text = "Συνεργεία: 0",
                Name = "garageStatsLabel"
            };
            _garageStatsLabel.Appearance.Font = new Font("Segoe UI", 10, FontStyle.Bold);

            _rentalStatsLabel = new LabelControl
            {
                Text = "Ενοικιάσεις: 0",
                Name = "rentalStatsLabel"
            };
            _rentalStatsLabel.Appearance.Font = new Font("Segoe UI", 10, FontStyle.Bold);

            _parkingStatsLabel = new LabelControl
            {
                Text = "Πάρκινγκ/Πλυντήρια: 0",
                Name = "parkingStatsLabel"
            };
            _parkingStatsLabel.Appearance.Font = new Font("Segoe UI", 10, FontStyle.Bold);
        }

        /// <summary>
        /// Stacks three sections top to bottom in a borderless root group padded 16 pixels: a
        /// header table, a statistics table and the grid.
        /// </summary>
        private void SetupLayout()
        {
            // Main layout configuration
            var mainGroup = new LayoutControlGroup
            {
                EnableIndentsWithoutBorders = DefaultBoolean.False,
                GroupBordersVisible = false,
                Name = "rootGroup",
                TextVisible = false,
                Padding = new DevExpress.XtraLayout.Utils.Padding(16)
            };

            // Header section
            var headerGroup = new LayoutControlGroup
            {
                Name = "headerGroup",
                TextVisible = false,
                GroupBordersVisible = false,
                LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table
            };
            // The header splits its width 70/30 by percent: the title goes in column 0 and the
            // new-record button in column 1.
            headerGroup.OptionsTableLayoutGroup.ColumnDefinitions.Add(new ColumnDefinition { SizeType = System.Windows.Forms.SizeType.Percent, Width = 70 });
            headerGroup.OptionsTableLayoutGroup.ColumnDefinitions.Add(new ColumnDefinition { SizeType = System.Windows.Forms.SizeType.Percent, Width = 30 });

            // A zero TextSize with TextVisible false hides the layout caption, so only the control
            // itself takes up the cell.
            var titleItem = new LayoutControlItem { Control = _titleLabel, Name = "titleItem", TextSize = new Size(0, 0), TextVisible = false, OptionsTableLayoutItem = { ColumnIndex = 0 } };
            var buttonItem = new LayoutControlItem { Control = _newClientButton, Name = "buttonItem", TextSize = new Size(0, 0), TextVisible = false, OptionsTableLayoutItem = { ColumnIndex = 1 } };

            headerGroup.Items.AddRange(new BaseLayoutItem[] { titleItem, buttonItem });

            // Statistics section
            var statsGroup = new LayoutControlGroup
            {
                Name = "statsGroup",
                TextVisible = false,
                GroupBordersVisible = false,
                LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table
            };
            // Three equal percentage columns, one per count label, matched by ColumnIndex 0, 1 and
            // 2 below.
            statsGroup.OptionsTableLayoutGroup.ColumnDefinitions.Add(new ColumnDefinition { SizeType = System.Windows.Forms.SizeType.Percent, Width = 33.33 });
            statsGroup.OptionsTableLayoutGroup.ColumnDefinitions.Add(new ColumnDefinition { SizeType = System.Windows.Forms.SizeType.Percent, Width = 33.33 });
            statsGroup.OptionsTableLayoutGroup.ColumnDefinitions.Add(new ColumnDefinition { SizeType = System.Windows.Forms.SizeType.Percent, Width = 33.33 });

            var garageStatsItem = new LayoutControlItem { Control = _garageStatsLabel, Name = "garageStatsItem", TextSize = new Size(0, 0), TextVisible = false, OptionsTableLayoutItem = { ColumnIndex = 0 } };
            var rentalStatsItem = new LayoutControlItem { Control = _rentalStatsLabel, Name = "rentalStatsItem", TextSize = new Size(0, 0), TextVisible = false, OptionsTableLayoutItem = { ColumnIndex = 1 } };
            var parkingStatsItem = new LayoutControlItem { Control = _parkingStatsLabel, Name = "parkingStatsItem", TextSize = new Size(0, 0), TextVisible = false, OptionsTableLayoutItem = { ColumnIndex = 2 } };

            statsGroup.Items.AddRange(new BaseLayoutItem[] { garageStatsItem, rentalStatsItem, parkingStatsItem });

            // Grid section
            var gridItem = new LayoutControlItem
            {
                Control = _clientsGrid,
                Name = "gridItem",
                Text = "Πρόσφατες Εγγραφές",
                TextSize = new Size(120, 16),
                SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Default,
                MinSize = new Size(600, 300)
            };

            // Add all items to main group
            mainGroup.Items.AddRange(new BaseLayoutItem[] { headerGroup, statsGroup, gridItem });

            // Setting Root replaces the layout's default group with the tree built here; only then
            // is the layout added to fill this control.
            _mainLayout.Root = mainGroup;
            Controls.Add(_mainLayout);
        }

        /// <summary>
        /// FieldName strings must match property names of DigitalClientCreate for a column to show
        /// data; every column is also marked non-editable.
        /// </summary>
        private void SetupGrid()
        {
            // Vehicle Registration Number
            var colVehicleRegNumber = new GridColumn
            {
                FieldName = "VehicleRegistrationNumber",
                Caption = "Αριθμός Κυκλοφορίας",
                Name = "colVehicleRegNumber",
                Visible = true,
                Width = 150,
                OptionsColumn = { AllowEdit = false }
            };

            // Service Type
            var colServiceType = new GridColumn
            {
                FieldName = "ClientServiceType",
                Caption = "Τύπος Υπηρεσίας",
                Name = "colServiceType",
                Visible = true,
                Width = 180,
                OptionsColumn = { AllowEdit = false }
            };

            // Customer Info
            var colCustomerInfo = new GridColumn
            {
                FieldName = "CustomerInfo",
                Caption = "Στοιχεία Πελάτη",
                Name = "colCustomerInfo",
                Visible = true,
                Width = 200,
                OptionsColumn = { AllowEdit = false }
            };

            // Workflow State
            var colWorkflowState = new GridColumn
            {
                FieldName = "CurrentPhase",
                Caption = "Κατάσταση",
                Name = "colWorkflowState",
                Visible = true,
                Width = 120,
                OptionsColumn = { AllowEdit = false }
            };

            // Phase
            var colPhase = new GridColumn
            {
                FieldName = "CurrentPhase",
                Caption = "Φάση",
                Name = "colPhase",
                Visible = true,
                Width = 80,
                OptionsColumn = { AllowEdit = false }
            };

            // Creation Date
            var colCreationDate = new GridColumn
            {
                FieldName = "CreationDateTime",
                Caption = "Ημερομηνία Δημιουργίας",
                Name = "colCreationDate",
                Visible = true,
                Width = 150,
                OptionsColumn = { AllowEdit = false },
                DisplayFormat = { FormatType = DevExpress.Utils.FormatType.DateTime, FormatString = "dd/MM/yyyy HH:mm" }
            };

            // Both the state and the phase columns bind CurrentPhase, so
            // ClientsGridView_CustomDrawCell gives them the same text and color.
            _clientsGridView.Columns.AddRange(new GridColumn[]
            {
            colVehicleRegNumber, colServiceType, colCustomerInfo, colWorkflowState,
            colPhase, colCreationDate
            });

            // Runs before LoadData, so the grid has no rows yet and widths are fitted to captions,
            // which can override the Width values set above.
            _clientsGridView.BestFitColumns();
        }

        private void SetupEventHandlers()
        {
            _newClientButton.Click += NewClientButton_Click;
            _clientsGridView.SelectionChanged += ClientsGridView_SelectionChanged;
            _clientsGridView.DoubleClick += ClientsGridView_DoubleClick;
            // CustomDrawCell is what turns the raw enum values into the translated texts and
            // colored cells.
            _clientsGridView.CustomDrawCell += ClientsGridView_CustomDrawCell;
        }

        private void NewClientButton_Click(object sender, EventArgs e)
        {
            // The "create" action carries no record; what opens is left to whoever handles
            // NavigationRequested.
            NavigationRequested?.Invoke(this, new NavigationEventArgs("create", null));
        }

        private void ClientsGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // The event's details are ignored because the whole selection is re-read each time.
            UpdateSelectedClients();
        }

        private void ClientsGridView_DoubleClick(object sender, EventArgs e)
        {
            // Uses the focused row rather than the selection, so with several rows selected the
            // edit target is the one focused last; a double-click that leaves no
            // DigitalClientCreate focused raises nothing.
            if (_clientsGridView.GetFocusedRow() is DigitalClientCreate selectedClient)
            {
                NavigationRequested?.Invoke(this, new NavigationEventArgs("edit", selectedClient));
            }
        }

        private void ClientsGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Only service type and phase cells are restyled; all other cells draw with the
            // defaults.
            if (e.Column.FieldName == "ClientServiceType")
            {
                // The pattern match skips restyling when the value is not a ClientServiceType,
                // leaving that cell as drawn by default.
                if (e.CellValue is ClientServiceType serviceType)
                {
                    var displayText = GetServiceTypeDisplayText(serviceType);
                    var color = GetServiceTypeColor(serviceType);

                    e.Appearance.BackColor = color;
                    e.Appearance.ForeColor = Color.White;
                    e.DisplayText = displayText;
                }
            }
            else if (e.Column.FieldName == "CurrentPhase")
            {
                // Handles both CurrentPhase columns; for example a Finished value shows the
                // completed text in white on green, and a value outside the four listed phases
                // shows the unknown text on gray.
                var phase = (WorkflowPhase)e.CellValue;
                var displayText = GetPhaseDisplayText(phase);
                var color = GetPhaseColor(phase);

                e.Appearance.BackColor = color;
                e.Appearance.ForeColor = Color.White;
                e.DisplayText = displayText;
            }
        }

        // Public method to refresh data
        public void RefreshData()
        {
            // Reloads synchronously on the calling thread; since it changes bound controls it has
            // to run on the UI thread.
            LoadData();
        }

        /// <summary>
        /// Searches with a 100-record cap, replaces the grid rows, then recounts; errors, whether
        /// returned by the service or thrown, end in a message box and never propagate to the
        /// caller.
        /// </summary>
        private void LoadData()
        {
            try
            {
                var userInfo = new UserInfo();
                // Only MaxRecords is set, so no other filter is applied here; the grid can never
                // show more than 100 rows.
                var searchCriteria = new DigitalClientSearchCriteria { MaxRecords = 100 };

                var result = _digitalClientService.SearchClients<DigitalClientCreate>(searchCriteria);

                // Returning here skips Clear, so the previous rows and statistics stay on screen
                // after a failed search.
                if (result.HasErrors)
                {
                    XtraMessageBox.Show($"Σφάλμα φόρτωσης δεδομένων: {result.Errors.ToText()}",
                                        "Σφάλμα", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Update data source
                _clientsDataSource.Clear();
                // A null result leaves the list empty after Clear, and the statistics then all
                // read 0.
                if (result.Object != null)
                {
                    foreach (var client in result.Object)
                    {
                        _clientsDataSource.Add(client);
                    }
                }

                // Update statistics
                UpdateStatistics();
            }
            catch (Exception ex)
            {
                // Any exception from the search or the grid update is reported by message only;
                // rows already added before the throw remain.
                XtraMessageBox.Show($"Σφάλμα: {ex.Message}",
                                    "Σφάλμα", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Counts only the rows now loaded, at most 100, not server totals; for example 3 garage
        /// rows, 1 rental row and no parking rows give the labels 3, 1 and 0, and records of any
        /// other type appear in no label.
        /// </summary>
        private void UpdateStatistics()
        {
            var records = _clientsDataSource.ToList();
            var garageCount = records.Count(c => c.ClientServiceType == ClientServiceType.Garage);
            var rentalCount = records.Count(c => c.ClientServiceType == ClientServiceType.Rental);
            var parkingCount = records.Count(c => c.ClientServiceType == ClientServiceType.ParkingCarWash);

            _garageStatsLabel.Text = $"Συνεργεία: {garageCount}";
            _rentalStatsLabel.Text = $"Ενοικιάσεις: {rentalCount}";
            _parkingStatsLabel.Text = $"Πάρκινγκ/Πλυντήρια: {parkingCount}";
        }
        /// <summary>
        /// Rebuilds the list in selection order, skipping any handle whose row is not a
        /// DigitalClientCreate.
        /// </summary>
        private void UpdateSelectedClients()
        {
            _selectedClients.Clear();
            for (int i = 0; i < _clientsGridView.SelectedRowsCount; i++)
            {
                var rowHandle = _clientsGridView.GetSelectedRows()[i];
                if (_clientsGridView.GetRow(rowHandle) is DigitalClientCreate client)
                {
                    _selectedClients.Add(client);
                }
            }
        }

        public void ShowSearchDialog()
        {
        }

        #region Helper Methods

        /// <summary>
        /// Any value outside the three known types falls through to the unknown text.
        /// </summary>
        private string GetServiceTypeDisplayText(ClientServiceType serviceType)
        {
            return serviceType switch
            {
                ClientServiceType.Garage => "Συνεργεία",
                ClientServiceType.Rental => "Ενοικίαση Οχημάτων",
                ClientServiceType.ParkingCarWash => "Πάρκινγκ/Πλυντήρια",
                _ => "Άγνωστο"
            };
        }

        /// <summary>
        /// The cell text is drawn in white over these colors, and unknown types get gray.
        /// </summary>
        private Color GetServiceTypeColor(ClientServiceType serviceType)
        {
            return serviceType switch
            {
                ClientServiceType.Garage => Color.Orange,
                ClientServiceType.Rental => Color.Blue,
                ClientServiceType.ParkingCarWash => Color.Green,
                _ => Color.Gray
            };
        }

        /// <summary>
        /// Any phase outside the four listed ones gets the unknown text.
        /// </summary>
        private string GetPhaseDisplayText(WorkflowPhase phase)
        {
            return phase switch
            {
                WorkflowPhase.Created => "Δημιουργήθηκε",
                WorkflowPhase.InProgress => "Σε Εξέλιξη",
                WorkflowPhase.Finished => "Ολοκληρώθηκε",
                WorkflowPhase.Associated => "Συσχετίστηκε",
                _ => "Άγνωστη"
            };
        }

        /// <summary>
        /// Colors are paired with GetPhaseDisplayText and drawn under white text; unknown phases
        /// get gray.
        /// </summary>
        private Color GetPhaseColor(WorkflowPhase phase)
        {
            return phase switch
            {
                WorkflowPhase.Created => Color.Blue,
                WorkflowPhase.InProgress => Color.Orange,
                WorkflowPhase.Finished => Color.Green,
                WorkflowPhase.Associated => Color.Purple,
                _ => Color.Gray
            };
        }

        /// <summary>
        /// Builds the plus-sign icon for the new-record button from inline SVG, leaving the parsing
        /// to MainRibbonForm.CreateSvgFromString.
        /// </summary>
        private SvgImage CreateAddIcon()
        {
            var svgString = @"<svg viewBox='0 0 24 24' fill='currentColor'>
                <path d='M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z'/>
            </svg>";
            return MainRibbonForm.CreateSvgFromString(svgString);
        }

        #endregion
    }
    #endregion
}
