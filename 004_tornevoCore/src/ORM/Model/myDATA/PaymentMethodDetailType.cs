namespace tornevo.Core.ORM.Model.myDATA {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    public class PaymentMethodDetailType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int typeField;
        
        private decimal amountField;
        
        private string paymentMethodInfoField;
        
        private decimal tipAmountField;
        
        private bool tipAmountFieldSpecified;
        
        private string transactionIdField;
        
        private string tidField;
        
        private ProviderSignatureType providersSignatureField;
        
        private ECRTokenType eCRTokenField;

        public int type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "type", false);
            }
        }
        
        public decimal amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "amount", false);
            }
        }
        
        public string paymentMethodInfo {
            get {
                return this.paymentMethodInfoField;
            }
            set {
                this.paymentMethodInfoField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "paymentMethodInfo", false);
            }
        }
        
        public decimal tipAmount {
            get {
                return this.tipAmountField;
            }
            set {
                this.tipAmountField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "tipAmount", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tipAmountSpecified {
            get {
                return this.tipAmountFieldSpecified;
            }
            set {
                this.tipAmountFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "tipAmountSpecified", false);
            }
        }
        
        public string transactionId {
            get {
                return this.transactionIdField;
            }
            set {
                this.transactionIdField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "transactionId", false);
            }
        }
        
        public string tid {
            get {
                return this.tidField;
            }
            set {
                this.tidField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "tid", false);
            }
        }
        
        public ProviderSignatureType ProvidersSignature {
            get {
                return this.providersSignatureField;
            }
            set {
                this.providersSignatureField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "ProvidersSignature", false);
            }
        }
        
        public ECRTokenType ECRToken {
            get {
                return this.eCRTokenField;
            }
            set {
                this.eCRTokenField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "ECRToken", false);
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
