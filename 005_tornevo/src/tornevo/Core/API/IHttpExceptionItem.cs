#pragma warning disable CS0109 // Member does not hide an inherited member; new keyword is not required

using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using System.Net;
using System.Text.Json.Serialization;
using System.Transactions;

namespace tornevo.Core.API;

/// <summary>
/// Carries HTTP failure details. The second setter copies them from another item.
/// </summary>
public interface IHttpExceptionItem
{
	new HttpStatusCode? StatusCode { get; set; }
	DateTime TimeStamp { get; set; }
	string ReasonPhrase { get; set; }
	Dict MessageValues { get; set; }
	string Source { get; set; }
	string Code { get; set; }
	string Message2 { get; set; }
	new ResultItemKindEnum Kind { get; set; }
	void SetHttpResultItem(string source, string reasonPhrase, HttpStatusCode? statusCode, string message, DateTime TimeStamp);
	void SetHttpResultItem(IHttpExceptionItem other);
}
