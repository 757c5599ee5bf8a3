/*
 * Collects the parameters for a B2G buyer reference (BT-10), turns them into an
 * InvoiceReferenceData object, validates it and publishes the resulting string. The constructor
 * builds the DevExpress layout, wires the editor events and fills the combos, in that order. After
 * that, every editor change goes through OnFieldChanged and UpdateReferenceData.
 * CreateReferenceDataFromForm reads the selected type and its editors, and ValidateAndUpdateResult
 * then sets ValidationResult and BT10ReferenceString, marks errors, syncs the result editor and
 * raises BT10Generated and ValidationChanged. The type combo shows one parameter group per type.
 * The host pushes data in through SetInvoiceReferenceData or SetB2G_BuyerReference and asks for a
 * check through ValidateForm or ValidateControls. Shared state is currentReferenceData,
 * BT10ReferenceString, ValidationResult and the lazily cached allControls list.
 */
using DaltaVio.DX.Controls.DXLayout;
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.AADE.B2G;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DaltaVio.Mod.Invoices
{
    /// <summary>
    /// Control για την εισαγωγή στοιχείων αναφοράς B2G (H Αναφορά ΒΤ-10) και ΕΟΠΥΥ
    /// </summary>
    public class B2GInvoiceReferenceControl : MyUserControl
    {
        #region Controls
        
        /// <summary>
        /// Docked to fill the user control and added as its only child, so every editor below
        /// appears only through an item of this layout.
        /// </summary>
        private LayoutControl layoutControl;
        private LayoutControlGroup rootGroup;
        private LayoutControlGroup formGroup;
        private LayoutControlGroup resultGroup;
        private LayoutControlGroup infoGroup;
        private LayoutControlGroup examplesGroup;
        
        // Invoice Type Selection
        private ComboBoxEdit cmbInvoiceType;
        private LayoutControlItem layoutInvoiceType;
        
        // Invoice Type Groups (Visible/Hidden based on selection)
        private LayoutControlGroup groupPHARM;
        private LayoutControlGroup groupEDAPY;
        private LayoutControlGroup groupTEESMonthly;
        private LayoutControlGroup groupTEESOther;
        private LayoutControlGroup groupClawback;
        private LayoutControlGroup groupOtherExp;
        
        // B.1 Pharmacy controls
        private TextEdit txtPharmacyCode;
        private TextEdit txtOrderNumber;
        private LayoutControlItem layoutPharmacyCode;
        private LayoutControlItem layoutOrderNumber;
        
        // B.2 EDAPy controls
        private TextEdit txtSubmissionNumber;
        private TextEdit txtContractNumber;
        private LayoutControlItem layoutSubmissionNumber;
        private LayoutControlItem layoutContractNumber;
        
        // B.3 TEES Monthly controls
        private TextEdit txtPharmacyContractNumber;
        private DateEdit dateReferenceMonth;
        private DateEdit dateSubmissionMonth;
        private ComboBoxEdit cmbSubmissionType;
        private LayoutControlItem layoutPharmacyContractNumber;
        private LayoutControlItem layoutReferenceMonth;
        private LayoutControlItem layoutSubmissionMonth;
        private LayoutControlItem layoutSubmissionType;
        
        // B.4 TEES Other controls
        private ComboBoxEdit cmbTEESOtherType;
        private TextEdit txtTEESOtherContract;
        private SpinEdit spnYear;
        private LayoutControlItem layoutTEESOtherType;
        private LayoutControlItem layoutTEESOtherContract;
        private LayoutControlItem layoutYear;
        
        // B.5 Clawback controls
        private TextEdit txtProtocolNumber;
        private DateEdit dateNotification;
        private LayoutControlItem layoutProtocolNumber;
        private LayoutControlItem layoutNotificationDate;
        
        // B.6 Other Expenses controls
        private TextEdit txtPEDICode;
        private LayoutControlItem layoutPEDICode;
        
        // BT-10 Result
        private TextEdit memoBuyerRef;
        private SimpleButton btnCopy;
        private LayoutControlItem layoutResult;
        private LayoutControlItem layoutCopyBtn;
        
        // Info & Examples
        private MemoEdit memoBT44Info;
        private MemoEdit memoExamples;
        private LayoutControlItem layoutBT44Info;
        private LayoutControlItem layoutExamplesInfo;
        
        // Validation
        private DXErrorProvider errorProvider;
        
        #endregion
        
        #region Properties
        
        /// <summary>
        /// Ο τρέχων Invoice transction
        /// </summary>
        public Invoice CurrentInvoice { get; }
        
        /// <summary>
        /// Έγκυρη ΕΟΠΥΥ, στην περίπτωση αυτή εμποδίζεται η δημιουργία διαφορετικών BT10
        /// </summary>
        public bool IsValidEOPYY { get; }

        /// <summary>
        /// H Αναφορά ΒΤ-10 (BT10) που παράγεται από το control
        /// </summary>
        public string BT10ReferenceString { get; private set; }
        
        /// <summary>
        /// Αναφορά ΒΤ-10 (BT10)
        /// </summary>
        private InvoiceReferenceData currentReferenceData;
        /// <summary>
        /// Returns the object built by the last UpdateReferenceData. It is null until the first
        /// rebuild and is replaced, not mutated, on every later one.
        /// </summary>
        public InvoiceReferenceData InvoiceReferenceData
        {
            get => currentReferenceData;
        }
        /// <summary>
        /// Ενημέρωση σχετικά με την κατάσταση της validation
        /// </summary>
        /// <returns></returns>
        internal bool ValidateControls()
        {
            // Final validation, mandatory fields are checked too
            ValidateAndUpdateResult(true);

            // όταν υπάρχει validation error ενημερώνεται ο integrator
            if (ValidationResult.HasErrors)
                return false;

            return true;
        }
        /// <summary>
        /// Αποτέλεσμα επικύρωσης
        /// </summary>
        public Result ValidationResult {get; private set; } = new Result();

        /// <summary>
        /// Εάν το control είναι έγκυρο με τα δεδομένα που περιέχει
        /// </summary>
        public bool IsValid {
            // Success means that ValidationResult is Finished. ValidateAndUpdateResult reads this
            // same getter to choose between building the string and marking errors.
            get => ValidationResult.Finished;
        }

        #endregion
        
        #region Events

        /// <summary>
        /// Συμβάν αλλαγής του ΒΤ10
        /// </summary>
        public event EventHandler<BT10GeneratedEventArgs> BT10Generated;

        /// <summary>
        /// Είσοδος στο control για την δημιουργία αντικειμένου
        /// </summary>
        /// <param name="currentInvoice"></param>
        public B2GInvoiceReferenceControl( Invoice currentInvoice , DXErrorProvider dxErrorProvider)
        {
            // The error provider may be shared with the host. That is why ClearValidationErrors
            // only removes errors from this control's own editors.
            CurrentInvoice = currentInvoice;
            errorProvider = dxErrorProvider;
            // Computed once per instance. It drives the registration-name prefill in
            // LoadInitialData and the hiding in SetReadonlyStyles; later changes to the invoice do
            // not update it.
            IsValidEOPYY = currentInvoice.IsValidForEOPYYSettings(null).Finished; // the provider is not checked here
            // Order matters here. The handlers can only attach to editors that InitializeControls
            // created, and LoadInitialData runs after the wiring, so the values it sets go through
            // the same rebuild path as user edits.
            InitializeControls();
            SetupEventHandlers();
            LoadInitialData();
        }
        

        /// <summary>
        /// Έγκυρο 
        /// </summary>
        public event EventHandler<ValidationChangedEventArgs> ValidationChanged;

        #endregion
        
        #region Initialization
        
        /// <summary>
        /// Builds every editor and layout item, and then assembles them. The helper calls must stay
        /// before SetupLayoutHierarchy, which adds the groups and items they fill.
        /// </summary>
        private void InitializeControls()
        {
            // Create main layout control
            layoutControl = new LayoutControl
            {
                Dock = DockStyle.Fill
            };
            
            // Create root group
            rootGroup = new LayoutControlGroup
            {
                EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False,
                GroupBordersVisible = true,
                ExpandButtonVisible = true
            };
            
            // Initialize groups
            formGroup = new LayoutControlGroup { Text = "Παράμετροι Τιμολογίου", GroupBordersVisible = false, ExpandButtonVisible = false,  EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False };
            resultGroup = new LayoutControlGroup { Text = "Αποτέλεσμα BT-10", GroupBordersVisible = true, ExpandButtonVisible = false };
            infoGroup = new LayoutControlGroup { Text = "Πληροφορίες BT-44", GroupBordersVisible = true, ExpandButtonVisible = false };
            // Because its Visibility is Never, the examples memo stays hidden even though
            // SetupLayoutHierarchy adds this group to the root.
            examplesGroup = new LayoutControlGroup { Text = "Παραδείγματα", GroupBordersVisible = true, ExpandButtonVisible = false, Visibility = LayoutVisibility.Never };
            
            
            // Invoice type
            cmbInvoiceType = new ComboBoxEdit() { Properties = { AllowMouseWheel = false, TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor } };
            layoutInvoiceType = new LayoutControlItem
            {
                Control = cmbInvoiceType,
                Text = "Τύπος Τιμολογίου (μόνο για ΕΟΠΥΥ)",
                TextLocation = DevExpress.Utils.Locations.Left
            };

            // Create invoice type specific groups
            CreateInvoiceTypeGroups();
           
             
            
            // Create result and info controls
            CreateResultControls();
            CreateInfoControls();
            
            // Setup layout hierarchy
            SetupLayoutHierarchy();
            
            // Initialize error provider
            errorProvider ??= new DXErrorProvider();
            
            // Add to control
            this.Controls.Add(layoutControl);
        }

        /// B.1 PHARM controls
        /// Pharmacy controls
        /// B.2 EDAPy controls
        /// B.3 TEES Monthly controls
        /// B.4 TEES Other controls
        /// B.5 Clawback controls
        /// B.6 Other Expenses controls    

        private void CreateInvoiceTypeGroups()
        {
            // A.1 Simple Invoice - (no additional controls needed)
            
            // B.1 Pharmacy
            groupPHARM = new LayoutControlGroup() { Text = "Παράμετροι για Φαρμακεία ΕΟΠΥΥ", Visibility = LayoutVisibility.Never };
            txtPharmacyCode = new TextEdit();
            txtOrderNumber = new TextEdit();
            // The mandatory mark set right after this item is applied to the layout item. The
            // errors the user sees come from InvoiceReferenceData.Validate, by way of
            // ValidateAndUpdateResult.
            layoutPharmacyCode = new LayoutControlItem
            {
                Control = txtPharmacyCode,
                Text = "Κωδικός Φαρμακείου ΕΟΠΥΥ",
                TextLocation = DevExpress.Utils.Locations.Left
            }; MetaData.ApplyMandatoryStateOnly(layoutPharmacyCode, true);
           
            // This is the only item in this group that gets no mandatory mark.
            layoutOrderNumber = new LayoutControlItem
            {
                Control = txtOrderNumber,
                Text = "Αριθμός Παραγγελίας (προαιρετικό)",
                TextLocation = DevExpress.Utils.Locations.Left
            };
            
            groupPHARM.AddItem(layoutPharmacyCode);
            groupPHARM.AddItem(layoutOrderNumber);
            
            // B.2 EDAPy
            groupEDAPY = new LayoutControlGroup() { Text = "Παράμετροι για e-ΔΑΠΥ", Visibility = LayoutVisibility.Never };
            txtSubmissionNumber = new TextEdit();
            txtContractNumber = new TextEdit();
            layoutSubmissionNumber = new LayoutControlItem
            {
                Control = txtSubmissionNumber,
                Text = "Αριθμός Υποβολής",
                TextLocation = DevExpress.Utils.Locations.Left
            };  MetaData.ApplyMandatoryStateOnly(layoutSubmissionNumber, true); 
            layoutContractNumber = new LayoutControlItem
            {
                Control = txtContractNumber,
                Text = "Αριθμός Σύμβασης",
                TextLocation = DevExpress.Utils.Locations.Left
            };MetaData.ApplyMandatoryStateOnly(layoutContractNumber, true);
            
            groupEDAPY.AddItem(layoutSubmissionNumber);
            groupEDAPY.AddItem(layoutContractNumber);
            groupEDAPY.AddItem( new SimpleLabelItem { Text = "Τα αρχικά μηδενικά θα αφαιρεθούν αυτόματα" });
            
            // B.3 TEES Monthly
            groupTEESMonthly = new LayoutControlGroup() { Text = "Παράμετροι για ΚΜΕΣ Μηνιαία", Visibility = LayoutVisibility.Never };
            txtPharmacyContractNumber = new TextEdit();
            // Only the display is limited to year and month. EditValue still holds a full
            // DateTime, which CreateReferenceDataFromForm passes on as a DateTime?.
            dateReferenceMonth = new DateEdit { Properties = { DisplayFormat = { FormatString = "yyyy/MM", FormatType = DevExpress.Utils.FormatType.DateTime } } };
            dateSubmissionMonth = new DateEdit { Properties = { DisplayFormat = { FormatString = "yyyy/MM", FormatType = DevExpress.Utils.FormatType.DateTime } } };
            cmbSubmissionType = new ComboBoxEdit() { Properties = { AllowMouseWheel = false, TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor } };
            
            layoutPharmacyContractNumber = new LayoutControlItem
            {
                Control = txtPharmacyContractNumber,
                Text = "Αριθμός Σύμβασης Φαρμακείου",
                TextLocation = DevExpress.Utils.Locations.Left
            }; MetaData.ApplyMandatoryStateOnly(layoutPharmacyContractNumber, true);
           
            layoutReferenceMonth = new LayoutControlItem
            {
                Control = dateReferenceMonth,
                Text = "Μήνας Αναφοράς (ΥΥΥΥΜΜ)",
                TextLocation = DevExpress.Utils.Locations.Left
            }; MetaData.ApplyMandatoryStateOnly(layoutReferenceMonth, true);
            
            layoutSubmissionMonth = new LayoutControlItem
            {
                Control = dateSubmissionMonth,
                Text = "Μήνας Υποβολής (ΥΥΥΥΜΜ)",
                TextLocation = DevExpress.Utils.Locations.Left
            }; MetaData.ApplyMandatoryStateOnly(layoutSubmissionMonth, true);
            
            layoutSubmissionType = new LayoutControlItem
            {
                Control = cmbSubmissionType,
                Text = "Τύπος Υποβολής",
                TextLocation = DevExpress.Utils.Locations.Left
            }; MetaData.ApplyMandatoryStateOnly(layoutSubmissionType, true);
            

            groupTEESMonthly.AddItem(layoutPharmacyContractNumber);
            groupTEESMonthly.AddItem(layoutReferenceMonth);
            groupTEESMonthly.AddItem(layoutSubmissionMonth);
            groupTEESMonthly.AddItem(layoutSubmissionType);
            
            // B.4 TEES Other
            groupTEESOther = new LayoutControlGroup() { Text = "Παράμετροι για ΚΜΕΣ Άλλα", Visibility = LayoutVisibility.Never };
            cmbTEESOtherType = new ComboBoxEdit() { Properties = { AllowMouseWheel = false, TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor } };
            txtTEESOtherContract = new TextEdit();
            // Whole years from 2020 to 2030. LoadInitialData and ClearAllFields both reset it to
            // the current year.
            spnYear = new SpinEdit { Properties = { MinValue = 2020, MaxValue = 2030, IsFloatValue = false } };
            
            layoutTEESOtherType = new LayoutControlItem
            {
                Control = cmbTEESOtherType,
                Text = "Τύπος Τιμολογίου",
                TextLocation = DevExpress.Utils.Locations.Left
            }; MetaData.ApplyMandatoryStateOnly(layoutTEESOtherType, true);
            
            layoutTEESOtherContract = new LayoutControlItem
            {
                Control = txtTEESOtherContract,
                Text = "Αριθμός Σύμβασης Φαρμακείου",
                TextLocation = DevExpress.Utils.Locations.Left
            }; MetaData.ApplyMandatoryStateOnly(layoutTEESOtherContract, true);
             
            layoutYear = new LayoutControlItem
            {
                Control = spnYear,
                Text = "Έτος",
                TextLocation = DevExpress.Utils.Locations.Left
            }; MetaData.ApplyMandatoryStateOnly(layoutYear, true);
             
            
            groupTEESOther.AddItem(layoutTEESOtherType);
            groupTEESOther.AddItem(layoutTEESOtherContract);
            groupTEESOther.AddItem(layoutYear);
            
            // B.5 Clawback
            groupClawback = new LayoutControlGroup() { Text = "Παράμετροι για Rebate/Clawback", Visibility = LayoutVisibility.Never };
            txtProtocolNumber = new TextEdit();
            dateNotification = new DateEdit();
            
            layoutProtocolNumber = new LayoutControlItem
            {
                Control = txtProtocolNumber,
                Text = "Αριθμός Πρωτοκόλλου Βεβαιωτικού Σημειώματος",
                TextLocation = DevExpress.Utils.Locations.Left
            }; MetaData.ApplyMandatoryStateOnly(layoutProtocolNumber, true);
            
            layoutNotificationDate = new LayoutControlItem
            {
                Control = dateNotification,
                Text = "Ημερομηνία Έκδοσης Ενημερωτικού Σημειώματος",
                TextLocation = DevExpress.Utils.Locations.Left
            }; MetaData.ApplyMandatoryStateOnly(layoutNotificationDate, true);
            
            
            groupClawback.AddItem(layoutProtocolNumber);
            groupClawback.AddItem(layoutNotificationDate);
            
            // B.6 Other Expenses
            groupOtherExp = new LayoutControlGroup() { Text = "Παράμετροι για Μη Υγειονομικά", Visibility = LayoutVisibility.Never };
            // MaxLength caps typing at three characters, matching the three-digit hint below, but
            // no mask limits the input to digits.
            txtPEDICode = new TextEdit() { Properties = { MaxLength = 3 } };
            
            layoutPEDICode = new LayoutControlItem
            {
                Control = txtPEDICode,
                Text = "Κωδικός ΠΕΔΙ",
                TextLocation = DevExpress.Utils.Locations.Left
            }; MetaData.ApplyMandatoryStateOnly(layoutPEDICode, true);
            
            groupOtherExp.AddItem(layoutPEDICode);
            groupOtherExp.AddItem(new SimpleLabelItem { Text = "3ψήφιος κωδικός (000 για συνολικά ΕΟΠΥΥ)" });
        }
        
        /// <summary>
        /// Creates the result editor and the copy button that copies BT10ReferenceString to the
        /// clipboard.
        /// </summary>
        private void CreateResultControls()
        {
            // BT-10 Result
            memoBuyerRef = new TextEdit();

            btnCopy = new SimpleButton
            {
                Text = "Αντιγραφή",
                Size = new System.Drawing.Size(100, 30)
            };
            btnCopy.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            btnCopy.ImageOptions.ImageUri.Uri = "SvgImages/XAF/Action_Copy";
            btnCopy.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
            btnCopy.Appearance.Options.UseBackColor = true;
            memoBuyerRef.Dock = DockStyle.Fill;

            layoutResult = new LayoutControlItem
            {
                Control = memoBuyerRef,
                Text = "Αναφορά Αγοραστή",
                TextLocation = DevExpress.Utils.Locations.Left
            };
            
            // The custom constraints pin the button's item to exactly 120 by 40 whatever size the
            // layout gives it.
            layoutCopyBtn = new LayoutControlItem
            {
                Control = btnCopy,
                TextVisible = false,
                SizeConstraintsType = SizeConstraintsType.Custom,
                MaxSize = new System.Drawing.Size(120, 40),
                MinSize = new System.Drawing.Size(120, 40)
            };
            
            
        }
        
        /// <summary>
        /// Builds two read-only memos: a fixed BT-44 text and an examples box. The examples box is
        /// empty because UpdateExamples writes nothing.
        /// </summary>
        private void CreateInfoControls()
        {
            // BT-44 Info
            memoBT44Info = new MemoEdit();
            memoBT44Info.Properties.ReadOnly = true;
            memoBT44Info.Properties.Appearance.ForeColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Question;
            memoBT44Info.Height = 60;
            memoBT44Info.Text = "ΕΘΝΙΚΟΣ ΟΡΓΑΝΙΣΜΟΣ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ ΥΓΕΙΑΣ (Ε.Ο.Π.Υ.Υ)\n\nΣταθερή τιμή για όλα τα B2G τιμολόγια προς ΕΟΠΥΥ";
            
            // Examples
            memoExamples = new MemoEdit();
            memoExamples.Properties.ReadOnly = true;
            memoExamples.Properties.Appearance.ForeColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Warning;
            memoExamples.Height = 100;
            
            // Min and max heights are equal, so the item keeps a fixed height of 80. The zero
            // width leaves the width to the layout.
            layoutBT44Info = new LayoutControlItem
            {
                Control = memoBT44Info,
                TextVisible = false,
                SizeConstraintsType = SizeConstraintsType.Custom,
                MaxSize = new System.Drawing.Size(0, 80),
                MinSize = new System.Drawing.Size(0, 80)
            };
            
            layoutExamplesInfo = new LayoutControlItem
            {
                Control = memoExamples,
                TextVisible = false,
                SizeConstraintsType = SizeConstraintsType.Custom,
                MaxSize = new System.Drawing.Size(0, 120),
                MinSize = new System.Drawing.Size(0, 120)
            };
        }
        
        /// <summary>
        /// Places the result editor and the type selector on one row at the top, then formGroup
        /// with the six type groups, then the examples group.
        /// </summary>
        private void SetupLayoutHierarchy()
        {
            var horizonatalControlsLayout = new LayoutControlGroup()
            {
                LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Regular,
                GroupBordersVisible = false,
                Height = 100
            };
            horizonatalControlsLayout.AddItem(layoutResult);
            // InsertType.Right places the type selector beside the result editor rather than under
            // it.
            horizonatalControlsLayout.AddItem(layoutInvoiceType, layoutResult, DevExpress.XtraLayout.Utils.InsertType.Right);
             
              

            // Root layout
            layoutControl.Root = rootGroup;

            // Groups
            rootGroup.AddItem(horizonatalControlsLayout);
            // formGroup stacks all six type groups, and the ones with Visibility Never take no
            // space. HideOtherControls hides this whole group in read-only mode.
            rootGroup.AddItem(formGroup);
            rootGroup.AddItem(examplesGroup);
            
            // Form Group Items    
            formGroup.AddItem(groupPHARM);
            formGroup.AddItem(groupEDAPY);
            formGroup.AddItem(groupTEESMonthly);
            formGroup.AddItem(groupTEESOther);
            formGroup.AddItem(groupClawback);
            formGroup.AddItem(groupOtherExp);
            
            // Info Group Items
            infoGroup.AddItem(layoutBT44Info);
            
            // Examples Group Items
            examplesGroup.AddItem(layoutExamplesInfo);
            
            // Set layout properties
            rootGroup.GroupBordersVisible = false; 
            rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
             
            layoutControl.Root = rootGroup;
            // Together with the two OptionsCustomizationForm settings below, this lets the user
            // open the runtime layout customization form with its property grid and load button.
            layoutControl.AllowCustomization = true;
            
            // Layout control style settings
            layoutControl.OptionsCustomizationForm.ShowPropertyGrid = true;
            layoutControl.OptionsCustomizationForm.ShowLoadButton = true;

            // hide our button
            layoutCopyBtn.Control.HideAndForget();
        }
        
        /// <summary>
        /// Fills the three combos from B2GCollections, sets the year default and shows the initial
        /// buyer reference.
        /// </summary>
        private void LoadInitialData()
        {
            // Load invoice types
            cmbInvoiceType.Properties.Items.Clear();
            var invoiceTypes = B2GCollections.GetInvoiceTypes();
            foreach (var type in invoiceTypes)
            {
                // Item1 is cast to the enum so that item values can later be matched with "is
                // B2GInvoiceTypeEnum" and compared with Equals in SetInvoiceReferenceData.
                cmbInvoiceType.Properties.Items.Add(new ComboBoxItem((B2GInvoiceTypeEnum)type.Item1, type.Item2));
            }
            
            // Load submission types
            cmbSubmissionType.Properties.Items.Clear();
            var submissionTypes = B2GCollections.GetSubmissionTypes();
            foreach (var type in submissionTypes)
            {
                cmbSubmissionType.Properties.Items.Add(new ComboBoxItem((TEESSubmissionTypeEnum)type.Item1, type.Item2));
            }
            
            // Load TEES Other types
            cmbTEESOtherType.Properties.Items.Clear();
            var otherTypes = B2GCollections.GetTEESOtherTypes();
            foreach (var type in otherTypes)
            {
                cmbTEESOtherType.Properties.Items.Add(new ComboBoxItem((TEESOtherInvoiceTypeEnum)type.Item1, type.Item2));
            }
            
            // Set defaults
            spnYear.EditValue = DateTime.Now.Year;
            
            // For an invoice that is not valid for EOPYY, the editor is prefilled with the
            // invoice's registration name. Otherwise null is passed, and UpdateResultDisplay falls
            // back to BT10ReferenceString or copies the editor text into it.
            UpdateResultDisplay(!IsValidEOPYY?CurrentInvoice.B2G_RegistrationName:null);
        }
        
        /// <summary>
        /// Every parameter editor, and the result editor itself, funnels into OnFieldChanged. Only
        /// the type combo has its own handler, because it must also switch the visible group.
        /// </summary>
        private void SetupEventHandlers()
        {


            // Because UpdateResultDisplay writes into this editor, a rebuild can re-enter through
            // here. It settles once the written text equals the text already shown.
            memoBuyerRef.EditValueChanged += OnFieldChanged;
            // Invoice type change
            cmbInvoiceType.SelectedIndexChanged += CmbInvoiceType_SelectedIndexChanged;
            
            // Pharmacy controls
            txtPharmacyCode.EditValueChanged += OnFieldChanged;
            txtOrderNumber.EditValueChanged += OnFieldChanged;
            
            // EDAPy controls
            txtSubmissionNumber.EditValueChanged += OnFieldChanged;
            txtContractNumber.EditValueChanged += OnFieldChanged;
            
            // TEES Monthly controls
            txtPharmacyContractNumber.EditValueChanged += OnFieldChanged;
            dateReferenceMonth.EditValueChanged += OnFieldChanged;
            dateSubmissionMonth.EditValueChanged += OnFieldChanged;
            cmbSubmissionType.SelectedIndexChanged += OnFieldChanged;
            
            // TEES Other controls
            cmbTEESOtherType.SelectedIndexChanged += OnFieldChanged;
            txtTEESOtherContract.EditValueChanged += OnFieldChanged;
            spnYear.EditValueChanged += OnFieldChanged;
            
            // Clawback controls
            txtProtocolNumber.EditValueChanged += OnFieldChanged;
            dateNotification.EditValueChanged += OnFieldChanged;
            
            // Other Expenses controls
            txtPEDICode.EditValueChanged += OnFieldChanged;
            
            // Copy button
            btnCopy.Click += BtnCopy_Click;
            
        }


        #endregion

        #region Event Handlers
            
        /// <summary>
        /// A type change hides every group, shows the one for the new type, and then rebuilds and
        /// revalidates. When the selection is cleared, no group is shown and the type falls back to
        /// None.
        /// </summary>
        private void CmbInvoiceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Hide all groups first
            HideAllGroups();
            
            // Show appropriate group based on selection
            if (cmbInvoiceType.EditValue is ComboBoxItem selectedItem && selectedItem.Value is B2GInvoiceTypeEnum invoiceType)
            {
                ShowGroupForInvoiceType(invoiceType);
                UpdateExamples(invoiceType);
            }
            
            // Old markers are cleared before the rebuild, so errors that belonged to the previous
            // type's editors do not stay on screen.
            ClearValidationErrors();
            UpdateReferenceData();
        }
        
        /// <summary>
        /// Shared handler for every field editor. Each edit rebuilds the reference data from the
        /// whole form and runs a non-final validation.
        /// </summary>
        private void OnFieldChanged(object sender, EventArgs e)
        {
            ClearValidationErrors();
            UpdateReferenceData();
        }
        
        /// <summary>
        /// Copies only when a non-empty string exists. The button then turns the success colour and
        /// shows a confirmation text for 1.5 seconds before reverting.
        /// </summary>
        private void BtnCopy_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(BT10ReferenceString))
            {
                Clipboard.SetText(BT10ReferenceString);
                
                // Visual feedback
                var originalColor = btnCopy.Appearance.BackColor;
                btnCopy.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Success;
                btnCopy.Text = "Αντιγράφηκε!";

                // A WinForms timer ticks on the UI thread, so the lambda can touch the button
                // directly. It stops and disposes itself on the first tick, which makes it a
                // one-shot timer.
                var timer = new System.Windows.Forms.Timer { Interval = 1500 };
                timer.Tick += (s, args) =>
                {
                    btnCopy.Appearance.BackColor = originalColor;
                    btnCopy.Text = "Αντιγραφή";
                    timer.Stop();
                    timer.Dispose();
                };
                timer.Start();
            }
            
            
        }
        
        #endregion
        
        #region Group Management
        
        /// <summary>
        /// Sets all six groups to Never. ShowGroupForInvoiceType relies on this reset so that only
        /// one group is visible.
        /// </summary>
        private void HideAllGroups()
        {
            groupPHARM.Visibility = LayoutVisibility.Never;
            groupEDAPY.Visibility = LayoutVisibility.Never;
            groupTEESMonthly.Visibility = LayoutVisibility.Never;
            groupTEESOther.Visibility = LayoutVisibility.Never;
            groupClawback.Visibility = LayoutVisibility.Never;
            groupOtherExp.Visibility = LayoutVisibility.Never;  
        }
        
        /// <summary>
        /// Shows the group for the given type and moves focus to its first editor. A value not
        /// listed here leaves every group hidden.
        /// </summary>
        private void ShowGroupForInvoiceType(B2GInvoiceTypeEnum invoiceType)
        {
            switch (invoiceType)
            {
                // With None, no group is shown and the buyer reference is whatever the user types
                // into memoBuyerRef.
                case B2GInvoiceTypeEnum.None:
                    // No groups to show for simple invoice
                    break;
                    
                case B2GInvoiceTypeEnum.EOPYYPharmacies:
                    groupPHARM.Visibility = LayoutVisibility.Always;
                    txtPharmacyCode.Focus();
                    break; 
                                        
                case B2GInvoiceTypeEnum.EDAPY:
                    groupEDAPY.Visibility = LayoutVisibility.Always;
                    txtSubmissionNumber.Focus();
                    break;
                    
                case B2GInvoiceTypeEnum.KMESMonthly:
                    groupTEESMonthly.Visibility = LayoutVisibility.Always;
                    txtPharmacyContractNumber.Focus();
                    break;
                    
                case B2GInvoiceTypeEnum.KMESOther:
                    groupTEESOther.Visibility = LayoutVisibility.Always;
                    cmbTEESOtherType.Focus();
                    break;
                    
                case B2GInvoiceTypeEnum.RebateClawback:
                    groupClawback.Visibility = LayoutVisibility.Always;
                    txtProtocolNumber.Focus();
                    break;
                    
                case B2GInvoiceTypeEnum.OtherExpenses:
                    groupOtherExp.Visibility = LayoutVisibility.Always;
                    txtPEDICode.Focus();
                    break;
            }
        }
        
        #endregion
        
        #region Data Management
        
        private void UpdateExamples(B2GInvoiceTypeEnum invoiceType)
        {
        }
        
        /// <summary>
        /// Rebuilds currentReferenceData from the editors and validates it with isFinal false, so
        /// the None type is not yet flagged as missing.
        /// </summary>
        private void UpdateReferenceData()
        {
            currentReferenceData = CreateReferenceDataFromForm();
            ValidateAndUpdateResult(false);
        }
         
        /// <summary>
        /// Builds a fresh object of the subclass that matches the selected type and copies the
        /// relevant editor values into it. The editors of the hidden groups are ignored.
        /// </summary>
        private InvoiceReferenceData CreateReferenceDataFromForm()
        {
            // An empty combo makes "as B2GInvoiceTypeEnum?" yield null, and ?? turns that into
            // None. For example, right after ClearForm the data is built as CustomInvoiceData from
            // memoBuyerRef.
            var invoiceType = (cmbInvoiceType.EditValue as ComboBoxItem)?.Value as B2GInvoiceTypeEnum? ?? B2GInvoiceTypeEnum.None;
            var data = InvoiceReferenceDataFactory.Create(invoiceType);
            
            switch (invoiceType)
            {
                case B2GInvoiceTypeEnum.None:
                    // Each cast assumes that the factory returns the subclass matching the type.
                    // If it does not, the cast throws InvalidCastException.
                    var cusData = (CustomInvoiceData)data;
                    cusData.BuyerReference = memoBuyerRef.Text; 
                    break;
                    
                case B2GInvoiceTypeEnum.EOPYYPharmacies:
                    var pharmData = (PharmacyInvoiceData)data;
                    pharmData.PharmacyCode = txtPharmacyCode.Text;
                    pharmData.OrderNumber = txtOrderNumber.Text;
                    break;
                    
                case B2GInvoiceTypeEnum.EDAPY:
                    var edapayData = (EDAPayInvoiceData)data;
                    edapayData.SubmissionNumber = txtSubmissionNumber.Text;
                    edapayData.ContractNumber = txtContractNumber.Text;
                    break;
                    
                case B2GInvoiceTypeEnum.KMESMonthly:
                    var monthlyData = (TEESMonthlyInvoiceData)data;
                    monthlyData.PharmacyContractNumber = txtPharmacyContractNumber.Text;
                    // An empty DateEdit yields null here rather than a default date, so the
                    // validation can tell a missing month apart from a real one.
                    monthlyData.ReferenceMonth = dateReferenceMonth.EditValue as DateTime?;
                    monthlyData.SubmissionMonth = dateSubmissionMonth.EditValue as DateTime?;
                    
                    // When nothing is picked, SubmissionType keeps the factory's default; this
                    // code does not assign it.
                    if (cmbSubmissionType.EditValue is ComboBoxItem selectedItemSub && selectedItemSub.Value is TEESSubmissionTypeEnum subType)
                    {
                        monthlyData.SubmissionType = subType;
                    }
                    break;
                    
                case B2GInvoiceTypeEnum.KMESOther:
                    var otherData = (TEESOtherInvoiceData)data;

                    if (cmbTEESOtherType.EditValue is ComboBoxItem selectedItemTEESType && selectedItemTEESType.Value is TEESOtherInvoiceTypeEnum otherType)
                    {
                        otherData.OtherInvoiceType = otherType;
                    }
                    
                    otherData.PharmacyContractNumber = txtTEESOtherContract.Text;
                    // Convert.ToInt32 returns 0 for a null EditValue, so an emptied spin editor
                    // reaches validation as year 0.
                    otherData.Year = Convert.ToInt32(spnYear.EditValue);
                    break;
                    
                case B2GInvoiceTypeEnum.RebateClawback:
                    var clawbackData = (ClawbackInvoiceData)data;
                    clawbackData.ProtocolNumber = txtProtocolNumber.Text;
                    clawbackData.NotificationDate = dateNotification.EditValue as DateTime?;
                    break;
                    
                case B2GInvoiceTypeEnum.OtherExpenses:
                    var otherExpData = (OtherExpensesInvoiceData)data;
                    otherExpData.PEDICode = txtPEDICode.Text;
                    break;
            }
            
            return data;
        }
        
        /// <summary>
        /// Central step that sets ValidationResult, BT10ReferenceString, the error markers and the
        /// result editor, and then notifies listeners. isFinal is true only when called from
        /// ValidateControls.
        /// </summary>
        private void ValidateAndUpdateResult(bool isFinal)
        {
            ClearValidationErrors();
            
            // The early return raises neither event, so listeners keep the last state they were
            // given.
            if (currentReferenceData == null)
            {
                BT10ReferenceString = "";
                ValidationResult = new Result();
                UpdateResultDisplay();
                return;
            }
            
            // Validation and the reference string both come from the data object. This method only
            // decides what to do with the outcome.
            var validation = currentReferenceData.Validate();
            ValidationResult = validation; 

            if (IsValid)
            {
                BT10ReferenceString = currentReferenceData.BuildReferenceString();
                SetResultSuccess();
            }
            else
            {
                // The string is cleared before UpdateResultDisplay runs. For example, when
                // validation fails, the blank string makes that method copy the current
                // memoBuyerRef text into BT10ReferenceString, and that text is what BT10Generated
                // carries.
                BT10ReferenceString = "";
                ShowValidationErrors(validation, isFinal);
                SetResultError();
            }
            
            UpdateResultDisplay();
            // BT10Generated is raised before ValidationChanged, and both fire on every rebuild,
            // even when nothing changed.
            BT10Generated?.Invoke(this, new BT10GeneratedEventArgs(BT10ReferenceString, currentReferenceData));
            ValidationChanged?.Invoke(this, new ValidationChangedEventArgs(ValidationResult));
        }
        
        /// <summary>
        /// Three-way sync between the editor and the string. A non-blank registrationName wins and
        /// is trimmed into the editor. Otherwise a non-blank BT10ReferenceString is trimmed into
        /// the editor. Otherwise the editor text becomes BT10ReferenceString.
        /// </summary>
        private void UpdateResultDisplay(string registrationName = null)
        {
            if (!string.IsNullOrWhiteSpace(registrationName))
                memoBuyerRef.Text = registrationName.Trim();
            else          
            if( !string.IsNullOrWhiteSpace(BT10ReferenceString))
                memoBuyerRef.Text = BT10ReferenceString.Trim();
            else
                BT10ReferenceString = memoBuyerRef.Text;
        }
        
        private void SetResultSuccess()
        {
        }
        
        private void SetResultError()
        {
        }
        
        #endregion
        
        #region Validation
        
        /// <summary>
        /// Removes markers only from controls inside this layout, so errors that the host set on
        /// its own controls through the shared provider are left alone.
        /// </summary>
        private void ClearValidationErrors()
        {
            GetAllControls();
            var errorsToRemove = errorProvider.GetControlsWithError()
                .Where(x => allControls.Contains(x));
                
            foreach (var control in errorsToRemove)
            {
                errorProvider.SetError(control, "", ErrorType.None);
            }
        }

        /// <summary>
        /// Marks one editor per error. Errors whose Object names a different invoice type are
        /// skipped, and so are all errors for None while isFinal is false.
        /// </summary>
        private void ShowValidationErrors(Result result, bool isFinal)
        {
            var currentInvoiceType = currentReferenceData?.InvoiceSystemType ?? B2GInvoiceTypeEnum.None;

            // A null Object counts as a general error that applies to any type. An Object of
            // another type belongs to a different invoice type and is ignored.
            foreach (var error in result.Errors.Where(x => x.Object == null || (x.Object is B2GInvoiceTypeEnum e && e == currentInvoiceType)))
            {
                // This lets free-text entry for None stay unmarked while the user types. The
                // errors appear only when ValidateControls asks for a final check.
                if (currentInvoiceType == B2GInvoiceTypeEnum.None && !isFinal)
                    continue; // no mandatory validation at first, user has the control
                
                var control = GetControlForError(error, currentInvoiceType);
                if (control != null)
                {
                    // The failing field name is stored in the control's Tag, overwriting whatever
                    // the Tag held before.
                    control.Tag = error.Field;
                    errorProvider.SetError(control, error.Message, ErrorType.Critical);
                }
            }
        }
        
        /// <summary>
        /// Maps an error to an editor by searching its message for fixed Greek substrings, using
        /// case-sensitive Contains. The cases are tried top to bottom and the first match wins, so
        /// their order decides where an error lands.
        /// </summary>
        private Control GetControlForError(ResultItem resultItem, B2GInvoiceTypeEnum invoiceType)
        {
            // Map error fields to controls
            switch (resultItem?.Message)
            {
                case null:
                    return null;

                case string m when m.Contains("φαρμακείου"):
                    // The same word is shared by the pharmacy-code and contract-number messages,
                    // so the current type decides which editor gets the error.
                    return invoiceType == B2GInvoiceTypeEnum.EOPYYPharmacies ? txtPharmacyCode : txtPharmacyContractNumber;
                    
                case string m when m.Contains("υποβολής") && !m.Contains("Τύπος"):
                    return txtSubmissionNumber;
                    
                case string m when m.Contains("σύμβασης"):
                    return invoiceType == B2GInvoiceTypeEnum.EDAPY ? txtContractNumber : txtTEESOtherContract;
                                        
                case string m when m.Contains("αναφοράς"):
                    return dateReferenceMonth;
                    
                case string m when m.Contains("Μήνας υποβολής"):
                    return dateSubmissionMonth;
                    
                case string m when m.Contains("Τύπος υποβολής"):
                    return cmbSubmissionType;
                    
                case string m when m.Contains("Τύπος τιμολογίου"):
                    return cmbTEESOtherType;
                    
                case string m when m.Contains("Έτος"):
                    return spnYear;

                case string m when m.Contains("πρωτοκόλλου"):
                    return txtProtocolNumber;
                    
                case string m when m.Contains("ειδοποίησης"):
                    return dateNotification;
                    
                case string m when m.Contains("ΠΕΔΙ"):
                    return txtPEDICode;

                // An error with no match is shown on the result editor for None. For any other
                // type it is not marked at all.
                default:
                    return invoiceType == B2GInvoiceTypeEnum.None ? memoBuyerRef : null;
            }
        }
        
        #endregion
        
        #region Public Methods
        
        /// <summary>
        /// Καθορισμός της αναφοράς πελάτη (BT10)
        /// </summary>
        /// <param name="referenceData"></param>
        public void SetInvoiceReferenceData(InvoiceReferenceData referenceData)
        {
            // A null argument leaves the form unchanged.
            if (referenceData == null)
            {
                return;
            }

            // Set the invoice type
            var invoiceType = referenceData.InvoiceSystemType;
            // Finds the combo item whose enum value equals the type. If the type is not in the
            // list, nothing is set and the form keeps its current state.
            var targetItem = cmbInvoiceType.Properties.Items.Cast<ComboBoxItem>()
                .FirstOrDefault(x => x.Value.Equals(invoiceType));

            if (targetItem != null)
            {
                cmbInvoiceType.EditValue = targetItem;
                // The fields are written after the type is selected, and UpdateReferenceData then
                // rebuilds once from the complete form.
                SetFieldsFromReferenceData(referenceData);
                UpdateReferenceData();
            }
        }

        /// <summary>
        /// Καθορισμός Buyer Reference ως είσοδο στο grid   
        /// </summary>
        /// <param name="b2g_BuyerReference"></param>
        public void SetB2G_BuyerReference(string b2g_BuyerReference)
        {
            // Null is ignored, but an empty string is accepted and clears the editor.
            if (b2g_BuyerReference != null)
            {
                memoBuyerRef.EditValue = b2g_BuyerReference;
                // Called directly so that the rebuild happens even when the assigned value equals
                // the current one and no change event fires.
                OnFieldChanged(memoBuyerRef, null);
            }
        }

        /// <summary>
        /// Resets the control to initial state
        /// </summary>
        public void ClearForm()
        {
            // Clearing the type makes the rebuild at the end produce None data built from whatever
            // text remains in memoBuyerRef, which ClearAllFields does not touch.
            cmbInvoiceType.EditValue = null;
            ClearAllFields();
            HideAllGroups();
            ClearValidationErrors();
            UpdateReferenceData();
        }

        /// <summary>
        /// Validates all controls and returns result
        /// </summary>
        /// <returns>True if form is valid, false otherwise</returns>
        public bool ValidateForm()
        {
            // Rebuilds from the editors and validates with isFinal false. Unlike ValidateControls,
            // errors for type None are not marked.
            UpdateReferenceData();
            return IsValid;
        }
        
        #endregion
        
        #region Helper Methods
        
        /// <summary>
        /// Writes the object's values into the editors of its own type. Null strings become empty
        /// text, and there is no case for CustomInvoiceData, so for that type no editor is changed.
        /// </summary>
        private void SetFieldsFromReferenceData(InvoiceReferenceData referenceData)
        {
            // Set fields based on the reference data
            switch (referenceData)
            {
                case PharmacyInvoiceData pharmData:
                    txtPharmacyCode.Text = pharmData.PharmacyCode ?? "";
                    txtOrderNumber.Text = pharmData.OrderNumber ?? "";
                    break;
                    
                case EDAPayInvoiceData edapayData:
                    txtSubmissionNumber.Text = edapayData.SubmissionNumber ?? "";
                    txtContractNumber.Text = edapayData.ContractNumber ?? "";
                    break;
                    
                case TEESMonthlyInvoiceData monthlyData:
                    txtPharmacyContractNumber.Text = monthlyData.PharmacyContractNumber ?? "";
                    // A null month clears the DateEdit.
                    dateReferenceMonth.EditValue = monthlyData.ReferenceMonth;
                    dateSubmissionMonth.EditValue = monthlyData.SubmissionMonth;
                    if (monthlyData.SubmissionType.HasValue)
                    {
                        var item = cmbSubmissionType.Properties.Items.Cast<ComboBoxItem>()
                            .FirstOrDefault(x => x.Value.Equals(monthlyData.SubmissionType.Value));
                        // If no item matches the stored value, FirstOrDefault gives null and the
                        // combo is cleared.
                        cmbSubmissionType.EditValue = item;
                    }
                    break;
                    
                case TEESOtherInvoiceData otherData:
                    if (otherData.OtherInvoiceType.HasValue)
                    {
                        var item = cmbTEESOtherType.Properties.Items.Cast<ComboBoxItem>()
                            .FirstOrDefault(x => x.Value.Equals(otherData.OtherInvoiceType.Value));
                        cmbTEESOtherType.EditValue = item;
                    }
                    txtTEESOtherContract.Text = otherData.PharmacyContractNumber ?? "";
                    spnYear.EditValue = otherData.Year;
                    break;
                    
                case ClawbackInvoiceData clawbackData:
                    txtProtocolNumber.Text = clawbackData.ProtocolNumber ?? "";
                    dateNotification.EditValue = clawbackData.NotificationDate;
                    break;
                    
                case OtherExpensesInvoiceData otherExpData:
                    txtPEDICode.Text = otherExpData.PEDICode ?? "";
                    break;
            }
        }
        
        /// <summary>
        /// Resets every parameter editor except memoBuyerRef. The year goes back to the current
        /// year rather than to an empty value.
        /// </summary>
        private void ClearAllFields()
        {
            // Clear pharmacy fields
            txtPharmacyCode.Text = "";
            txtOrderNumber.Text = "";
            
            // Clear EDAPy fields
            txtSubmissionNumber.Text = "";
            txtContractNumber.Text = "";
            
            // Clear TEES Monthly fields
            txtPharmacyContractNumber.Text = "";
            dateReferenceMonth.EditValue = null;
            dateSubmissionMonth.EditValue = null;
            cmbSubmissionType.EditValue = null;
            
            // Clear TEES Other fields
            cmbTEESOtherType.EditValue = null;
            txtTEESOtherContract.Text = "";
            spnYear.EditValue = DateTime.Now.Year;
            
            // Clear Clawback fields
            txtProtocolNumber.Text = "";
            dateNotification.EditValue = null;
            
            // Clear Other Expenses fields
            txtPEDICode.Text = "";
        }
        
        #endregion

        /// <summary>
        /// Helper
        /// </summary>
        private Control[] allControls = null;
        /// <summary>
        /// Builds the list of the layout's controls once and reuses it afterwards. Controls added
        /// after the first call would not be included.
        /// </summary>
        private void GetAllControls()
        {
            if(allControls == null)
                allControls = LayoutDecorations.GetAllControlsWithParentContainers(layoutControl).SelectToArray(x => x.Item2);
        }

        /// <summary>
        /// Hides the type selector and the parameter groups when the invoice is not valid for EOPYY
        /// or when read-only is requested. It then applies the reduced italic font to every editor
        /// in the layout and sets or clears its ReadOnly flag.
        /// </summary>
        internal void SetReadonlyStyles(bool setReadonly)
        {
            // With read-only off, a valid EOPYY invoice gets its selector and groups back, because
            // HideOtherControls sets them to Always.
            HideOtherControls(!IsValidEOPYY || setReadonly);

            GetAllControls();
            var reuseControls = allControls.OfType<BaseEdit>().ToArray();

            foreach (var item in reuseControls)
            {
                // The deltas are assigned, not added, so calling this again does not shrink the
                // font further.
                item.Properties.Appearance.FontStyleDelta = FontStyle.Italic;
                item.Properties.Appearance.FontSizeDelta = -1;

                item.Properties.AppearanceReadOnly.BackColor = tornevo.Core.AppAppearance.DefaultBackColor;
                item.ReadOnly = setReadonly;
            }
        }

        private void HideOtherControls(bool setReadonly)
        {
            // The group is collapsed only when hiding. Showing it again makes it visible but does
            // not expand it.
            if (setReadonly) formGroup.Expanded = false;
            formGroup.Visibility = setReadonly ? LayoutVisibility.Never : LayoutVisibility.Always;
            layoutInvoiceType.Visibility = setReadonly ? LayoutVisibility.Never : LayoutVisibility.Always;
        }

    }

    /// <summary>
    /// Event args for BT10 generation
    /// </summary>
    public class BT10GeneratedEventArgs : EventArgs
    {
        public string BT10ReferenceString { get; set; }
        public InvoiceReferenceData InvoiceReferenceData { get; set; }
        
        /// <summary>
        /// Carries the string and the data object as they were when ValidateAndUpdateResult raised
        /// BT10Generated.
        /// </summary>
        public BT10GeneratedEventArgs( string bt10Reference,  InvoiceReferenceData referenceData)
        {
            BT10ReferenceString = bt10Reference;
            InvoiceReferenceData = referenceData;
        }
    }
    
 
}
