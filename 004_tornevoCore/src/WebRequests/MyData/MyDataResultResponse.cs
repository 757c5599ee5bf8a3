/*
 * A myDATA result whose payload is a ResponseType; without an explicit kind it is tagged
 * myDATA_SendInvoices.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.WebRequests.MyData
{
    public class MyDataResultResponse : MyDataResult<ResponseType>
    {
        public MyDataResultResponse() : base(InvRequestKind.myDATA_SendInvoices) { }

        public MyDataResultResponse(InvRequestKind? requestkind) : base(requestkind)
        {

        }
    }


}
