/*
 * Sends a status-read command through DeviceApiClient to a LocalHttp device. SendCmd is answered
 * with result 0 and an empty description, and every other path with a description that holds the
 * status fields. The test checks that the two calls come in order, the command's data and headers,
 * and the status detail and device and fiscal flags read from that description.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using tornevo.Core;
using tornevo.Core.SignBox;
using Xunit;

namespace Core.Tests.POS;

[Collection("AnsiConsole")]
public class FiscalDeviceApiTests
{
    [Fact] // C26: a command goes to the fiscal device's HTTP API, its result is fetched and the device's status read
    public void SendCommand_PostsTheCommand_ThenReadsTheResultAndTheStatusBits()
    {
        ProgramSetup.Console();
        // The reply branches on the path, so the command and the result fetch get different
        // bodies.
        using var device = new LocalHttp((req, _) => req.Url.AbsolutePath == "/api/SendCmd"
            ? (200, "application/json", "{\"Response\":{\"Result\":0,\"Description\":\"\"}}")
            : (200, "application/json", "{\"Response\":{\"Result\":0,\"Description\":\"00/05/06/READY\"}}"));
        var client = new DeviceApiClient(Configuration.HttpClient) { DeviceUrl = device.Url };
        var request = new ReadDeviceStatusRequest();
        // PrepareRequestContent has to run before sending; the cmd.data it produces is checked in
        // the posted body below.
        request.PrepareRequestContent();

        var r = client.SendCommand<ReadDeviceStatusRequest, ReadDeviceStatusResponse>(request).GetAwaiter().GetResult();

        Assert.True(r.Finished, r.GetFirstError?.Message);
        Assert.Equal(new[] { "/api/SendCmd", "/api/GetResult" }, device.Requests.Select(x => x.path));
        var sent = device.Requests[0];
        Assert.Equal("?/", (string)JObject.Parse(sent.body)["cmd"]["data"]);
        // Only the Basic scheme is checked, not the encoded credentials after it.
        Assert.StartsWith("Basic ", sent.headers["Authorization"]);
        Assert.Equal("3.0", sent.headers["X-Version"]);
        Assert.Equal("READY", r.Object.StatusDetail);
        // These flags are read from the description returned by GetResult, since the SendCmd reply
        // carries an empty one.
        Assert.True(r.Object.DeviceStatus.DeviceBusy && r.Object.DeviceStatus.PaperEnd && !r.Object.DeviceStatus.SdDisconnected);
        Assert.True(r.Object.FiscalStatus.DayOpen && r.Object.FiscalStatus.SignatureOpen);
    }
}
