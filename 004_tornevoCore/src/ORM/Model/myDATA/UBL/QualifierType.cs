namespace tornevo.Core.ORM.Model.myDATA.UBL {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/01903/v1.3.2#")]
    public enum QualifierType {
        
        /// <remarks/>
        OIDAsURI,
        
        /// <remarks/>
        OIDAsURN,
    }
}
