/*
 * Tests the AADE digital delivery note service against a LocalHttp server on this machine that
 * gives each request the same fixed myDATA XML answer. The requests it records are then checked.
 * The last test instead records a 9.3 delivery note on the test database, using the record tests'
 * helpers.
 */
using System.Linq;
using System.Xml.Linq;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.External.AADE.DDN;
using tornevo.Core.Services.AADE.DigitalDeliveryNote;
using tornevo.Core.Services.AADE.DigitalDeliveryNote.Integration;
using Xunit;
using Core.Tests.MasterData;
using Core.Tests.Record;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using static Core.Tests.Invoicing.InvoiceTotalsTests;

namespace Core.Tests.AADE;

[Collection("AnsiConsole")]
public class DeliveryNoteTests
{
    /// <summary>
    /// The API is set to the testing stage and its development endpoint is pointed at the local
    /// server plus "myDATA", so calls arrive at paths such as /myDATA/RegisterTransfer.
    /// </summary>
    static DigitalDeliveryNoteService Service(LocalHttp aade) =>
        new DigitalDeliveryNoteService(new AADEDigitalDeliveryNoteAPI(
            new DeliveryNoteConfiguration("demo-user", "demo-key", StageEnum.Testing) { AADEDevelopmentEndpoint = aade.Url + "myDATA" }));

    [Fact] // C29: a delivery note's transfer is registered at AADE (XML with the QR and the vehicle) and its transfer mark read
    public void RegisterTransfer_PostsTheTransfer_AndReadsTheMark()
    {
        ProgramSetup.Console();
        // The handler ignores the request and always answers 200 with a Success response that
        // carries a transfer mark.
        using var aade = new LocalHttp((_, _) => (200, "application/xml",
            "<ResponseDoc><response><index>1</index><statusCode>Success</statusCode><transferMark>400000000000051</transferMark></response></ResponseDoc>"));

        var r = Service(aade).RegisterTransfer(new RegisterTransferData
        {
            QrUrl = "https://mydata.example/qr/ABC", VehicleNumber = "ΙΚΑ1234", TransportType = 1, CarrierVatNumber = "094014201",
        }).GetAwaiter().GetResult();

        Assert.True(r.Finished, r.GetFirstError?.Message);
        var request = Assert.Single(aade.Requests);
        Assert.Equal("POST", request.method);
        Assert.StartsWith("/myDATA/RegisterTransfer", request.path);
        Assert.Equal("demo-user", request.headers["aade-user-id"]);
        // ToDictionary throws on a repeated key, so this check works only while each element name
        // appears once in the sent XML.
        var sent = XDocument.Parse(request.body).Descendants().ToDictionary(e => e.Name.LocalName, e => e.Value, System.StringComparer.Ordinal);
        Assert.Equal("https://mydata.example/qr/ABC", sent["qrUrl"]);
        Assert.Equal("ΙΚΑ1234", sent["vehicleNumber"]);
        // The mark is read from the answer as a long, and a successful answer marks the transfer
        // as synced.
        Assert.Equal((400000000000051L, true), (r.Object.TransferMark, r.Object.IsSyncedWithAADE));
    }

    [Fact] // AADE's rejection: each error of the answer becomes an error with its code
    public void RejectedTransfer_GivesTheErrorsOfTheAnswer()
    {
        ProgramSetup.Console();
        // The HTTP status is still 200, so the rejection has to be found from the statusCode and
        // the errors in the body.
        using var aade = new LocalHttp((_, _) => (200, "application/xml",
            "<ResponseDoc><response><index>1</index><statusCode>ValidationError</statusCode><errors><error><message>Unknown QR</message><code>312</code></error></errors></response></ResponseDoc>"));

        var r = Service(aade).RegisterTransfer(new RegisterTransferData { QrUrl = "q", VehicleNumber = "v", TransportType = 2, CarrierVatNumber = "1" }).GetAwaiter().GetResult();

        Assert.True(r.HasErrors);
        Assert.Contains(r.Items, x => x.Message == "Unknown QR" && x.Code == "312");
        Assert.False(r.Object.IsSyncedWithAADE);
    }

    [Fact] // a delivery note (9.3: no self-pricing rule of myDATA) with its move purpose is recorded as the invoice form records it
    public void DeliveryNote_WithItsMovePurpose_IsRecorded()
    {
        TestDb.Start();
        var note = RecordTests.Draft("200000608", Line(2, 25, 0.24m));
        // The voucher type is the first one whose myDATA type is 9.3.
        note.VoucherType = ObjectLists.VoucherTypes.First(v => v.MyDataInvoiceType == InvoiceType.Item93).Code;
        (note.IsNotDeliveryNote, note.ShippingPurpose) = (false, ObjectLists.ListOfValues.First(x => x.Type == "shipping_purpose").Code);
        note.Items[0].UnitMeasurementCode = ObjectLists.ListOfValues.First(x => x.Type == "unitmeasurement").Code;

        var (r, _) = RecordTests.Record(note);

        Assert.True(r.Finished, r.ErrorsToString);
        // The note is reloaded from the store, so the check reads the stored IsFinal flag and not
        // the object still in memory.
        Assert.True(RecordTests.Reloaded(note).IsFinal);
    }
}
