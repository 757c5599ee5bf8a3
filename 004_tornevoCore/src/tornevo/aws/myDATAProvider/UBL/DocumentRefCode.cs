using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.aws.myDATAProvider.UBL
{
    /// <summary>
    /// Each value is a placeholder token in template text, replaced with the matching value when
    /// the document is built, so tokens must stay unique and must not collide with ordinary text.
    /// </summary>
    public enum DocumentRefCode
    {
        [CommonAttribute(Description: "Αριθμός ΜΑΡΚ από myDATA", Value: "##M.AR.K##")]
        myDATA_mark = 0,
        
        [CommonAttribute(Description: "Συμβολοσειρά Αυθεντικοποίησης από myDATA", Value: "##AUTHCODE##")]
        myDATA_authocode = 1,
        
        [CommonAttribute(Description: "Invoice URL", Value: "##INVOICE|URL##")]
        invoice_url = 2,
        
        [CommonAttribute(Description: "Provider URL", Value: "##INVOICE|PROVIDER|URL##")]
        provider_url = 3
       
    }
}
