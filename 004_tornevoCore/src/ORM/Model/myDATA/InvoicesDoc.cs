namespace tornevo.Core.ORM.Model.myDATA
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.aade.gr/myDATA/invoice/v1.0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.aade.gr/myDATA/invoice/v1.0", IsNullable=false)]
    public partial class InvoicesDoc : System.ComponentModel.INotifyPropertyChanged {
        
        private AadeBookInvoiceType[] invoiceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("invoice")]
        public AadeBookInvoiceType[] invoice {
            get {
                return this.invoiceField;
            }
            set {
                this.invoiceField = value;
                Common.SetFieldSpecified(this, "invoice");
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
