using System.Linq;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using Xunit;

namespace Core.Tests.Record;

[Collection("AnsiConsole")]
public class ChannelTests
{
    [Fact] // C18: a voucher type goes to myDATA directly unless the options name a provider: then both channels are valid, the provider is used and its credentials are asked for
    public void Channel_IsDirect_UnlessTheOptionsNameAProvider()
    {
        TestDb.Start();
        var vt = ObjectLists.VoucherTypes.First(v => v.MyDataInvoiceType == InvoiceType.Item11);
        var option = Invoices.GetProviderOptionItem();
        var before = option.Value;

        Assert.Equal(MyDATAProviders.Provider_IAPR, Invoices.ChooseMyDATAProvider(vt, true));
        Assert.NotNull(Invoices.IsOtherMyDATAProvider(vt));                  // the form then checks the direct myDATA credentials
        try
        {
            option.SetValue(((int)MyDATAProviders.Provider_ParochosGR).ToString());   // the options screen's provider choice

            Assert.Equal(new[] { "Provider_IAPR", "Provider_ParochosGR" }, Invoices.GetValidMyDATAProviders(vt, true).Object.Select(p => p.Provider.ToString()));
            Assert.Equal(MyDATAProviders.Provider_ParochosGR, Invoices._GetMyDATAProvider(vt));
            Assert.Null(Invoices.IsOtherMyDATAProvider(vt));
        }
        finally { option.SetValue(before); }
    }
}
