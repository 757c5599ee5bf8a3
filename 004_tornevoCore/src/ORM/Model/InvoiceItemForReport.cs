/*
 * Adapts one InvoiceItem for invoice reports by exposing raw decimal values next to string
 * versions formatted with the configured culture and currency symbol. Each string amount reads the
 * display format from the ModelAttributes on its matching underscore-prefixed decimal property. It
 * then swaps the "$" placeholder for the currency symbol and prefixes "(-) " when the item reports
 * a negative value. The constructor loads the item's foreign-key objects first, because ItemCode
 * and UnitMeasurement read through them.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using System;
using System.Linq;
using System.Reflection;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes()]
    public class InvoiceItemForReport: IORMObjectForReport
    {
        public ReportPaperKindEnum PaperKind { get; }

        public CultureNamesEnum Language { get; set; }
        public bool IsReady()
        {
            return true;
        }
        private InvoiceItem item = null;
        /// <summary>
        /// The currency symbol is read once, when the instance is created, and used by every later
        /// formatted amount.
        /// </summary>
        private string currencysymbol = Configuration.CurrencySymbol;
        public InvoiceItemForReport( InvoiceItem item) 
        {
            this.item = item;
            this.item.LoadForeignKeyObjects();
        }
        [ModelAttributes(DisplayFormat = "########,##0.#####")]
        public decimal Quantity
        {
            get { return item.Quantity; }
        }
        
        public string QuantityFormatted => item.Quantity.ToString("########,##0.#####", Configuration.culture);

        public string ItemCode
        {
            get { return item.ItemFK.CodeName; }
        }
        public string Description
        {
            get { return item.Description; }
        }
        [ModelAttributes(DisplayFormat = "########,##0.00#### $")]
        public decimal _UnitValue
        {
            get { return item.UnitValue; }
        }
        
        /// <summary>
        /// For example, with format "########,##0.00 $" and a value of 12.5, the result is "12.50"
        /// followed by the currency symbol, with separators taken from Configuration.culture. The
        /// whole string gets "(-) " in front when item.HasNegativeValue() is true.
        /// </summary>
        string RenderAmountWithPrefix(decimal value, PropertyInfo property)
        {
             string format = property.GetCustomAttribute<ModelAttributes>().DisplayFormat;
            if(format.Contains("$")) format = format.Replace("$",currencysymbol);
            
                return $"{(item.HasNegativeValue() ? "(-) " : "")}{value.ToString(format, Configuration.culture)}"; 
        }
        public string UnitValue
        {
            // The reflection call only locates the _UnitValue property so that its DisplayFormat
            // attribute can drive the formatting.
            get => RenderAmountWithPrefix(_UnitValue, ReflectionUtils.GetProperty<InvoiceItemForReport, decimal>(this, x => x._UnitValue).property);
        }
        [ModelAttributes(DisplayFormat = "########,##0.00 $")]
        public decimal _UnitValueRounded
        {
            get => item.UnitValue;
        }
        
        public string UnitValueRounded
            => RenderAmountWithPrefix(_UnitValueRounded, ReflectionUtils.GetProperty<InvoiceItemForReport, decimal>(this, x => x._UnitValueRounded).property);
        [ModelAttributes(DisplayFormat = "########,##0.00 $")]
        public decimal _UnitValueRoundedGross
        {
            // Tax is a fraction here, so a unit value of 10 with Tax 0.24 gives 10 × 1.24 = 12.40.
            get => item.UnitValue * (1 + item.Tax);
        }
        
        public string UnitValueRoundedGross
            => RenderAmountWithPrefix(_UnitValueRoundedGross, ReflectionUtils.GetProperty<InvoiceItemForReport, decimal>(this, x => x._UnitValueRoundedGross).property);

        public string Net
        {
            get => RenderAmountWithPrefix(_Net, ReflectionUtils.GetProperty<InvoiceItemForReport, decimal>(this, x => x._Net).property);
        }
        
        public string Total
        {
            get => RenderAmountWithPrefix(_Total, ReflectionUtils.GetProperty<InvoiceItemForReport, decimal>(this, x => x._Total).property);
        }
        
        public string UnitMeasurement
        {
            get
            {
                // Returns null instead of throwing when the item or its unit of measurement is
                // missing.
                return item?.UnitMeasurement?.GetShortName(Language.ToLangEnum());
            }
        }
        [ModelAttributes(DisplayFormat = "###0.0##%")]
        public decimal Discount
        {
            get
            {
                // The item stores the discount as a whole percentage, and the "%" format
                // multiplies by 100 again. A stored 15 becomes 0.15 and prints as "15.0%".
                return item.Discount / 100;
            }
        }
        [AmountWithCurrency()]
        public decimal _Net
        {
            get
            {
                return item.Net;
            }
        }

        [ModelAttributes(DisplayFormat = "0.##%")]
        public decimal Tax {
            get
            {
                return item.Tax;
            }
        }

        public string TaxFormatted => item.Tax.ToString( "0.##%", Configuration.culture);
        
        [AmountWithCurrency()]
        public decimal _Total
        {
            get
            {
                // With tax-category items whose Total is zero, the final amount of the other taxes
                // is reported as the line total, if it is set.
                if ( item.UseTaxCategory && item.Total == 0 && item.OtherTaxesAmountFinal.HasValue)
                    return item.OtherTaxesAmountFinal.Value;
                else
                    return item.Total;
            }
        }

    }
}
