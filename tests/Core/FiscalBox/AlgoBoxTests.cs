using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using tornevo.Core;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.SignBox;
using tornevo.Core.SignBox.AlgoBox;
using Xunit;

namespace Core.Tests.FiscalBox;

[Collection("AnsiConsole")]
public class AlgoBoxTests
{
    const string Refused = "AlgoBox: no fiscal box answers at 127.0.0.1.";   // the vendor driver's answer without a box

    [Fact] // C24: the box screen's discover probes the address typed there through the driver and the box's device API
    public void CheckStatus_ProbesTheBoxAddress_AndKeepsTheDriversAnswer()
    {
        TestDb.Start();
        using var device = new LocalHttp((_, _) => (200, "application/json", "{\"Response\":{\"Result\":0,\"Description\":\"\"}}"));
        var box = SignBox.CreateSignBox(AlgoBox.Name, Configuration.startup_dir);
        foreach (var e in new[] { nameof(SignBox.ConnectionAttempting), nameof(SignBox.ConnectionAttempted) })   // no box screen is open:
            typeof(SignBox).GetField(e, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);       // an earlier test's main window is gone

        box.CheckStatus(true, new Uri(device.Url).Authority);

        Assert.Equal(BoxStatusEnum.DISCONNECTED, box.BoxStatus);
        Assert.Equal(Refused, box.BoxError);
        var attempt = SignBox.AttemptedHosts.Last();
        Assert.Equal(("127.0.0.1", false, (short)-1), (attempt.IP, attempt.Connected, attempt.Result));
        Assert.True(SpinWait.SpinUntil(() => device.Requests.Count > 0, 10000));   // GSIS settings read (not awaited)
        Assert.Equal("/api/SendCmd", device.Requests[0].path);
    }

    [Fact] // C24: an invoice is signed on the box (AlgoBoxDoc.SendInvoice): the file goes to the driver, whose refusal is the box's error
    public void SignInvoice_WritesTheInvoiceFile_AndKeepsTheDriversRefusal()
    {
        ProgramSetup.Console();
        var box = (SignBox<AlgoBox>)SignBox.CreateSignBox(AlgoBox.Name, Configuration.startup_dir);
        box.ComPort = "127.0.0.1";                  // as CheckStatus leaves a box it found
        var doc = new Doc { InputFilename = Path.GetTempFileName(), InvoiceDetails = new InvoiceDetails { InvoiceType = 1 } };

        var r = box.SignInvoice(doc, new Invoice());

        Assert.Equal(Refused, r.GetFirstError.Message);
        Assert.Equal((Refused, (short)-1), (box.BoxError, box.BoxErrorWarningNumber));   // what the invoice screen shows
        Assert.Contains("InvoiceDetails", File.ReadAllText(doc.InputFilename));
    }

    [Fact] // a serial port of the program's scan (com1..com10) reaches the driver as a port, not as a bad IP address
    public void ConnectDevice_OnASerialPort_AsksTheDriver()
    {
        ProgramSetup.Console();

        var r = new AlgoBox().ConnectDevice("com3");

        Assert.Equal(("com3", false), (r.Object.Port, r.Object.Connected));
        Assert.Equal("AlgoBox: no fiscal box answers at com3.", r.GetFirstError.Message);
    }

    [Fact] // C24 POS signing: a box that was found and then refuses the manager's connection gives the driver's error and code
    public void SignInvoicePOS_WhenTheBoxRefusesTheManager_ReturnsTheDriversError()
    {
        ProgramSetup.Console();
        var box = (SignBox<AlgoBox>)SignBox.CreateSignBox(AlgoBox.Name, Configuration.startup_dir);
        box.ComPort = "127.0.0.1";                  // as CheckStatus leaves a box it found
        var doc = new Doc { InputFilename = Path.GetTempFileName(), InvoiceDetails = new InvoiceDetails { InvoiceType = 1 } };

        var r = box.SignInvoicePOS(doc, new Invoice(), new POSTerminal { TerminalId = "T1" }, tornevo.Core.API.TransmissionTypes.IssueInvoice)
            .GetAwaiter().GetResult();

        Assert.Null(r.Object);
        Assert.Equal((Refused, "-1"), (r.GetFirstError.Message, r.GetFirstError.Code));
    }

    [Fact] // the manager's token, pairing and close-day calls need a connected box
    public void Manager_WithoutAConnectedBox_IssuesNoToken()
    {
        ProgramSetup.Console();
        var manager = new AlgoBoxManager();

        var connect = manager.ConnectDevice();
        var token = manager.IssueToken(new tornevo.Core.ProviderService.NSPs.Raiffeisen.Box.TokenRequest { DocumentGuid = "g1", TerminalId = "T1" })
            .GetAwaiter().GetResult();

        Assert.Equal("Fiscal box IP address is not set.", connect.GetFirstError.Message);
        Assert.StartsWith("Fiscal box IP address is not set.", token.GetFirstError.Message);
        Assert.Null(token.Object);
    }
}
