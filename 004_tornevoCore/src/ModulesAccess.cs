/*
 * Holds the process-wide product and module flags that gate features. Init turns a product name
 * into Product and maps it to a set of ModulesEnum flags kept in module. CheckArea and
 * CheckModuleAccess then test requested flags against that set, and CheckModuleAccess turns a
 * denial into a ResultItem built from the product's description. Init should run before any check,
 * because module otherwise starts at the default enum value.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using System;
using System.Runtime.CompilerServices;
using static tornevo.Core.ORM.Model.Item;
using static tornevo.Core.ORM.Model.VoucherType;

namespace tornevo.Core
{
    public static class ModulesAccess
    {
        public static ProductsEnum Product = ProductsEnum.Full;
        private static ModulesEnum module;
        public static readonly int FreeProduct_MaxNumberCustomers = 6;

        /// <summary>
        /// Demo mode returns before mods is read and leaves Product unchanged. Enum.Parse here is
        /// case-sensitive and throws on a null or unknown name. The catch only logs, so Product
        /// keeps its earlier value and module keeps the All set on entry.
        /// </summary>
        public static void Init(string mods, bool isdemo = false)
        {
            module = ModulesEnum.All;
            if (isdemo)
            {
                module = ModulesEnum.Demo;
                return;
            }

            try
            {
                Product = (ProductsEnum)Enum.Parse(typeof(ProductsEnum), mods);

                ModulesEnum m = ModulesEnum.None;

                // Any product not listed below leaves m at None.
                switch (Product)
                {
                    case ProductsEnum.Business:
                    case ProductsEnum.Full:
                        m = ModulesEnum.All;
                        break;
                    case ProductsEnum.CommercialMYF:
                        m = ModulesEnum.Purchases | ModulesEnum.PurchasesMYF
                            | ModulesEnum.Sales | ModulesEnum.SalesMYF;
                        break;
                    case ProductsEnum.Commercial:
                        m = ModulesEnum.Purchases | ModulesEnum.Sales | ModulesEnum.SalesMYF;
                        break;
                    case ProductsEnum.SalesMYF:
                        m = ModulesEnum.Sales | ModulesEnum.SalesMYF;
                        break;
                    case ProductsEnum.Free:
                    case ProductsEnum.Sales:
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

        public static string GetProductDescription()
        {
            return (Product).GetMemberDescription(true);
        }

        public static string GetProductShortDescription(ProductsEnum? product = null)
        {
            return ((product ?? Product)).GetMemberShortDescription(false);
        }

        public static string CommonMissingModule_Message
        {
            get
            {
                return String.Format(Resource1.AreasAccess_FeatureIsNotEnabledInProductX, GetProductDescription());
            }
        }

        /// <summary>
        /// All or Demo in module grants every area. Otherwise every bit of m must be present, so
        /// under Commercial, CheckArea(ModulesEnum.Sales) is true.
        /// </summary>
        public static bool CheckArea(ModulesEnum m)
        {
            if ((module.HasFlag(ModulesEnum.All)) || (module.HasFlag(ModulesEnum.Demo)))
            {
                return true;
            }
            else
            {
                return module.HasFlag(m);
            }
        }

        /// <summary>
        /// Returns null when access is allowed. Otherwise it returns a ResultItem whose text is
        /// CommonMissingModule_Message followed by appendmessage, and a null appendmessage adds
        /// nothing.
        /// </summary>
        public static ResultItem CheckModuleAccess(ModulesEnum m, string appendmessage = null)
        {
            var r = CheckArea(m);
            Result rs = new Result();
            if (!r)
                return new ResultItem(CommonMissingModule_Message + appendmessage);
            else
                return null;
        }
    }
}
