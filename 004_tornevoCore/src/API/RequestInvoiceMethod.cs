/*
 * Ways to request invoices; FromAll is 10, and no member uses 4 to 9.
 */
using tornevo.Core.ORM.Model.Attributes;


namespace tornevo.Core.API
{
    public enum RequestInvoiceMethod
    {
        FromRequestDocs = 0,

        FromRequestTransmittedDocs = 1,

        FromMyDATAQrUrl = 2,
         
        FromUsersDBData = 3,

        FromAll = 10
    }
}
