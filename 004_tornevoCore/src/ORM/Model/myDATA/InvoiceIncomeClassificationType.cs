namespace tornevo.Core.ORM.Model.myDATA {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.aade.gr/myDATA/incomeClassificaton/v1.0")]
    public class InvoiceIncomeClassificationType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private long invoiceMarkField;
        
        private long classificationMarkField;
        
        private bool classificationMarkFieldSpecified;
        
        private string entityVatNumberField;
        
        private object[] itemsField;
        
        private InvoicesIncomeClassificationDetailType[] invoicesIncomeClassificationDetailsField;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool invoicesIncomeClassificationDetailsSpecified;

        public long invoiceMark {
            get {
                return this.invoiceMarkField;
            }
            set {
                this.invoiceMarkField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "invoiceMark", false);
            }
        }
        
        public long classificationMark {
            get {
                return this.classificationMarkField;
            }
            set {
                this.classificationMarkField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "classificationMark", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool classificationMarkSpecified {
            get {
                return this.classificationMarkFieldSpecified;
            }
            set {
                this.classificationMarkFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "classificationMarkSpecified", false);
            }
        }
        
        public string entityVatNumber {
            get {
                return this.entityVatNumberField;
            }
            set {
                this.entityVatNumberField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "entityVatNumber", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public InvoicesIncomeClassificationDetailType[] invoicesIncomeClassificationDetails {
            get {
                return this.invoicesIncomeClassificationDetailsField;
            }
            set {
                this.invoicesIncomeClassificationDetailsField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "invoicesIncomeClassificationDetails", false);
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("invoicesIncomeClassificationDetails", typeof(InvoicesIncomeClassificationDetailType))]
        [System.Xml.Serialization.XmlElementAttribute("transactionMode", typeof(int))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "Items", false);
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
