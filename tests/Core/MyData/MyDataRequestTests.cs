/*
 * Runs the myDATA client against local HTTP servers that return fixed XML. The first class writes
 * demo credentials to the settings file and reads them back. It checks the RequestDocs calls: the
 * GET path and query, the two auth headers, the parsed marks and cancellation, and the mark the
 * status check keeps. The second class sends invoices with credentials passed in directly. It
 * checks the posted XML, the mark of the accepted response, the per-invoice error of the rejected
 * one, and that a 401 answer becomes a technical error with its status code.
 */
using System.Linq;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.WebRequests.MyData;
using Xunit;
using MyDataInvoices = tornevo.Core.API.mydata.Invoices;

namespace Core.Tests.MyData;

[Collection("AnsiConsole")]
public class MyDataRequestTests
{
    const string Ns = "http://www.aade.gr/myDATA/invoice/v1.0";

    // myDATA's answer to RequestDocs: two documents issued by others and one cancellation.
    static readonly string RequestedDocs = $"<?xml version=\"1.0\" encoding=\"utf-8\"?><RequestedDoc xmlns=\"{Ns}\">" +
        "<invoicesDoc><invoice><uid>A1</uid><mark>400000000000011</mark></invoice><invoice><uid>A2</uid><mark>400000000000017</mark></invoice></invoicesDoc>" +
        "<cancelledInvoicesDoc><cancelledInvoice><invoiceMark>400000000000011</invoiceMark><cancellationMark>400000000000020</cancellationMark></cancelledInvoice></cancelledInvoicesDoc>" +
        "</RequestedDoc>";

    /// <summary>
    /// Each call creates a new server, so each test disposes its own server and sees only its own
    /// requests.
    /// </summary>
    static LocalHttp Aade() => new LocalHttp((_, _) => (200, "application/xml", RequestedDocs));

    /// <summary>
    /// The calls under test are expected to read this file; mydataurl points them at the local
    /// server.
    /// </summary>
    static void StoreCredentials(string url) =>
        CommonAPI.WriteJsonSettings(new Dict { ["userid"] = "demo-user", ["secretkey"] = "demo-key", ["mydataurl"] = url }, MyDataRequest.myDATACredentialsFilename);

    [Fact] // C14: the myDATA credentials are read from the settings file and the service is asked for documents
    public void ServiceStatus_UsesTheStoredCredentials_AndKeepsTheHighestMark()
    {
        TestDb.Start();
        using var aade = Aade();
        StoreCredentials(aade.Url + "myDATA");

        var creds = MyDataRequest.GetmyDATACredentials();
        Assert.True(creds.Finished, creds.GetFirstError?.Message);
        var r = MyDataRequest.TestServiceStatus(creds.Object, null).GetAwaiter().GetResult();

        Assert.True(r.Finished, r.GetFirstError?.Message);
        var request = Assert.Single(aade.Requests);
        // mark=0 asks for documents from the start; the status check sends no dateFrom.
        Assert.Equal(("GET", "/myDATA/RequestDocs?mark=0"), (request.method, request.path));
        Assert.Equal("demo-user", request.headers["aade-user-id"]);
        Assert.Equal("demo-key", request.headers["Ocp-Apim-Subscription-Key"]);
        // The answer holds marks ...011 and ...017 and cancellation mark ...020; the last item's
        // tag is ...017, the highest invoice mark, not the cancellation's.
        Assert.Equal("400000000000017", r.Items.Last().Tag);
    }

    [Fact] // C13: documents issued by others are fetched from myDATA, from a date, and read
    public void DocsFromOthers_AreFetchedAndRead()
    {
        TestDb.Start();
        using var aade = Aade();
        StoreCredentials(aade.Url + "myDATA");

        var r = MyDataInvoices.RequestdDocsFromOthers("0", new System.DateTime(2024, 3, 5)).GetAwaiter().GetResult();

        Assert.True(r.Finished, r.GetFirstError?.Message);
        // The date goes out as day/month/year, 5 March 2024 as 05/03/2024, with the slashes
        // escaped as %2F.
        Assert.Equal("/myDATA/RequestDocs?mark=0&dateFrom=05%2F03%2F2024", Assert.Single(aade.Requests).path);
        // Marks are read as long, because values such as 400000000000011 are beyond the range of
        // int.
        Assert.Equal(new long[] { 400000000000011, 400000000000017 }, r.Object.invoicesDoc.invoice.Select(x => x.mark));
        Assert.Equal(400000000000020, r.Object.cancelledInvoicesDoc.cancelledInvoice.Single().cancellationMark);
    }
}

