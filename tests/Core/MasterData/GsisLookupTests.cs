/*
 * Points the GSIS registry address in the program's settings at a local HTTP server that returns a
 * fixed SOAP answer, then calls the AFM lookup. The test checks how the registry record becomes a
 * customer: its type, split name, address with street number, postal data, main activity and
 * status. The settings value is swapped before the call and restored in finally, so later tests
 * see the real address again.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using Xunit;

namespace Core.Tests.MasterData;

[Collection("AnsiConsole")]
public class GsisLookupTests
{
    /// <summary>
    /// The response element is declared in this namespace; its inner records switch back to the
    /// empty namespace with xmlns="".
    /// </summary>
    const string Ns = "http://gr/gsis/rgwspublic/RgWsPublic.wsdl";

    // The registry's SOAP answer for a natural person with a main activity (kind 1) and a secondary one.
    static readonly string Answer = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
        "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
        $"<rgWsPublicAfmMethodResponse xmlns=\"{Ns}\">" +
        "<RgWsPublicBasicRt_out xmlns=\"\"><afm>123456783</afm><doy>1104</doy><onomasia>ΠΑΠΑΔΟΠΟΥΛΟΣ  ΝΙΚΟΛΑΟΣ ΓΕΩΡΓΙΟΣ</onomasia>" +
        "<deactivationFlag>1</deactivationFlag><postalAddress>ΣΤΑΔΙΟΥ</postalAddress><postalAddressNo>10</postalAddressNo>" +
        "<postalZipCode>10564</postalZipCode><postalAreaDescription>ΑΘΗΝΑ</postalAreaDescription><INiFlagDescr>ΦΠ</INiFlagDescr>" +
        "<firmFlagDescr>ΕΠΙΤΗΔΕΥΜΑΤΙΑΣ</firmFlagDescr></RgWsPublicBasicRt_out>" +
        "<arrayOfRgWsPublicFirmActRt_out xmlns=\"\">" +
        "<RgWsPublicFirmActRtUser><firmActCode>47111000</firmActCode><firmActDescr>ΛΙΑΝΙΚΟ ΕΜΠΟΡΙΟ</firmActDescr><firmActKind>1</firmActKind></RgWsPublicFirmActRtUser>" +
        "<RgWsPublicFirmActRtUser><firmActCode>56101101</firmActCode><firmActDescr>ΕΣΤΙΑΤΟΡΙΟ</firmActDescr><firmActKind>2</firmActKind></RgWsPublicFirmActRtUser>" +
        "</arrayOfRgWsPublicFirmActRt_out><pCallSeqId_out xmlns=\"\">7</pCallSeqId_out><pErrorRec_out xmlns=\"\"><errorCode/></pErrorRec_out>" +
        "</rgWsPublicAfmMethodResponse></soap:Body></soap:Envelope>";

    [Fact] // C30: an AFM is looked up at the GSIS registry (its address from the settings) and becomes a customer
    public void CallGsis_MapsTheRegistryRecordToACustomer()
    {
        TestDb.Start();
        using var gsis = new LocalHttp((_, _) => (200, "text/xml; charset=utf-8", Answer));
        var settings = tornevo.Core.Properties.Settings.Default;
        var address = settings.tornevo_Core_gr_gsis_www1_RgWsPublic;
        // The indexer writes the same setting the property above reads, by its string name, so the
        // lookup is sent to the local server.
        settings["tornevo_Core_gr_gsis_www1_RgWsPublic"] = gsis.Url + "webtax2/wsgsis/RgWsPublic/RgWsPublicPort";
        try
        {
            var r = CustomersGsis.CallGsis("123456783", "user", "pass");

            Assert.True(r.Finished, r.ErrorsToString);
            // Only the operation name is checked in the posted SOAP body.
            Assert.Contains("rgWsPublicAfmMethod", Assert.Single(gsis.Requests).body);
            var c = r.Object;
            // The onomasia value "ΠΑΠΑΔΟΠΟΥΛΟΣ  ΝΙΚΟΛΑΟΣ ΓΕΩΡΓΙΟΣ" is expected to split into
            // LastName "ΠΑΠΑΔΟΠΟΥΛΟΣ" and FirstName "ΝΙΚΟΛΑΟΣ"; the double space and the third
            // word reach neither.
            Assert.Equal((CustomerTypeEnum.Individual_Corporate, "ΠΑΠΑΔΟΠΟΥΛΟΣ", "ΝΙΚΟΛΑΟΣ"), (c.CustomerType, c.LastName, c.FirstName));
            // Address joins postalAddress "ΣΤΑΔΙΟΥ" and postalAddressNo "10" with one space.
            Assert.Equal(("ΣΤΑΔΙΟΥ 10", "10564", "ΑΘΗΝΑ"), (c.Address, c.PostalCode, c.Area));
            // Only the activity with firmActKind 1 fills Occupation and Activity; the kind-2 entry
            // 56101101 is passed over.
            Assert.Equal(("ΛΙΑΝΙΚΟ ΕΜΠΟΡΙΟ", "47111000"), (c.Occupation, c.Activity));
            // With deactivationFlag 1 in the answer, the customer is expected not to be marked
            // deactivated and its registry status to be Active.
            Assert.False(c.IsDeactivatedAFM);
            Assert.Equal(CustomerStatusEnum.Active, c.StatusByGsis);
        }
        finally { settings["tornevo_Core_gr_gsis_www1_RgWsPublic"] = address; }
    }
}
