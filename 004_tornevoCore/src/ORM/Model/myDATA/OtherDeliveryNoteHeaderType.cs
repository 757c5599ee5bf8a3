namespace tornevo.Core.ORM.Model.myDATA {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    public class OtherDeliveryNoteHeaderType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private AddressType loadingAddressField;
        
        private AddressType deliveryAddressField;
        
        private int startShippingBranchField;
        
        private bool startShippingBranchFieldSpecified;
        
        private int completeShippingBranchField;
        
        private bool completeShippingBranchFieldSpecified;

        public AddressType loadingAddress {
            get {
                return this.loadingAddressField;
            }
            set {
                this.loadingAddressField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "loadingAddress", false);
            }
        }
        
        public AddressType deliveryAddress {
            get {
                return this.deliveryAddressField;
            }
            set {
                this.deliveryAddressField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "deliveryAddress", false);
            }
        }
        
        public int startShippingBranch {
            get {
                return this.startShippingBranchField;
            }
            set {
                this.startShippingBranchField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "startShippingBranch", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool startShippingBranchSpecified {
            get {
                return this.startShippingBranchFieldSpecified;
            }
            set {
                this.startShippingBranchFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "startShippingBranchSpecified", false);
            }
        }
        
        public int completeShippingBranch {
            get {
                return this.completeShippingBranchField;
            }
            set {
                this.completeShippingBranchField = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "completeShippingBranch", false);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool completeShippingBranchSpecified {
            get {
                return this.completeShippingBranchFieldSpecified;
            }
            set {
                this.completeShippingBranchFieldSpecified = value;
                tornevo.Core.ORM.Model.myDATA.Common.SetFieldSpecified(this, "completeShippingBranchSpecified", false);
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