[Collection("AnsiConsole")]
public class MyDataSendTests
{
    /// <summary>
    /// Only the header is filled, because the test reads back nothing but the aa values from the
    /// posted XML.
    /// </summary>
    static AadeBookInvoiceType Invoice(string aa) => new AadeBookInvoiceType
    {
        invoiceHeader = new InvoiceHeaderType { series = "A", aa = aa, issueDate = new System.DateTime(2024, 3, 5), invoiceType = InvoiceType.Item11 },
    };

    [Fact] // C12: invoices are sent to myDATA; the mark of an accepted one and the errors of a rejected one come back
    public void SendInvoices_PostsTheDocument_AndReadsMarksAndErrors()
    {
        TestDb.Start();
        const string answer = "<?xml version=\"1.0\" encoding=\"utf-8\"?><ResponseDoc>" +
            "<response><index>1</index><invoiceUid>UID1</invoiceUid><invoiceMark>400000000000031</invoiceMark><statusCode>Success</statusCode></response>" +
            "<response><index>2</index><statusCode>ValidationError</statusCode><errors><error><message>Invalid  VAT\n category</message><code>203</code></error></errors></response>" +
            "</ResponseDoc>";
        using var aade = new LocalHttp((_, _) => (200, "application/xml", answer));
        var creds = new MyDataCredentials("demo-user", "demo-key", aade.Url + "myDATA");

        var r = MyDataRequest.SendInvoices(new InvoicesDoc { invoice = new[] { Invoice("101"), Invoice("102") } }, creds: creds).GetAwaiter().GetResult();

        var request = Assert.Single(aade.Requests);
        Assert.Equal(("POST", "/myDATA/SendInvoices"), (request.method, request.path));
        // Elements are matched by local name, so the check holds whatever namespace the serializer
        // writes.
        Assert.Equal(new[] { "101", "102" }, System.Xml.Linq.XDocument.Parse(request.body).Descendants().Where(e => e.Name.LocalName == "aa").Select(e => e.Value));
        Assert.Equal(400000000000031, r.Object.response[0].invoiceMark);
        Assert.True(r.HasErrors);
        // The rejected response, index 2, becomes one MyDataResultItem; its message "Invalid
        // VAT\n category" is expected with the double space and line break collapsed into "Invalid
        // VAT category".
        var error = r.Items.OfType<MyDataResultItem>().Single();
        Assert.Equal(("203", "Invalid VAT category", 2), (error.Code, error.Message, error.Index));
    }

    [Fact] // a refused key (401) is a technical error of the send, shown with the 401 text
    public void RefusedKey_IsATechnicalError()
    {
        TestDb.Start();
        // The 401 body is JSON, while the successful answers in these tests are XML.
        using var aade = new LocalHttp((_, _) => (401, "application/json", "{\"statusCode\":401,\"message\":\"Access denied\"}"));

        var r = MyDataRequest.SendInvoices(new InvoicesDoc { invoice = new[] { Invoice("103") } }, creds: new MyDataCredentials("u", "wrong", aade.Url + "myDATA")).GetAwaiter().GetResult();

        Assert.True(r.HasErrors);
        // GetTechnicalError takes the HTTP failure out of the result together with its status
        // code; GetTechnicalErrorMessage turns it into text that begins with the 401 resource
        // string.
        var technical = MyDataRequest.GetTechnicalError(r);
        Assert.Equal(System.Net.HttpStatusCode.Unauthorized, technical.StatusCode);
        Assert.StartsWith(Resource1.MyData_TechnicalError_401, MyDataRequest.GetTechnicalErrorMessage(technical));
    }
}
