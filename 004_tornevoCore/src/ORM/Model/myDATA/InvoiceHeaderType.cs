namespace tornevo.Core.ORM.Model.myDATA {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    public class InvoiceHeaderType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string seriesField;
        
        private string aaField;
        
        private System.DateTime issueDateField;
        
        private InvoiceType invoiceTypeField;
        
        private bool vatPaymentSuspensionField;
        
        private bool vatPaymentSuspensionFieldSpecified;
        
        private CurrencyType currencyField;
        
        private bool currencyFieldSpecified;
        
        private decimal exchangeRateField;
        
        private bool exchangeRateFieldSpecified;
        
        private long[] correlatedInvoicesField;
        
        private bool selfPricingField;
        
        private bool selfPricingFieldSpecified;
        
        private System.DateTime dispatchDateField;
        
        private bool dispatchDateFieldSpecified;
        
        private System.DateTime dispatchTimeField;
        
        private bool dispatchTimeFieldSpecified;
        
        private string vehicleNumberField;
        
        private int movePurposeField;
        
        private bool movePurposeFieldSpecified;
        
        private bool fuelInvoiceField;
        
        private bool fuelInvoiceFieldSpecified;
        
        private int specialInvoiceCategoryField;
        
        private bool specialInvoiceCategoryFieldSpecified;
        
        private int invoiceVariationTypeField;
        
        private bool invoiceVariationTypeFieldSpecified;
        
        private EntityType[] otherCorrelatedEntitiesField;
        
        private OtherDeliveryNoteHeaderType otherDeliveryNoteHeaderField;
        
        private bool isDeliveryNoteField;
        
        private bool isDeliveryNoteFieldSpecified;
        
        private string otherMovePurposeTitleField;
        
        private bool thirdPartyCollectionField;
        
        private bool thirdPartyCollectionFieldSpecified;
        
        private long[] multipleConnectedMarksField;
        
        private string tableAAField;
        
        private bool totalCancelDeliveryOrdersField;
        
        private bool totalCancelDeliveryOrdersFieldSpecified;
        
        private bool reverseDeliveryNoteField;
        
        private bool reverseDeliveryNoteFieldSpecified;
        
        private int reverseDeliveryNotePurposeField;
        
        private bool reverseDeliveryNotePurposeFieldSpecified;

        [System.ComponentModel.Description("Σειρά Παραστατικού")]
        public string series {
            get {
                return this.seriesField;
            }
            set {
                this.seriesField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "series", false);
            }
        }
        
        [System.ComponentModel.Description("ΑΑ Παραστατικού")]
        public string aa {
            get {
                return this.aaField;
            }
            set {
                this.aaField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "aa", false);
            }
        }
        
        [System.ComponentModel.Description("Ημερομηνία Έκδοσης")]
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime issueDate {
            get {
                return this.issueDateField;
            }
            set {
                this.issueDateField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "issueDate", false);
            }
        }
        
        [System.ComponentModel.Description("Είδος Παραστατικού")]
        public InvoiceType invoiceType {
            get {
                return this.invoiceTypeField;
            }
            set {
                this.invoiceTypeField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "invoiceType", false);
            }
        }
        
        [System.ComponentModel.Description("Αναστολή Καταβολής ΦΠΑ")]
        public bool vatPaymentSuspension {
            get {
                return this.vatPaymentSuspensionField;
            }
            set {
                this.vatPaymentSuspensionField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "vatPaymentSuspension", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vatPaymentSuspensionSpecified {
            get {
                return this.vatPaymentSuspensionFieldSpecified;
            }
            set {
                this.vatPaymentSuspensionFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "vatPaymentSuspensionSpecified", false);
            }
        }
        
        [System.ComponentModel.Description("Νόμισμα")]
        public CurrencyType currency {
            get {
                return this.currencyField;
            }
            set {
                this.currencyField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "currency", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool currencySpecified {
            get {
                return this.currencyFieldSpecified;
            }
            set {
                this.currencyFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "currencySpecified", false);
            }
        }
        
        [System.ComponentModel.Description("Ισοτιμία")]
        public decimal exchangeRate {
            get {
                return this.exchangeRateField;
            }
            set {
                this.exchangeRateField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "exchangeRate", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool exchangeRateSpecified {
            get {
                return this.exchangeRateFieldSpecified;
            }
            set {
                this.exchangeRateFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "exchangeRateSpecified", false);
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("correlatedInvoices")]
        [System.ComponentModel.Description("Συσχετιζόμενα Παραστατικά")]
        public long[] correlatedInvoices {
            get {
                return this.correlatedInvoicesField;
            }
            set {
                this.correlatedInvoicesField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "correlatedInvoices", false);
            }
        }
        
        [System.ComponentModel.Description("Ένδειξη Αυτοτιμολόγησης")]
        public bool selfPricing {
            get {
                return this.selfPricingField;
            }
            set {
                this.selfPricingField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "selfPricing", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool selfPricingSpecified {
            get {
                return this.selfPricingFieldSpecified;
            }
            set {
                this.selfPricingFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "selfPricingSpecified", false);
            }
        }
        
        [System.ComponentModel.Description("Ημερομηνία  Έναρξης Αποστολής")]
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dispatchDate {
            get {
                return this.dispatchDateField;
            }
            set {
                this.dispatchDateField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "dispatchDate", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dispatchDateSpecified {
            get {
                return this.dispatchDateFieldSpecified;
            }
            set {
                this.dispatchDateFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "dispatchDateSpecified", false);
            }
        }
        
        [System.ComponentModel.Description("Ώρα Έναρξης Αποστολής")]
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime dispatchTime {
            get {
                return this.dispatchTimeField;
            }
            set {
                this.dispatchTimeField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "dispatchTime", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dispatchTimeSpecified {
            get {
                return this.dispatchTimeFieldSpecified;
            }
            set {
                this.dispatchTimeFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "dispatchTimeSpecified", false);
            }
        }
        
        [System.ComponentModel.Description("Αριθμός Οχήματος")]
        public string vehicleNumber {
            get {
                return this.vehicleNumberField;
            }
            set {
                this.vehicleNumberField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "vehicleNumber", false);
            }
        }
        
        [System.ComponentModel.Description("Σκοπός Διακίνησης")]
        public int movePurpose {
            get {
                return this.movePurposeField;
            }
            set {
                this.movePurposeField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "movePurpose", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool movePurposeSpecified {
            get {
                return this.movePurposeFieldSpecified;
            }
            set {
                this.movePurposeFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "movePurposeSpecified", false);
            }
        }
        
        [System.ComponentModel.Description("Παραστατικό Καυσίμων")]
        public bool fuelInvoice {
            get {
                return this.fuelInvoiceField;
            }
            set {
                this.fuelInvoiceField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "fuelInvoice", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fuelInvoiceSpecified {
            get {
                return this.fuelInvoiceFieldSpecified;
            }
            set {
                this.fuelInvoiceFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "fuelInvoiceSpecified", false);
            }
        }
        
        [System.ComponentModel.Description("Ειδική Κατηγορία Παραστατικού")]
        public int specialInvoiceCategory {
            get {
                return this.specialInvoiceCategoryField;
            }
            set {
                this.specialInvoiceCategoryField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "specialInvoiceCategory", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool specialInvoiceCategorySpecified {
            get {
                return this.specialInvoiceCategoryFieldSpecified;
            }
            set {
                this.specialInvoiceCategoryFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "specialInvoiceCategorySpecified", false);
            }
        }
        
        [System.ComponentModel.Description("Τύπος Απόκλισης Παραστατικού")]
        public int invoiceVariationType {
            get {
                return this.invoiceVariationTypeField;
            }
            set {
                this.invoiceVariationTypeField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "invoiceVariationType", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool invoiceVariationTypeSpecified {
            get {
                return this.invoiceVariationTypeFieldSpecified;
            }
            set {
                this.invoiceVariationTypeFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "invoiceVariationTypeSpecified", false);
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("otherCorrelatedEntities")]
        [System.ComponentModel.Description("Λοιπές συσχετιζόμενες οντοτήτες")]
        public EntityType[] otherCorrelatedEntities {
            get {
                return this.otherCorrelatedEntitiesField;
            }
            set {
                this.otherCorrelatedEntitiesField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "otherCorrelatedEntities", false);
            }
        }
        
        [System.ComponentModel.Description("Λοιπά Γενικά Στοιχεία Διακίνησης")]
        public OtherDeliveryNoteHeaderType otherDeliveryNoteHeader {
            get {
                return this.otherDeliveryNoteHeaderField;
            }
            set {
                this.otherDeliveryNoteHeaderField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "otherDeliveryNoteHeader", false);
            }
        }
        
        [System.ComponentModel.Description("Ένδειξη Παραστατικού Διακίνησης")]
        public bool isDeliveryNote {
            get {
                return this.isDeliveryNoteField;
            }
            set {
                this.isDeliveryNoteField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "isDeliveryNote", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isDeliveryNoteSpecified {
            get {
                return this.isDeliveryNoteFieldSpecified;
            }
            set {
                this.isDeliveryNoteFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "isDeliveryNoteSpecified", false);
            }
        }
        
        [System.ComponentModel.Description("Τίτλος της Λοιπής Αιτίας Διακίνησης")]
        public string otherMovePurposeTitle {
            get {
                return this.otherMovePurposeTitleField;
            }
            set {
                this.otherMovePurposeTitleField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "otherMovePurposeTitle", false);
            }
        }
        
        [System.ComponentModel.Description("Ένδειξη Εισπράξης Τρίτων")]
        public bool thirdPartyCollection {
            get {
                return this.thirdPartyCollectionField;
            }
            set {
                this.thirdPartyCollectionField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "thirdPartyCollection", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool thirdPartyCollectionSpecified {
            get {
                return this.thirdPartyCollectionFieldSpecified;
            }
            set {
                this.thirdPartyCollectionFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "thirdPartyCollectionSpecified", false);
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("multipleConnectedMarks")]
        [System.ComponentModel.Description("Πολλαπλά Συνδεόμενα MARKs")]
        public long[] multipleConnectedMarks {
            get {
                return this.multipleConnectedMarksField;
            }
            set {
                this.multipleConnectedMarksField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "multipleConnectedMarks", false);
            }
        }
        
        [System.ComponentModel.Description("AA ΤΡΑΠΕΖΙOY (για Δελτία Παραγγελίας Εστίασης)")]
        public string tableAA {
            get {
                return this.tableAAField;
            }
            set {
                this.tableAAField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "tableAA", false);
            }
        }
        
        [System.ComponentModel.Description("Ένδειξη συνολικής αναίρεσης Δελτίων Παραγελίας")]
        public bool totalCancelDeliveryOrders {
            get {
                return this.totalCancelDeliveryOrdersField;
            }
            set {
                this.totalCancelDeliveryOrdersField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "totalCancelDeliveryOrders", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool totalCancelDeliveryOrdersSpecified {
            get {
                return this.totalCancelDeliveryOrdersFieldSpecified;
            }
            set {
                this.totalCancelDeliveryOrdersFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "totalCancelDeliveryOrdersSpecified", false);
            }
        }
        
        [System.ComponentModel.Description("Αντίστροφη Διακίνηση")]
        public bool reverseDeliveryNote {
            get {
                return this.reverseDeliveryNoteField;
            }
            set {
                this.reverseDeliveryNoteField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "reverseDeliveryNote", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool reverseDeliveryNoteSpecified {
            get {
                return this.reverseDeliveryNoteFieldSpecified;
            }
            set {
                this.reverseDeliveryNoteFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "reverseDeliveryNoteSpecified", false);
            }
        }
        
        [System.ComponentModel.Description("Αιτία Έκδοσης Αντίστροφης Διακίνησης")]
        public int reverseDeliveryNotePurpose {
            get {
                return this.reverseDeliveryNotePurposeField;
            }
            set {
                this.reverseDeliveryNotePurposeField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "reverseDeliveryNotePurpose", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool reverseDeliveryNotePurposeSpecified {
            get {
                return this.reverseDeliveryNotePurposeFieldSpecified;
            }
            set {
                this.reverseDeliveryNotePurposeFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "reverseDeliveryNotePurposeSpecified", false);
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
