#pragma warning disable 1591
namespace tornevo.Core.ORM.Model.myDATA {

    /// <summary>
    /// The payment methods of invoices sent to myDATA (SendPaymentsMethod).
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://www.aade.gr/myDATA/paymentMethod/v1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://www.aade.gr/myDATA/paymentMethod/v1.0", IsNullable=false)]
    public partial class PaymentMethodsDoc : System.ComponentModel.INotifyPropertyChanged {

        private PaymentMethodType[] paymentMethodsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("paymentMethods")]
        public PaymentMethodType[] paymentMethods {
            get {
                return this.paymentMethodsField;
            }
            set {
                this.paymentMethodsField = value;
                Common.SetFieldSpecified(this, "paymentMethods");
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
    /// The payments of one invoice.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.aade.gr/myDATA/paymentMethod/v1.0")]
    public partial class PaymentMethodType : System.ComponentModel.INotifyPropertyChanged {

        private long invoiceMarkField;

        private long paymentMethodMarkField;

        private bool paymentMethodMarkFieldSpecified;

        private string entityVatNumberField;

        private PaymentMethodDetailType[] paymentMethodDetailsField;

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
        public long paymentMethodMark {
            get {
                return this.paymentMethodMarkField;
            }
            set {
                this.paymentMethodMarkField = value;
                Common.SetFieldSpecified(this, "paymentMethodMark");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paymentMethodMarkSpecified {
            get {
                return this.paymentMethodMarkFieldSpecified;
            }
            set {
                this.paymentMethodMarkFieldSpecified = value;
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
        [System.Xml.Serialization.XmlElementAttribute("paymentMethodDetails")]
        public PaymentMethodDetailType[] paymentMethodDetails {
            get {
                return this.paymentMethodDetailsField;
            }
            set {
                this.paymentMethodDetailsField = value;
                Common.SetFieldSpecified(this, "paymentMethodDetails");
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
