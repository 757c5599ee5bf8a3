/*
 * Document reference kinds, each with a description and a symbol token enclosed in double hash
 * marks; values are explicit, so reordering members keeps their numbers.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.aws.myDATAProvider.UBL
{
    public enum DocumentRefCode
    {
        [CommonAttribute(desc: "Αριθμός ΜΑΡΚ από myDATA", symbol: "##M.AR.K##")]
        myDATA_mark = 0,
        
        [CommonAttribute(desc: "Συμβολοσειρά Αυθεντικοποίησης από myDATA", symbol: "##AUTHCODE##")]
        myDATA_authocode = 1,
        
        [CommonAttribute(desc: "Invoice URL", symbol: "##INVOICE|URL##")]
        invoice_url = 2,
        
        [CommonAttribute(desc: "Provider URL", symbol: "##INVOICE|PROVIDER|URL##")]
        provider_url = 3
       
    }
}
