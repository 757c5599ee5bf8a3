/*
 * Declares IInvoicingValue, a decimal with a settable DecimalPlaces count and Message, plus enums
 * naming invoice amounts, three input combinations that each start with quantity, and a four-level
 * usage setting starting at None.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace tornevo.Core.API.InvoiceCalculations;


public interface IInvoicingValue
{
    decimal Value { get; set; }
    int DecimalPlaces { get; set; }
    string Message { get; set; }
}


public enum InvoicingValuesEnum
{
    ItemQuantity,
    UnitPrice,
    DiscountPercent,
    VATRate,
    NetAmount,
    VATAmount,
    GrossAmount,
    TotalAmount,
}

public enum InputCase
{
    QuantityUnitPriceDiscountVAT,
    QuantityVATDiscountGross,
    QuantityUnitPriceVATGross,

}


public enum InvoiceCalculationsUse
{
    None,
    TestOnly,
    ApplyIfNoError,
    ApplyAndUseError
}
