namespace tornevo.Core.ORM.Model.myDATA
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    public partial class AadeBookInvoiceType : System.ComponentModel.INotifyPropertyChanged {
        
        private string uidField;
        
        private long markField;

        private bool markFieldSpecified;

        private long cancelledByMarkField;

        private bool cancelledByMarkFieldSpecified;

        private string authenticationCodeField;

        private sbyte transmissionFailureField;

        private bool transmissionFailureFieldSpecified;

        private PartyType issuerField;

        private PartyType counterpartField;

        private InvoiceHeaderType invoiceHeaderField;

        private PaymentMethodDetailType[] paymentMethodsField;
        
        private InvoiceRowType[] invoiceDetailsField;
        
        private TaxTotalsType[] taxesTotalsField;
        
        private InvoiceSummaryType invoiceSummaryField;

        private string qrCodeUrlField;

        private string downloadingInvoiceUrlField;

        private sbyte invoiceDeliveryStatusField;

        private bool invoiceDeliveryStatusFieldSpecified;


        private TransportDetailType[] otherTransportDetailsField;



        /// <remarks/>
        public string uid {
            get {
                return this.uidField;
            }
            set {
                this.uidField = value;
                Common.SetFieldSpecified(this, "uid");
            }
        }

        /// <remarks/>
        public long mark {
            get {
                return this.markField;
            }
            set {
                this.markField = value;
                Common.SetFieldSpecified(this, "mark");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool markSpecified {
            get {
                return this.markFieldSpecified;
            }
            set {
                this.markFieldSpecified = value;
                Common.SetFieldSpecified(this, "markSpecified");
            }
        }

        /// <remarks/>
        public long cancelledByMark {
            get {
                return this.cancelledByMarkField;
            }
            set {
                this.cancelledByMarkField = value;
                Common.SetFieldSpecified(this, "cancelledByMark");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool cancelledByMarkSpecified {
            get {
                return this.cancelledByMarkFieldSpecified;
            }
            set {
                this.cancelledByMarkFieldSpecified = value;
                Common.SetFieldSpecified(this, "cancelledByMarkSpecified");
            }
        }

        /// <remarks/>
        public string authenticationCode {
            get {
                return this.authenticationCodeField;
            }
            set {
                this.authenticationCodeField = value;
                Common.SetFieldSpecified(this, "authenticationCode");
            }
        }

        [XmlIgnore]
        public bool ForceFailure { get; set; }


        /// <remarks/>
        public sbyte transmissionFailure {
            get {
                return this.transmissionFailureField;
            }
            set {
                this.transmissionFailureField = value;
                Common.SetFieldSpecified(this, "transmissionFailure");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool transmissionFailureSpecified {
            get {
                return this.transmissionFailureFieldSpecified;
            }
            set {
                this.transmissionFailureFieldSpecified = value;
                Common.SetFieldSpecified(this, "transmissionFailureSpecified");
            }
        }

        public PartyType issuer {
            get {
                return this.issuerField;
            }
            set {
                this.issuerField = value;
                Common.SetFieldSpecified(this, "issuer");
            }
        }

        /// <remarks/>
        public PartyType counterpart {
            get {
                return this.counterpartField;
            }
            set {
                this.counterpartField = value;
                Common.SetFieldSpecified(this, "counterpart");
            }
        }

        /// <remarks/>
        public InvoiceHeaderType invoiceHeader {
            get {
                return this.invoiceHeaderField;
            }
            set {
                this.invoiceHeaderField = value;
                Common.SetFieldSpecified(this, "invoiceHeader");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("paymentMethodDetails", IsNullable=false)]
        public PaymentMethodDetailType[] paymentMethods {
            get {
                return this.paymentMethodsField;
            }
            set {
                this.paymentMethodsField = value;
                Common.SetFieldSpecified(this, "paymentMethods");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("invoiceDetails")]
        public InvoiceRowType[] invoiceDetails {
            get {
                return this.invoiceDetailsField;
            }
            set {
                this.invoiceDetailsField = value;
                Common.SetFieldSpecified(this, "invoiceDetails");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("taxes", IsNullable=false)]
        public TaxTotalsType[] taxesTotals {
            get {
                return this.taxesTotalsField;
            }
            set {
                this.taxesTotalsField = value;
                Common.SetFieldSpecified(this, "taxesTotals");
            }
        }

        /// <remarks/>
        public InvoiceSummaryType invoiceSummary {
            get {
                return this.invoiceSummaryField;
            }
            set {
                this.invoiceSummaryField = value;
                Common.SetFieldSpecified(this, "invoiceSummary");
            }
        }

        /// <remarks/>
        public string qrCodeUrl {
            get {
                return this.qrCodeUrlField;
            }
            set {
                this.qrCodeUrlField = value;
                Common.SetFieldSpecified(this, "qrCodeUrl");
            }
        }

        /// <remarks/>
        [System.ComponentModel.DescriptionAttribute("Url λήψης παραστατικού από τον λήπτη")]
        public string downloadingInvoiceUrl {
            get {
                return this.downloadingInvoiceUrlField;
            }
            set {
                this.downloadingInvoiceUrlField = value;
                Common.SetFieldSpecified(this, "downloadingInvoiceUrl");
            }
        }

        /// <remarks/>
        [System.ComponentModel.DescriptionAttribute("Κατάσταση Παραστατικού Δελτίου Διακίνησης (1-8)")]
        public sbyte invoiceDeliveryStatus {
            get {
                return this.invoiceDeliveryStatusField;
            }
            set {
                this.invoiceDeliveryStatusField = value;
                Common.SetFieldSpecified(this, "invoiceDeliveryStatus");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool invoiceDeliveryStatusSpecified {
            get {
                return this.invoiceDeliveryStatusFieldSpecified;
            }
            set {
                this.invoiceDeliveryStatusFieldSpecified = value;
                Common.SetFieldSpecified(this, "invoiceDeliveryStatusSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("otherTransportDetails")]
        public TransportDetailType[] otherTransportDetails {
            get {
                return this.otherTransportDetailsField;
            }
            set {
                this.otherTransportDetailsField = value;
                Common.SetFieldSpecified(this, "otherTransportDetails");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public static readonly string _SchemaVersion = "AadeBookInvoiceType:1.0.8";
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    public partial class PartyType : System.ComponentModel.INotifyPropertyChanged {
        
        private string vatNumberField;
        
        private CountryType countryField;

        private int branchField;

        private string nameField;
        
        private AddressType addressField;
        
        private string documentIdNoField;
        
        private string supplyAccountNoField;

        private CountryType countryDocumentIdField;
        private bool countryDocumentIdFieldSpecified;

        /// <remarks/>
        [System.ComponentModel.DescriptionAttribute("ΑΦΜ")]
        public string vatNumber {
            get {
                return this.vatNumberField;
            }
            set {
                this.vatNumberField = value;
                Common.SetFieldSpecified(this, "vatNumber");
            }
        }

        /// <remarks/>
        [System.ComponentModel.DescriptionAttribute("Κωδ. Χώρας")]
        public CountryType country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
                Common.SetFieldSpecified(this, "country");
            }
        }

        /// <remarks/>
        [System.ComponentModel.DescriptionAttribute("Αρ. Εγκατάστασης")]
        public int branch {
            get {
                return this.branchField;
            }
            set {
                this.branchField = value;
                Common.SetFieldSpecified(this, "branch");
            }
        }

        /// <remarks/>
        [System.ComponentModel.DescriptionAttribute("Επωνυμία")]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                Common.SetFieldSpecified(this, "name");
            }
        }

        /// <remarks/>
        [System.ComponentModel.DescriptionAttribute("Διεύθυνση")]
        public AddressType address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
                Common.SetFieldSpecified(this, "address");
            }
        }

        /// <remarks/>
        [System.ComponentModel.DescriptionAttribute("Αριθμός επίσημου εγγράφου")]
        public string documentIdNo {
            get {
                return this.documentIdNoField;
            }
            set {
                this.documentIdNoField = value;
                Common.SetFieldSpecified(this, "documentIdNo");
            }
        }

        /// <remarks/>
        [System.ComponentModel.DescriptionAttribute("Αρ. Παροχής Ηλ. Ρεύματος")]
        public string supplyAccountNo {
            get {
                return this.supplyAccountNoField;
            }
            set {
                this.supplyAccountNoField = value;
                Common.SetFieldSpecified(this, "supplyAccountNo");
            }
        }

        /// <remarks/>
        [System.ComponentModel.DescriptionAttribute("Κωδ. Χώρας Έκδοσης Επίσημου Εγγράφου")]
        public CountryType countryDocumentId {
            get {
                return this.countryDocumentIdField;
            }
            set {
                this.countryDocumentIdField = value;
                Common.SetFieldSpecified(this, "countryDocumentId");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool countryDocumentIdSpecified {
            get {
                return this.countryDocumentIdFieldSpecified;
            }
            set {
                this.countryDocumentIdFieldSpecified = value;
                Common.SetFieldSpecified(this, "countryDocumentIdSpecified");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    public partial class AddressType : System.ComponentModel.INotifyPropertyChanged {
        
        private string streetField;
        
        private string numberField;
        
        private string postalCodeField;
        
        private string cityField;
        
        /// <remarks/>
        [System.ComponentModel.DescriptionAttribute("Όνομα")]
        public string street {
            get {
                return this.streetField;
            }
            set {
                this.streetField = value;
                Common.SetFieldSpecified(this, "street");
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DescriptionAttribute("Αριθμός")]
        public string number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
                Common.SetFieldSpecified(this, "number");
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DescriptionAttribute("ΤΚ")]
        public string postalCode {
            get {
                return this.postalCodeField;
            }
            set {
                this.postalCodeField = value;
                Common.SetFieldSpecified(this, "postalCode");
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DescriptionAttribute("Πόλη")]
        public string city {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
                Common.SetFieldSpecified(this, "city");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    public partial class TransportDetailType : System.ComponentModel.INotifyPropertyChanged {
        
        private string vehicleNumberField;

        /// <remarks/>
        public string vehicleNumber {
            get {
                return this.vehicleNumberField;
            }
            set {
                this.vehicleNumberField = value;
                Common.SetFieldSpecified(this, "vehicleNumber");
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




    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    public partial class InvoiceSummaryType : System.ComponentModel.INotifyPropertyChanged {

        private decimal totalNetValueField;

        private decimal totalVatAmountField;

        private decimal totalWithheldAmountField;

        private decimal totalFeesAmountField;

        private decimal totalStampDutyAmountField;

        private decimal totalOtherTaxesAmountField;

        private decimal totalDeductionsAmountField;

        /// <remarks/>
        public decimal totalNetValue {
            get {
                return this.totalNetValueField;
            }
            set {
                this.totalNetValueField = value;
                Common.SetFieldSpecified(this, "totalNetValue");
            }
        }

        /// <remarks/>
        public decimal totalVatAmount {
            get {
                return this.totalVatAmountField;
            }
            set {
                this.totalVatAmountField = value;
                Common.SetFieldSpecified(this, "totalVatAmount");
            }
        }

        /// <remarks/>
        public decimal totalWithheldAmount {
            get {
                return this.totalWithheldAmountField;
            }
            set {
                this.totalWithheldAmountField = value;
                Common.SetFieldSpecified(this, "totalWithheldAmount");
            }
        }

        /// <remarks/>
        public decimal totalFeesAmount {
            get {
                return this.totalFeesAmountField;
            }
            set {
                this.totalFeesAmountField = value;
                Common.SetFieldSpecified(this, "totalFeesAmount");
            }
        }

        /// <remarks/>
        public decimal totalStampDutyAmount {
            get {
                return this.totalStampDutyAmountField;
            }
            set {
                this.totalStampDutyAmountField = value;
                Common.SetFieldSpecified(this, "totalStampDutyAmount");
            }
        }

        /// <remarks/>
        public decimal totalOtherTaxesAmount {
            get {
                return this.totalOtherTaxesAmountField;
            }
            set {
                this.totalOtherTaxesAmountField = value;
                Common.SetFieldSpecified(this, "totalOtherTaxesAmount");
            }
        }

        /// <remarks/>
        public decimal totalDeductionsAmount {
            get {
                return this.totalDeductionsAmountField;
            }
            set {
                this.totalDeductionsAmountField = value;
                Common.SetFieldSpecified(this, "totalDeductionsAmount");
            }
        }   


        /// <remarks/>
        public decimal totalGrossValue {
            get {
                return this.totalGrossValueField;
            }
            set {
                this.totalGrossValueField = value;
                Common.SetFieldSpecified(this, "totalGrossValue");
            }
        }


        private decimal totalGrossValueField;


        private IncomeClassificationType[] incomeClassificationField;

        private ExpensesClassificationType[] expensesClassificationField;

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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.aade.gr/myDATA/incomeClassificaton/v1.0")]
    public partial class IncomeClassificationType : System.ComponentModel.INotifyPropertyChanged {
        
        private System.Nullable<IncomeClassificationValueType> classificationTypeField;

        private bool classificationTypeFieldSpecified;

        private IncomeClassificationCategoryType classificationCategoryField;

        private decimal amountField;

        private sbyte idField;

        private bool idFieldSpecified;

        /// <remarks/>
        public System.Nullable<IncomeClassificationValueType> classificationType {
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
                Common.SetFieldSpecified(this, "classificationTypeSpecified");
            }
        }

        /// <remarks/>
        public IncomeClassificationCategoryType classificationCategory {
            get {
                return this.classificationCategoryField;
            }
            set {
                this.classificationCategoryField = value;
                Common.SetFieldSpecified(this, "classificationCategory");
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
                Common.SetFieldSpecified(this, "idSpecified");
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
#pragma warning restore 1591
