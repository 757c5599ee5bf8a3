#pragma warning disable 1591
namespace tornevo.Core.ORM.Model.myDATA {

    /// <summary>
    /// The answer of myDATA to RequestDocs and RequestTransmittedDocs: the documents of each kind found.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0", IsNullable=false)]
    public partial class RequestedDoc : System.ComponentModel.INotifyPropertyChanged {

        private InvoicesDoc invoicesDocField;

        private RequestedDocCancelledInvoicesDoc cancelledInvoicesDocField;

        private IncomeClassificationsDoc incomeClassificationsDocField;

        private ExpensesClassificationsDoc expensesClassificationsDocField;

        /// <remarks/>
        public InvoicesDoc invoicesDoc {
            get {
                return this.invoicesDocField;
            }
            set {
                this.invoicesDocField = value;
                Common.SetFieldSpecified(this, "invoicesDoc");
            }
        }

        /// <remarks/>
        public RequestedDocCancelledInvoicesDoc cancelledInvoicesDoc {
            get {
                return this.cancelledInvoicesDocField;
            }
            set {
                this.cancelledInvoicesDocField = value;
                Common.SetFieldSpecified(this, "cancelledInvoicesDoc");
            }
        }

        /// <remarks/>
        public IncomeClassificationsDoc incomeClassificationsDoc {
            get {
                return this.incomeClassificationsDocField;
            }
            set {
                this.incomeClassificationsDocField = value;
                Common.SetFieldSpecified(this, "incomeClassificationsDoc");
            }
        }

        /// <remarks/>
        public ExpensesClassificationsDoc expensesClassificationsDoc {
            get {
                return this.expensesClassificationsDocField;
            }
            set {
                this.expensesClassificationsDocField = value;
                Common.SetFieldSpecified(this, "expensesClassificationsDoc");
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
    public partial class RequestedDocCancelledInvoicesDoc : System.ComponentModel.INotifyPropertyChanged {

        private CancelledInvoiceType[] cancelledInvoiceField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cancelledInvoice")]
        public CancelledInvoiceType[] cancelledInvoice {
            get {
                return this.cancelledInvoiceField;
            }
            set {
                this.cancelledInvoiceField = value;
                Common.SetFieldSpecified(this, "cancelledInvoice");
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
    /// A cancellation of an invoice: its mark, the mark of the cancellation and its date.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    public partial class CancelledInvoiceType : System.ComponentModel.INotifyPropertyChanged {

        private long invoiceMarkField;

        private long cancellationMarkField;

        private System.DateTime cancellationDateField;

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
        public long cancellationMark {
            get {
                return this.cancellationMarkField;
            }
            set {
                this.cancellationMarkField = value;
                Common.SetFieldSpecified(this, "cancellationMark");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime cancellationDate {
            get {
                return this.cancellationDateField;
            }
            set {
                this.cancellationDateField = value;
                Common.SetFieldSpecified(this, "cancellationDate");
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
