namespace tornevo.Core.ORM.Model.myDATA {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    public class EntityType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int typeField;
        
        private PartyType entityDataField;

        public int type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "type", false);
            }
        }
        
        public PartyType entityData {
            get {
                return this.entityDataField;
            }
            set {
                this.entityDataField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "entityData", false);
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
