/*
 * Decides which feature modules the running product may use and answers access checks against that
 * choice. Init must run first: it turns a product name, or the demo switch, into a combined
 * ModulesEnum flag value kept in a private static field, and it sets the public Product. CheckArea
 * and CheckModuleAccess then test requested modules against that stored value, and
 * CheckModuleAccess builds a message naming the product when access is denied.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils.Reflection;

namespace tornevo.Core;

public static class ModulesAccess
{
    private static ModulesEnum module;

    public static void Init(string mods, bool isdemo = false)
    {
        // Set before parsing, so a mods string that Enum.Parse rejects leaves every module open
        // and Product at its default of Full.
        module = ModulesEnum.All;
        if (isdemo)
        {
            module = ModulesEnum.Demo;
        }
        else
        {
            try
            {
                Product = (ProductsEnum) Enum.Parse(typeof(ProductsEnum), mods);
                // A parsed product that no case below names leaves m at None.
                var m = ModulesEnum.None;
                switch (Product)
                {
                    case ProductsEnum.Business:
                    case ProductsEnum.Full:
                        m = ModulesEnum.All;
                        break;

                    // Each product's set is built by OR-ing flags. For example, Commercial gets
                    // Purchases, Sales and SalesMYF, and CommercialMYF also adds PurchasesMYF.
                    case ProductsEnum.CommercialMYF:
                        m  = ModulesEnum.Purchases;
                        m |= ModulesEnum.PurchasesMYF;
                        m |= ModulesEnum.Sales;
                        m |= ModulesEnum.SalesMYF;
                        break;

                    case ProductsEnum.Commercial:
                        m  = ModulesEnum.Purchases;
                        m |= ModulesEnum.Sales;
                        m |= ModulesEnum.SalesMYF;
                        break;

                    case ProductsEnum.SalesMYF:
                        m  = ModulesEnum.Sales;
                        m |= ModulesEnum.SalesMYF;
                        break;

                    case ProductsEnum.Sales:
                    case ProductsEnum.Free:
                        m = ModulesEnum.Sales;
                        break;
                }

                module = m;
            }
            catch (Exception)
            {
                Log.WriteLine("mods value is unusable", true);
            }
        }
    }

    public static string GetProductDescription()
    {
        return ReflectionUtils.GetMemberDescription(Product, true);
    }

    public static string GetProductShortDescription(ProductsEnum? product = null)
    {
        return ReflectionUtils.GetMemberShortDescription(product ?? Product, false);
    }

    public static string CommonMissingModule_Message => string.Format(Resource1.AreasAccess_FeatureIsNotEnabledInProductX, GetProductDescription());

    public static bool CheckArea(ModulesEnum m)
    {
        // Holding All or Demo grants every module. Otherwise every bit of the requested flag must
        // be present in the stored value.
        return module.HasFlag(ModulesEnum.All) || module.HasFlag(ModulesEnum.Demo) || module.HasFlag(m);
    }

    public static ResultItem? CheckModuleAccess(ModulesEnum m, string? appendmessage = null)
    {
        var       can = CheckArea(m);
        // Returns null when access is allowed. A denial carries the common message with
        // appendmessage added after it, and a null appendmessage adds nothing.
        return !can ? new ResultItem(CommonMissingModule_Message + appendmessage) : null;
    }

    public static ProductsEnum Product = ProductsEnum.Full;
    public static readonly int FreeProduct_MaxNumberCustomers = 6;
}
