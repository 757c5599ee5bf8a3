/*
 * Document part kinds, licensable modules as bit flags, and product codes, each with a description
 * key and a short code. Full and Business share both attribute values but differ in number: 0 and
 * 1449.
 */
using System.ComponentModel;
using tornevo.Core;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core;

public enum PartKind
{
    None,
    Header,
    Footer,
    BodyText
}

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
    EsodaEksoda = 128,
    /// <summary>
    /// The values switch to hex but keep doubling: 0x100 is 256, right after 128, so each module
    /// stays a single bit.
    /// </summary>
    FPAReports = 0x100,
    Fees = 0x200,
    ServiceDesk = 0x400,
    TimeSheets = 0x800,
    // Items inventory (004 ItemsInventoryEdit): a flag of its own, so only All and Demo grant it.
    ItemInventory = 0x1000,
}

public enum ProductsEnum
{
    //Full
    [Description("Product_Business")]
    [ShortDescription("BUSS")]
    Full = 0,

    [Description("Product_Sales")]
    [ShortDescription("SALE")]
    Sales = 1457,
    [Description("Product_Free")]
    [ShortDescription("FREE")]
    Free = 1465,

    //Sales
    [Description("Product_SalesMYF")]
    [ShortDescription("SGSIS")]
    SalesMYF = 1458,

    //Commercial
    [Description("Product_Commercial")]
    [ShortDescription("COMM")]
    Commercial = 1459,
    [Description("Product_CommercialMYF")]
    [ShortDescription("CGSIS")]
    CommercialMYF = 1460,
    [Description("Product_Business")]
    [ShortDescription("BUSS")]
    Business = 1449,
}
