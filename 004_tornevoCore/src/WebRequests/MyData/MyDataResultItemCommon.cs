/*
 * Extends ResultItem with the invoice's unique id and mark, both flagged with ModelAttributesAPI;
 * the empty constructor lets subclasses such as MyDataResultItem fill them in after construction.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.WebRequests.MyData
{
    public class MyDataResultItemCommon : ResultItem
    {
        public MyDataResultItemCommon(string message, MessageVisibility visibility, string tag, string field, string code,
              ResultItemKindEnum? kind = null) : base(message, visibility, tag, field, code, kind)
        {
        }
        public MyDataResultItemCommon() : base() { }

        [ModelAttributesAPI]
        public string InvoiceUid { get; set; }

        [ModelAttributesAPI]
        public string InvoiceMark { get; set; }
    }
}
