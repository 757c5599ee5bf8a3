using System.Collections.Generic;
using System.Linq;
using Core.Tests.MasterData;
using tornevo.Core;
using tornevo.Core.API.Reports;
using tornevo.Core.ORM.ListViews;
using Xunit;

namespace Core.Tests.Reports;

[Collection("AnsiConsole")]
public class CustomerBalancesReportTests
{
    static List<CustomerBalancesDataObject> Shown(ActivityEnum activity)
    {
        var report = new DaltaVio.DX.Modules.Reports.CustomerBalancesReport { ZeroBalances = true };
        return (List<CustomerBalancesDataObject>)report.CreateBindingList(ListView.PrepareResult(report.GetData(null, null, activity), report, activity));
    }

    [Fact] // C39: the sales customer balances report reads the sales customers with their balances (the opening one is the balance before the period)
    public void SalesCustomerBalances_ListTheSalesCustomersWithTheOpeningBalance()
    {
        TestDb.Start();
        var owing = CustomerEditTests.Company("800456785");
        owing.Amount = 40m;                 // a whole amount: stored as an integer by the SQL CE stand-in
        CustomerEditTests.Saved(owing);

        var sales = Shown(ActivityEnum.Sales);

        var row = sales.Single(p => p.Code == owing.Code);
        Assert.Equal((40m, 0m, owing.AFM), (row.CustomerBalancesAmountPrevious, row.CustomerBalancesAmount, row.AFM));
        Assert.DoesNotContain(Shown(ActivityEnum.Purchases), p => p.Code == owing.Code);
    }
}
