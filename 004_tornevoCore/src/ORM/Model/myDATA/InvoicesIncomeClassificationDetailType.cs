namespace tornevo.Core.ORM.Model.myDATA {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www.aade.gr/myDATA/incomeClassificaton/v1.0")]
    public class InvoicesIncomeClassificationDetailType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int lineNumberField;
        
        private IncomeClassificationType[] incomeClassificationDetailDataField;

        public int lineNumber {
            get {
                return this.lineNumberField;
            }
            set {
                this.lineNumberField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "lineNumber", false);
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("incomeClassificationDetailData")]
        public IncomeClassificationType[] incomeClassificationDetailData {
            get {
                return this.incomeClassificationDetailDataField;
            }
            set {
                this.incomeClassificationDetailDataField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "incomeClassificationDetailData", false);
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
