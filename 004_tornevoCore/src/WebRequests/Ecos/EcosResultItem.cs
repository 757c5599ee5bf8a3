/*
 * Turns one Ecos response entry and its matching error entry into a ResultItem. It copies the
 * index, the uid, the three marks as text and the error code and message, and stores the given
 * invoice text as Source. ToString shows the message followed by the code.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.WebRequests;
using System;
using System.CodeDom;
using System.Security.Policy;

namespace tornevo.Core.WebRequests.Ecos
{
    public class EcosResultItem : API.ResultItem
    {
        public string InvoiceUid
        { get; set; }
        public string InvoiceMark 
        {  get; set; }
        public string CancellationMark
        { get; set; }
        public string ClassificationMark
        { get; set; }
        public EcosResultItem(string invoiceinfo, InvRequestKind invrequest, ResponseType response, ErrorType error) : base()
        {
            // ApiFuncName records the enum name of the request kind.
            ApiFuncName = invrequest.ToString();

            Index = response.index;
            
            InvoiceUid = response.invoiceUid;

            InvoiceMark = response.invoiceMark.ToString();
            CancellationMark = response.cancellationMark.ToString();
            ClassificationMark = response.classificationMark.ToString();

            Code = error.code.ToString();
            Message = error.message;

            base.Source = invoiceinfo;
        }

        public override string ToString()
        {
            // For example, Message "Bad input" with Code "5" gives "Bad input (5)".
            var l = string.Format("{0} ({1})", Message, Code);
            return l;
        }

    }
}
