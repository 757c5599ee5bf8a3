using tornevo.Core;
using Xunit;

namespace Core.Tests.POS;

[Collection("AnsiConsole")]
public class FiscalMessageTests
{
    [Fact] // C27: the fiscal box's key-exchange answer gives the MAC key and its check value (AlgoBoxManager pairing)
    public void Parse_ReadsTheKeysOfTheFiscalMessage()
    {
        ProgramSetup.Console();
        var r = FiscalMessageParser.Parse("K/ECR00001/CMAC_K:1ED9F7AE0B2509281BBC2DE38EF2A12B:CC5FFF");

        Assert.True(r.Finished);
        Assert.Equal(("K", "ECR00001", "1ED9F7AE0B2509281BBC2DE38EF2A12B", "CC5FFF"),
            (r.Object.MessageType, r.Object.DeviceId, r.Object.MacKey, r.Object.Checksum));
    }

    [Fact] // a message without the key part is an error on the result, not an exception
    public void Parse_WithoutTheKeyPart_IsAnError()
    {
        ProgramSetup.Console();
        var r = FiscalMessageParser.Parse("K/ECR00001");

        Assert.True(r.HasErrors);
        Assert.Null(r.Object);
    }
}
