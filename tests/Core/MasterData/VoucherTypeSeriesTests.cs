using System.Linq;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using Xunit;

namespace Core.Tests.MasterData;

[Collection("AnsiConsole")]
public class VoucherTypeSeriesTests
{
    static VoucherTypeSeries Series(VoucherType vt, string name, SeriesSourceTypeEnum source = SeriesSourceTypeEnum.Owners) =>
        new VoucherTypeSeries { Code = -1, VoucherTypeCode = vt.Code, Name = name, SourceType = source, Visible = true };

    [Fact] // C35: an owner's series is added to a voucher type as the series screen saves it; the reloaded voucher type lists it
    public void Series_IsSaved_AndTheReloadedVoucherTypeListsIt()
    {
        TestDb.Start();
        var vt = ObjectLists.VoucherTypes.First(v => v.MyDataInvoiceType == InvoiceType.Item11);

        var r = VoucherTypeSeriesAPI.Edit(new[] { Series(vt, "Β") });

        Assert.True(r.Finished, r.ErrorsToString);
        ObjectLists.ResetVoucherTypes();                              // as VoucherTypeSeriesView_UI.SaveData
        var series = Assert.Single(ObjectLists.GetVoucherType(vt.Code).Series, s => s.Name == "Β");
        Assert.Equal(VoucherTypeSeries.InitStartNumber, series.StartNumber);
    }

    [Fact] // owner series names are up to 5 letters or digits, start numbers digits only; third-party series need a machine-signed type
    public void Series_RulesOfNameStartNumberAndSource()
    {
        TestDb.Start();
        var vt = ObjectLists.VoucherTypes.First(v => !v.HasMachine);
        var badnumber = Series(vt, "Γ");
        badnumber.StartNumber = "12α";

        Assert.Equal("Name", VoucherTypeSeriesAPI.Edit(new[] { Series(vt, "ΑΒ-1") }).Items.Single().Field);
        Assert.Equal("StartNumber", VoucherTypeSeriesAPI.Edit(new[] { badnumber }).Items.Single().Field);
        Assert.False(VoucherTypeSeriesAPI.Edit(new[] { Series(vt, "Χ", SeriesSourceTypeEnum.ThirdParty) }).Finished);
        Assert.True(badnumber.Code <= 0);
    }
}
