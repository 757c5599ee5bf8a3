using tornevo.Core;
using Xunit;

namespace Core.Tests.Licensing;

[Collection("AnsiConsole")]
public class ModulesAccessTests
{
    [Fact] // C57: the licensed edition (the licence's Mods) decides the modules; a missing one is refused with the edition named
    public void Init_EditionGatesModules()
    {
        Configuration.external_resource ??= tornevo.Core.API.Resource1.ResourceManager; // as the program's start sets it
        try
        {
            ModulesAccess.Init("Commercial");
            Assert.True(ModulesAccess.CheckArea(ModulesEnum.Purchases));
            Assert.Null(ModulesAccess.CheckModuleAccess(ModulesEnum.SalesMYF));
            Assert.False(ModulesAccess.CheckArea(ModulesEnum.PurchasesMYF));
            Assert.Contains(ModulesAccess.GetProductDescription(), ModulesAccess.CheckModuleAccess(ModulesEnum.ItemInventory).ToString());
            Assert.Equal("COMM", ModulesAccess.GetProductShortDescription());

            ModulesAccess.Init("Free");
            Assert.True(ModulesAccess.CheckArea(ModulesEnum.Sales));
            Assert.False(ModulesAccess.CheckArea(ModulesEnum.Purchases));

            ModulesAccess.Init(null, isdemo: true); // the unregistered start: every module to try
            Assert.True(ModulesAccess.CheckArea(ModulesEnum.ItemInventory));
        }
        finally { ModulesAccess.Init("Full"); }
    }
}
