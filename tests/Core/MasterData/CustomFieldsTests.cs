using System.Linq;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using Xunit;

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
}
