/*
 * Maps the licensed product to a mask of feature areas and answers whether an area may be used.
 * Init fills the private Areas mask and Product from the demo flag or the license's "mods"
 * feature. CheckArea and GetProductDescription then read that shared state.
 */
using System;
using tornevo.Core;
using wyDay.TurboActivate;

namespace DaltaVio
{
    [Flags]
    public enum AreasEnum {
        None = 0,
        All = 1,
        Demo = 2,
        Sales = 4,
        Basic = 8,
        SalesMYF = 16,
        Purchases = 32,
        PurchasesMYF = 64,
        EsodaEksoda = 128
    }

    public static class AreasAccess
    {
        /// <summary>
        /// Zero (None) until Init runs. Before then CheckArea returns false for every area except
        /// None, because HasFlag(None) is always true.
        /// </summary>
        private static AreasEnum Areas;
        public static ProductsEnum Product = ProductsEnum.Full;

        /// <summary>
        /// Should be invoked on the load of the App only!
        /// </summary>
        public static void Init(bool isdemo=false)
        {
            Areas=AreasEnum.All;
            if (isdemo)
                {
                // Demo mode returns before Product is read, so Product keeps its earlier value,
                // Full on a first call.
                Areas=AreasEnum.Demo;
                return;
            }
                    
            var mods = Configuration.AuthKeys.GetFeatureValue("mods", "0");
            try
            {
                // Enum.Parse throws when mods is neither a member name nor a number. Product then
                // keeps its prior value and Areas becomes None. A parsed value that matches no
                // case below leaves m at None.
                Product=(ProductsEnum) Enum.Parse(typeof(ProductsEnum),mods);
                var m=AreasEnum.None;
                    switch (Product)
                   {
                        case ProductsEnum.Business:
                        case ProductsEnum.Full:
                            m = AreasEnum.All;
                            break;

                      // Example: CommercialMYF gives 32+64+4+16 = 116, while Commercial gives 52,
                      // which lacks PurchasesMYF.
                      case ProductsEnum.CommercialMYF:
                        m = AreasEnum.Purchases;
                      m |= AreasEnum.PurchasesMYF;
                        m |= AreasEnum.Sales;
                        m |= AreasEnum.SalesMYF;
                        break;

                      case ProductsEnum.Commercial:
                      m = AreasEnum.Purchases;
                      m |= AreasEnum.Sales;
                      m |= AreasEnum.SalesMYF;
                      break;

                      case ProductsEnum.SalesMYF:
                        m = AreasEnum.Sales;
                        m |= AreasEnum.SalesMYF;
                        break;

                      case ProductsEnum.Free:
                        case ProductsEnum.Sales:
                            m = AreasEnum.Sales;
                            break;
                    }
                Areas=m;
            }
            catch(Exception)
            {
                Areas=AreasEnum.None;
                Utils.WriteLine("mods value is unusable", true);
            }
            
        }
      
        
        public static String GetProductDescription()
        {
            return Utils.GetDescription(Product);
        }

        /// <summary>
        /// Checks whether a Product Module is allowed.
        /// </summary>
        /// <returns><c>true</c>, if area was checked, <c>false</c> otherwise.</returns>
        public static bool CheckArea(AreasEnum m)
        {
            // All and Demo act as wildcards. Otherwise every bit of m must be set: with Areas 52,
            // CheckArea(PurchasesMYF) is false.
            return Areas.HasFlag(AreasEnum.All) || Areas.HasFlag(AreasEnum.Demo) || Areas.HasFlag(m);
        }
    }
}
