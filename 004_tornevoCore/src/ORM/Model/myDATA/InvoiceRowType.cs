#pragma warning disable 1591
namespace tornevo.Core.ORM.Model.myDATA {

    /// <summary>
    /// A line of a myDATA invoice (invoiceDetails).
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    public partial class InvoiceRowType : System.ComponentModel.INotifyPropertyChanged {

        private int lineNumberField;

        private int recTypeField;

        private bool recTypeFieldSpecified;

        private string TaricNoField;

        private string itemCodeField;

        private string itemDescrField;

        private decimal quantityField;

        private bool quantityFieldSpecified;

        private int measurementUnitField;

        private bool measurementUnitFieldSpecified;

        private int invoiceDetailTypeField;

        private bool invoiceDetailTypeFieldSpecified;

        private decimal netValueField;

        private int vatCategoryField;

        private decimal vatAmountField;

        private int vatExemptionCategoryField;

        private bool vatExemptionCategoryFieldSpecified;

        private ShipType dienergiaField;

        private bool discountOptionField;

        private bool discountOptionFieldSpecified;

        private decimal withheldAmountField;

        private bool withheldAmountFieldSpecified;

        private int withheldPercentCategoryField;

        private bool withheldPercentCategoryFieldSpecified;

        private decimal stampDutyAmountField;

        private bool stampDutyAmountFieldSpecified;

        private int stampDutyPercentCategoryField;

        private bool stampDutyPercentCategoryFieldSpecified;

        private decimal feesAmountField;

        private bool feesAmountFieldSpecified;

        private int feesPercentCategoryField;

        private bool feesPercentCategoryFieldSpecified;

        private int otherTaxesPercentCategoryField;

        private bool otherTaxesPercentCategoryFieldSpecified;

        private decimal otherTaxesAmountField;

        private bool otherTaxesAmountFieldSpecified;

        private decimal deductionsAmountField;

        private bool deductionsAmountFieldSpecified;

        private string lineCommentsField;

        private IncomeClassificationType[] incomeClassificationField;

        private ExpensesClassificationType[] expensesClassificationField;

        private int otherMeasurementUnitQuantityField;

        private bool otherMeasurementUnitQuantityFieldSpecified;

        private string otherMeasurementUnitTitleField;

        private bool? notVAT195Field;

        private bool notVAT195FieldSpecified;

        /// <remarks/>
        public int lineNumber {
            get {
                return this.lineNumberField;
            }
            set {
                this.lineNumberField = value;
                Common.SetFieldSpecified(this, "lineNumber");
            }
        }

        /// <remarks/>
        public int recType {
            get {
                return this.recTypeField;
            }
            set {
                this.recTypeField = value;
                Common.SetFieldSpecified(this, "recType");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool recTypeSpecified {
            get {
                return this.recTypeFieldSpecified;
            }
            set {
                this.recTypeFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string TaricNo {
            get {
                return this.TaricNoField;
            }
            set {
                this.TaricNoField = value;
                Common.SetFieldSpecified(this, "TaricNo");
            }
        }

        /// <remarks/>
        public string itemCode {
            get {
                return this.itemCodeField;
            }
            set {
                this.itemCodeField = value;
                Common.SetFieldSpecified(this, "itemCode");
            }
        }

        /// <remarks/>
        public string itemDescr {
            get {
                return this.itemDescrField;
            }
            set {
                this.itemDescrField = value;
                Common.SetFieldSpecified(this, "itemDescr");
            }
        }

        /// <remarks/>
        public decimal quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
                Common.SetFieldSpecified(this, "quantity");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool quantitySpecified {
            get {
                return this.quantityFieldSpecified;
            }
            set {
                this.quantityFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int measurementUnit {
            get {
                return this.measurementUnitField;
            }
            set {
                this.measurementUnitField = value;
                Common.SetFieldSpecified(this, "measurementUnit");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool measurementUnitSpecified {
            get {
                return this.measurementUnitFieldSpecified;
            }
            set {
                this.measurementUnitFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int invoiceDetailType {
            get {
                return this.invoiceDetailTypeField;
            }
            set {
                this.invoiceDetailTypeField = value;
                Common.SetFieldSpecified(this, "invoiceDetailType");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool invoiceDetailTypeSpecified {
            get {
                return this.invoiceDetailTypeFieldSpecified;
            }
            set {
                this.invoiceDetailTypeFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal netValue {
            get {
                return this.netValueField;
            }
            set {
                this.netValueField = value;
                Common.SetFieldSpecified(this, "netValue");
            }
        }

        /// <remarks/>
        public int vatCategory {
            get {
                return this.vatCategoryField;
            }
            set {
                this.vatCategoryField = value;
                Common.SetFieldSpecified(this, "vatCategory");
            }
        }

        /// <remarks/>
        public decimal vatAmount {
            get {
                return this.vatAmountField;
            }
            set {
                this.vatAmountField = value;
                Common.SetFieldSpecified(this, "vatAmount");
            }
        }

        /// <remarks/>
        public int vatExemptionCategory {
            get {
                return this.vatExemptionCategoryField;
            }
            set {
                this.vatExemptionCategoryField = value;
                Common.SetFieldSpecified(this, "vatExemptionCategory");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vatExemptionCategorySpecified {
            get {
                return this.vatExemptionCategoryFieldSpecified;
            }
            set {
                this.vatExemptionCategoryFieldSpecified = value;
            }
        }

        /// <remarks/>
        public ShipType dienergia {
            get {
                return this.dienergiaField;
            }
            set {
                this.dienergiaField = value;
                Common.SetFieldSpecified(this, "dienergia");
            }
        }

        /// <remarks/>
        public bool discountOption {
            get {
                return this.discountOptionField;
            }
            set {
                this.discountOptionField = value;
                Common.SetFieldSpecified(this, "discountOption");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool discountOptionSpecified {
            get {
                return this.discountOptionFieldSpecified;
            }
            set {
                this.discountOptionFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal withheldAmount {
            get {
                return this.withheldAmountField;
            }
            set {
                this.withheldAmountField = value;
                Common.SetFieldSpecified(this, "withheldAmount");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool withheldAmountSpecified {
            get {
                return this.withheldAmountFieldSpecified;
            }
            set {
                this.withheldAmountFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int withheldPercentCategory {
            get {
                return this.withheldPercentCategoryField;
            }
            set {
                this.withheldPercentCategoryField = value;
                Common.SetFieldSpecified(this, "withheldPercentCategory");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool withheldPercentCategorySpecified {
            get {
                return this.withheldPercentCategoryFieldSpecified;
            }
            set {
                this.withheldPercentCategoryFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal stampDutyAmount {
            get {
                return this.stampDutyAmountField;
            }
            set {
                this.stampDutyAmountField = value;
                Common.SetFieldSpecified(this, "stampDutyAmount");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stampDutyAmountSpecified {
            get {
                return this.stampDutyAmountFieldSpecified;
            }
            set {
                this.stampDutyAmountFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int stampDutyPercentCategory {
            get {
                return this.stampDutyPercentCategoryField;
            }
            set {
                this.stampDutyPercentCategoryField = value;
                Common.SetFieldSpecified(this, "stampDutyPercentCategory");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stampDutyPercentCategorySpecified {
            get {
                return this.stampDutyPercentCategoryFieldSpecified;
            }
            set {
                this.stampDutyPercentCategoryFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal feesAmount {
            get {
                return this.feesAmountField;
            }
            set {
                this.feesAmountField = value;
                Common.SetFieldSpecified(this, "feesAmount");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool feesAmountSpecified {
            get {
                return this.feesAmountFieldSpecified;
            }
            set {
                this.feesAmountFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int feesPercentCategory {
            get {
                return this.feesPercentCategoryField;
            }
            set {
                this.feesPercentCategoryField = value;
                Common.SetFieldSpecified(this, "feesPercentCategory");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool feesPercentCategorySpecified {
            get {
                return this.feesPercentCategoryFieldSpecified;
            }
            set {
                this.feesPercentCategoryFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int otherTaxesPercentCategory {
            get {
                return this.otherTaxesPercentCategoryField;
            }
            set {
                this.otherTaxesPercentCategoryField = value;
                Common.SetFieldSpecified(this, "otherTaxesPercentCategory");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool otherTaxesPercentCategorySpecified {
            get {
                return this.otherTaxesPercentCategoryFieldSpecified;
            }
            set {
                this.otherTaxesPercentCategoryFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal otherTaxesAmount {
            get {
                return this.otherTaxesAmountField;
            }
            set {
                this.otherTaxesAmountField = value;
                Common.SetFieldSpecified(this, "otherTaxesAmount");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool otherTaxesAmountSpecified {
            get {
                return this.otherTaxesAmountFieldSpecified;
            }
            set {
                this.otherTaxesAmountFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal deductionsAmount {
            get {
                return this.deductionsAmountField;
            }
            set {
                this.deductionsAmountField = value;
                Common.SetFieldSpecified(this, "deductionsAmount");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deductionsAmountSpecified {
            get {
                return this.deductionsAmountFieldSpecified;
            }
            set {
                this.deductionsAmountFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string lineComments {
            get {
                return this.lineCommentsField;
            }
            set {
                this.lineCommentsField = value;
                Common.SetFieldSpecified(this, "lineComments");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("incomeClassification")]
        public IncomeClassificationType[] incomeClassification {
            get {
                return this.incomeClassificationField;
            }
            set {
                this.incomeClassificationField = value;
                Common.SetFieldSpecified(this, "incomeClassification");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("expensesClassification")]
        public ExpensesClassificationType[] expensesClassification {
            get {
                return this.expensesClassificationField;
            }
            set {
                this.expensesClassificationField = value;
                Common.SetFieldSpecified(this, "expensesClassification");
            }
        }

        /// <remarks/>
        public int otherMeasurementUnitQuantity {
            get {
                return this.otherMeasurementUnitQuantityField;
            }
            set {
                this.otherMeasurementUnitQuantityField = value;
                Common.SetFieldSpecified(this, "otherMeasurementUnitQuantity");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool otherMeasurementUnitQuantitySpecified {
            get {
                return this.otherMeasurementUnitQuantityFieldSpecified;
            }
            set {
                this.otherMeasurementUnitQuantityFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string otherMeasurementUnitTitle {
            get {
                return this.otherMeasurementUnitTitleField;
            }
            set {
                this.otherMeasurementUnitTitleField = value;
                Common.SetFieldSpecified(this, "otherMeasurementUnitTitle");
            }
        }

        /// <remarks/>
        public bool? notVAT195 {
            get {
                return this.notVAT195Field;
            }
            set {
                this.notVAT195Field = value;
                Common.SetFieldSpecified(this, "notVAT195");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool notVAT195Specified {
            get {
                return this.notVAT195FieldSpecified;
            }
            set {
                this.notVAT195FieldSpecified = value;
            }
        }

        /// <summary>
        /// The position of the invoice line (or payment) the row was built from; not sent.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Internal_InvoiceLineNumber { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    public partial class ShipType : System.ComponentModel.INotifyPropertyChanged {

        private string applicationIdField;

        private System.DateTime applicationDateField;

        private string doyField;

        private string shipIDField;

        /// <remarks/>
        public string applicationId {
            get {
                return this.applicationIdField;
            }
            set {
                this.applicationIdField = value;
                Common.SetFieldSpecified(this, "applicationId");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime applicationDate {
            get {
                return this.applicationDateField;
            }
            set {
                this.applicationDateField = value;
                Common.SetFieldSpecified(this, "applicationDate");
            }
        }

        /// <remarks/>
        public string doy {
            get {
                return this.doyField;
            }
            set {
                this.doyField = value;
                Common.SetFieldSpecified(this, "doy");
            }
        }

        /// <remarks/>
        public string shipID {
            get {
                return this.shipIDField;
            }
            set {
                this.shipIDField = value;
                Common.SetFieldSpecified(this, "shipID");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// An expenses classification of a line or of the invoice summary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.aade.gr/myDATA/expensesClassificaton/v1.0")]
    public partial class ExpensesClassificationType : System.ComponentModel.INotifyPropertyChanged {

        private System.Nullable<ExpensesClassificationTypeClassificationType> classificationTypeField;

        private bool classificationTypeFieldSpecified;

        private ExpensesClassificationCategoryType classificationCategoryField;

        private bool classificationCategoryFieldSpecified;

        private decimal amountField;

        private decimal vatAmountField;

        private bool vatAmountFieldSpecified;

        private int vatCategoryField;

        private bool vatCategoryFieldSpecified;

        private int vatExemptionCategoryField;

        private bool vatExemptionCategoryFieldSpecified;

        private sbyte idField;

        private bool idFieldSpecified;

        /// <remarks/>
        public System.Nullable<ExpensesClassificationTypeClassificationType> classificationType {
            get {
                return this.classificationTypeField;
            }
            set {
                this.classificationTypeField = value;
                Common.SetFieldSpecified(this, "classificationType");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool classificationTypeSpecified {
            get {
                return this.classificationTypeFieldSpecified;
            }
            set {
                this.classificationTypeFieldSpecified = value;
            }
        }

        /// <remarks/>
        public ExpensesClassificationCategoryType classificationCategory {
            get {
                return this.classificationCategoryField;
            }
            set {
                this.classificationCategoryField = value;
                Common.SetFieldSpecified(this, "classificationCategory");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool classificationCategorySpecified {
            get {
                return this.classificationCategoryFieldSpecified;
            }
            set {
                this.classificationCategoryFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
                Common.SetFieldSpecified(this, "amount");
            }
        }

        /// <remarks/>
        public decimal vatAmount {
            get {
                return this.vatAmountField;
            }
            set {
                this.vatAmountField = value;
                Common.SetFieldSpecified(this, "vatAmount");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vatAmountSpecified {
            get {
                return this.vatAmountFieldSpecified;
            }
            set {
                this.vatAmountFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int vatCategory {
            get {
                return this.vatCategoryField;
            }
            set {
                this.vatCategoryField = value;
                Common.SetFieldSpecified(this, "vatCategory");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vatCategorySpecified {
            get {
                return this.vatCategoryFieldSpecified;
            }
            set {
                this.vatCategoryFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int vatExemptionCategory {
            get {
                return this.vatExemptionCategoryField;
            }
            set {
                this.vatExemptionCategoryField = value;
                Common.SetFieldSpecified(this, "vatExemptionCategory");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vatExemptionCategorySpecified {
            get {
                return this.vatExemptionCategoryFieldSpecified;
            }
            set {
                this.vatExemptionCategoryFieldSpecified = value;
            }
        }

        /// <remarks/>
        public sbyte id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                Common.SetFieldSpecified(this, "id");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// A tax of the invoice as a whole (taxesTotals).
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    public partial class TaxTotalsType : System.ComponentModel.INotifyPropertyChanged {

        private int taxTypeField;

        private int taxCategoryField;

        private bool taxCategoryFieldSpecified;

        private decimal underlyingValueField;

        private bool underlyingValueFieldSpecified;

        private decimal taxAmountField;

        private sbyte idField;

        private bool idFieldSpecified;

        /// <remarks/>
        public int taxType {
            get {
                return this.taxTypeField;
            }
            set {
                this.taxTypeField = value;
                Common.SetFieldSpecified(this, "taxType");
            }
        }

        /// <remarks/>
        public int taxCategory {
            get {
                return this.taxCategoryField;
            }
            set {
                this.taxCategoryField = value;
                Common.SetFieldSpecified(this, "taxCategory");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool taxCategorySpecified {
            get {
                return this.taxCategoryFieldSpecified;
            }
            set {
                this.taxCategoryFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal underlyingValue {
            get {
                return this.underlyingValueField;
            }
            set {
                this.underlyingValueField = value;
                Common.SetFieldSpecified(this, "underlyingValue");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool underlyingValueSpecified {
            get {
                return this.underlyingValueFieldSpecified;
            }
            set {
                this.underlyingValueFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal taxAmount {
            get {
                return this.taxAmountField;
            }
            set {
                this.taxAmountField = value;
                Common.SetFieldSpecified(this, "taxAmount");
            }
        }

        /// <remarks/>
        public sbyte id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                Common.SetFieldSpecified(this, "id");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// The signature of the e-invoicing provider on a payment.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    public partial class ProviderSignatureType : System.ComponentModel.INotifyPropertyChanged {

        private string SigningAuthorField;

        private string SignatureField;

        /// <remarks/>
        public string SigningAuthor {
            get {
                return this.SigningAuthorField;
            }
            set {
                this.SigningAuthorField = value;
                Common.SetFieldSpecified(this, "SigningAuthor");
            }
        }

        /// <remarks/>
        public string Signature {
            get {
                return this.SignatureField;
            }
            set {
                this.SignatureField = value;
                Common.SetFieldSpecified(this, "Signature");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// The token of the cash register on a payment.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    public partial class ECRTokenType : System.ComponentModel.INotifyPropertyChanged {

        private string SigningAuthorField;

        private string SessionNumberField;

        /// <remarks/>
        public string SigningAuthor {
            get {
                return this.SigningAuthorField;
            }
            set {
                this.SigningAuthorField = value;
                Common.SetFieldSpecified(this, "SigningAuthor");
            }
        }

        /// <remarks/>
        public string SessionNumber {
            get {
                return this.SessionNumberField;
            }
            set {
                this.SessionNumberField = value;
                Common.SetFieldSpecified(this, "SessionNumber");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
