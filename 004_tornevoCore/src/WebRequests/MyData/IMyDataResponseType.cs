/*
 * Three nested response contracts: a status code, then raw request and response text with an
 * authentication code, then a typed request document.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.WebRequests.MyData
{
    public interface IMyDataResponseType : IResponseType
    {
        string MyDataRequestText { get; set; }
        string MyDataResponseText { get; set; }
        string GetAuthenticationCode { get; }
    }
    
    public interface IMyDataResponseType<T> : IMyDataResponseType
    {
        T GetRequestDoc { get; }
    }
    
    public interface IResponseType
    {
        string statusCode { get; }
    }
}
