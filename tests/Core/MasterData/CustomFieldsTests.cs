using System.Linq;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using Xunit;
using static Core.Tests.Invoicing.InvoiceTotalsTests;

namespace Core.Tests.MasterData;

[Collection("AnsiConsole")]
public class CustomFieldsTests
{
    static CustomField Field(string name) => Configuration.conn.ORMObject<CustomField>(where: $"cufi_name = '{name}'", nocache: true);

    [Fact] // C36: a custom field of the customers is created, renamed and removed, as the custom-field dialog does
    public void CustomField_IsCreated_Renamed_AndRemoved()
    {
        TestDb.Start();

        var created = CustomFields.Create("Αρ. μέλους", "customers", null, CustomFieldsTypesEnum.Text, false, CustomFieldsListTypesEnum.SingleField);
        Assert.True(created.Finished, created.ErrorsToString);
        var cf = Field("Αρ. μέλους");
        Assert.Equal("customers", cf.cufi_entity);

        var renamed = CustomFields.Edit(cf.Code, "Αριθμός μέλους", true);
        Assert.True(renamed.Finished, renamed.ErrorsToString);
        Assert.True(Field("Αριθμός μέλους").cufi_required);

        var removed = CustomFields.Remove(cf.Code, null);
        Assert.True(removed.Finished, removed.ErrorsToString);
        Assert.Null(Field("Αριθμός μέλους"));
    }

    [Fact] // a second field of the same entity with the same name is refused
    public void SameName_InTheSameEntity_IsRefused()
    {
        TestDb.Start();
        Assert.True(CustomFields.Create("Χρώμα", "items", null, CustomFieldsTypesEnum.Text, false, CustomFieldsListTypesEnum.SingleField).Finished);
        tornevo.Core.PersistentData.CommonLists.ResetCustomFields();     // as the custom-fields screen does after a change

        Assert.True(CustomFields.Create("Χρώμα", "items", null, CustomFieldsTypesEnum.Text, false, CustomFieldsListTypesEnum.SingleField).HasErrors);
    }

    [Fact] // a field added from an invoice is offered to the next invoice of its voucher type (to no other), takes a value, and the value is saved
    public void InvoiceField_IsOfferedToTheNextInvoiceOfItsType_AndItsValueIsSaved()
    {
        TestDb.Start();
        Assert.True(CustomFields.Create("Αρ. παραγγελίας", "invoices", Sales(InvoiceType.Item11), CustomFieldsTypesEnum.Text, false, CustomFieldsListTypesEnum.SingleField).Finished);
        tornevo.Core.PersistentData.CommonLists.ResetCustomFields();     // as the custom-fields panel does after a change

        var customer = CustomerEditTests.Saved(CustomerEditTests.Company("800123468"));
        var inv = Sales(InvoiceType.Item11, Line(1, 10, 0.24m));
        (inv.CustomerCode, inv.Billto) = (customer.Code, customer.Address);
        Assert.Contains(inv.GetAllowedCustomFieldsForRecord("invoices"), f => f.cufi_name == "Αρ. παραγγελίας");
        Assert.DoesNotContain(Sales(InvoiceType.Item21).GetAllowedCustomFieldsForRecord("invoices") ?? new CustomField[0], f => f.cufi_name == "Αρ. παραγγελίας");

        inv.SetCustomFieldValue("Αρ. παραγγελίας", "ΠΑΡ-7");
        var r = Invoices.Edit(new Provider<Invoice>(inv, 0));

        Assert.True(r.Finished, r.ErrorsToString);
        Assert.Equal("ΠΑΡ-7", Configuration.conn.ORMObject<Invoice>("invi_code = " + inv.Code, nocache: true).GetCustomFieldValue("Αρ. παραγγελίας"));
    }

    [Fact] // a field added from the item form is offered to items, takes a value, and the value is saved and read back with the item
    public void ItemField_IsOfferedToItems_AndItsValueIsSaved()
    {
        TestDb.Start();
        Assert.True(CustomFields.Create("Μέγεθος", "items", null, CustomFieldsTypesEnum.Text, false, CustomFieldsListTypesEnum.SingleField).Finished);
        tornevo.Core.PersistentData.CommonLists.ResetCustomFields();     // as the custom-fields panel does after a change

        var item = new Item { Visible = true, IsSales = true, CodeName = "ΠΡΣ-1", Description = "Είδος ΠΡΣ-1", CategoryBooks = 224,
            IncludeinInvoices = tornevo.Core.PersistentData.ObjectLists.VoucherTypes.First(v => v.MyDataInvoiceType == InvoiceType.Item11).lval_code.ToString() };
        Assert.Contains(item.GetAllowedCustomFieldsForRecord("items"), f => f.cufi_name == "Μέγεθος");

        item.SetCustomFieldValue("Μέγεθος", "XL");
        var r = Items.Edit(new Provider<Item>(item, 0), false);

        Assert.True(r.Finished, r.ErrorsToString);
        Assert.Equal("XL", Configuration.conn.ORMObject<Item>("item_code = " + item.Code, nocache: true).GetCustomFieldValue("Μέγεθος"));
    }
}
