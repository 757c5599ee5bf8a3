/*
 * Enums for product editions and modules. ProductsEnum members carry explicit integers with
 * Description and short-code attributes; Full and Business share the same text and code.
 * ProductKeys.ValidateEdit accepts a Mods value only if it equals one of these integers.
 */
using tornevo.Core.ORM.Model;
using System;
using System.ComponentModel;

namespace tornevo.Core
{
    public enum ProductsEnum
    {

        [Description( "Product_Business" )]
        [ShortDescriptionAttribute( "BUSS" )]
        Full = 0,

        [Description( "Product_Sales" )]
        [ShortDescriptionAttribute( "SALE" )]
        Sales = 1457,

        [Description( "Product_Free" )]
        [ShortDescriptionAttribute( "FREE" )]
        Free = 1465,

        [Description( "Product_SalesMYF" )]
        [ShortDescriptionAttribute( "SGSIS" )]
        SalesMYF = 1458,

        [Description( "Product_Commercial" )]
        [ShortDescriptionAttribute( "COMM" )]
        Commercial = 1459,

        [Description( "Product_CommercialMYF" )]
        [ShortDescriptionAttribute( "CGSIS" )]
        CommercialMYF = 1460, 

        [Description( "Product_Business" )]
        [ShortDescriptionAttribute( "BUSS" )]
        Business = 1449

    }

    /// <summary>
    /// Each member after None is a distinct power of two, so values combine with bitwise OR; Sales
    /// | Purchases is 36.
    /// </summary>
    [Flags]
    public enum ModulesEnum
    {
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
}
