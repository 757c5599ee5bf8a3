#pragma warning disable 1591
namespace tornevo.Core.ORM.Model.myDATA {

    /// <summary>
    /// The expenses classifications of one invoice, line by line.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.aade.gr/myDATA/expensesClassificaton/v1.0")]
    public partial class InvoiceExpensesClassificationType : System.ComponentModel.INotifyPropertyChanged {

        private long invoiceMarkField;

        private long classificationMarkField;

        private bool classificationMarkFieldSpecified;

        private string entityVatNumberField;

        private InvoicesExpensesClassificationDetailType[] invoicesExpensesClassificationDetailsField;

        /// <remarks/>
        public long invoiceMark {
            get {
                return this.invoiceMarkField;
            }
            set {
                this.invoiceMarkField = value;
                Common.SetFieldSpecified(this, "invoiceMark");
            }
        }

        /// <remarks/>
        public long classificationMark {
            get {
                return this.classificationMarkField;
            }
            set {
                this.classificationMarkField = value;
                Common.SetFieldSpecified(this, "classificationMark");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool classificationMarkSpecified {
            get {
                return this.classificationMarkFieldSpecified;
            }
            set {
                this.classificationMarkFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string entityVatNumber {
            get {
                return this.entityVatNumberField;
            }
            set {
                this.entityVatNumberField = value;
                Common.SetFieldSpecified(this, "entityVatNumber");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("invoicesExpensesClassificationDetails")]
        public InvoicesExpensesClassificationDetailType[] invoicesExpensesClassificationDetails {
            get {
                return this.invoicesExpensesClassificationDetailsField;
            }
            set {
                this.invoicesExpensesClassificationDetailsField = value;
                Common.SetFieldSpecified(this, "invoicesExpensesClassificationDetails");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.aade.gr/myDATA/expensesClassificaton/v1.0")]
    public partial class InvoicesExpensesClassificationDetailType : System.ComponentModel.INotifyPropertyChanged {

        private int lineNumberField;

        private ExpensesClassificationType[] expensesClassificationDetailDataField;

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
        [System.Xml.Serialization.XmlElementAttribute("expensesClassificationDetailData")]
        public ExpensesClassificationType[] expensesClassificationDetailData {
            get {
                return this.expensesClassificationDetailDataField;
            }
            set {
                this.expensesClassificationDetailDataField = value;
                Common.SetFieldSpecified(this, "expensesClassificationDetailData");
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
