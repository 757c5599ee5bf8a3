using System.Linq;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using Xunit;

namespace Core.Tests.MasterData;

[Collection("AnsiConsole")]
public class CustomerEditTests
{
    /// <summary>A Greek company customer of the sales side, with what the customer form requires of one.</summary>
    internal static Individual Company(string afm) => new Individual
    {
        CustomerType = CustomerTypeEnum.Corporate, Name = "Δοκιμή Α.Ε. " + afm, AFM = afm, Occupation = "Εμπόριο",
        Address = "Σταδίου 10", PostalCode = "10564", Area = "Αθήνα", CountryCode = 1, IsSales = true,
    };

    internal static Individual Saved(Individual c)
    {
        var r = Customers.Edit(new Provider<Individual>(c, 0));
        Assert.True(r.Finished, r.ErrorsToString);
        return c;
    }

    [Fact] // C32: a company customer is saved with its opening balance, as the customer form saves it; the same AFM again is refused
    public void Customer_IsSavedWithItsOpeningBalance_AndTheSameAfmIsRefused()
    {
        TestDb.Start();
        var c = Company("800123456");
        c.Amount = 12.5m;

        Saved(c);

        Assert.True(c.Code > 0);
        var balance = Configuration.conn.SelectLocalRecord("T_CustomersDebit", "cust_code = " + c.Code + " and invi_code is NULL", null);
        Assert.Equal(12.5m, System.Convert.ToDecimal(balance["tcud_debit"]));
        var again = Customers.Edit(new Provider<Individual>(Company("800123456"), 0));
        Assert.False(again.Finished);
        Assert.Equal("AFM", again.Items.Single().Tag);
    }

    [Fact] // a Greek AFM with a wrong check digit, and a company without address, are refused before anything is saved
    public void Customer_WithAWrongAfmCheckDigit_OrWithoutAddress_IsRefused()
    {
        TestDb.Start();
        var wrong = Customers.Edit(new Provider<Individual>(Company("800123457"), 0));
        var noaddress = Company("998877666");
        noaddress.Address = null;
        var missing = Customers.Edit(new Provider<Individual>(noaddress, 0));

        Assert.Equal("AFM", Assert.Single(wrong.Items).Tag);
        Assert.Equal("Address", Assert.Single(missing.Items).Tag);
        Assert.True(noaddress.Code <= 0);
    }
}
