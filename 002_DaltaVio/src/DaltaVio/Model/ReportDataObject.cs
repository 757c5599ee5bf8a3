/*
 * Holds one row of report data, loaded through the ORM base from a DataRow or a Dict; each
 * ModelAttributes Field names the source column. Several columns feed more than one property
 * (customer, customerafm, item, level1, level2, level3, FPA, totaltax, valueBeforeFPA), so one
 * value appears under separate invoice, item, book and pivot names. The unmapped properties derive
 * display and grouping text from the mapped ones: culture month and weekday names, sortable
 * month-book keys, the expense fold for purchase books, and tax-rate and retail-type labels.
 * Through ITimeValue each row offers FullDatetime and InvoiceTotal as a time point and value.
 */
using System;
using System.Linq;
using DaltaVio.ORM;

namespace DaltaVio.Model
{
    public class ReportDataObject : ORMObject, ITimeValue
    {
        public ReportDataObject()
        {
        }

        public ReportDataObject(System.Data.DataRow row, Dict[] custom) : base(row, custom)
        {
        }

        public ReportDataObject(ORM.SQLDialect.Dict row, Dict[] custom) : base(row, custom)
        {
        }

        /// <summary>
        /// Read once, during type initialization, from the flow-step table in Program.data, so that
        /// data must be loaded before the class is first touched, and later changes to the table
        /// are not seen. InvoiceIsFinal compares each row's FlowStep with this key.
        /// </summary>
        public static int FinalStep = Program.data.FlowSteps.GetKeyFromValue("STEP_INVOICES_FINAL");

        public override void LoadChildren(bool ondemand)
        {
            
        }

        #region Interface Members
        /// <summary>
        /// For ITimeValue, a row's time point is FullDatetime and its value is the whole
        /// InvoiceTotal, not the item amount of that row.
        /// </summary>
        public DateTime TimeStamp
        {
            get
            {
                return FullDatetime;
            }
        }
        public decimal Value
        {
            get
            {
                return InvoiceTotal;
            }
        }
        #endregion

        #region Invoice
        [ModelAttributes(Field = "fulldatetime")]
        public DateTime FullDatetime { get; set; }
        [ModelAttributes(Field = "fulldatetimepivot")]
        public DateTime FullDatetimePivot { get; protected set; }

        [ModelAttributes(Field = "invoicecode")]
        public string InvoiceCode { get; internal set; }
        [ModelAttributes(Field = "month")]
        public int MonthInt { get; protected set; }

        [ModelAttributes(Field = "weekday")]
        public int WeekdayInt { get; protected set; }

        [ModelAttributes(Field = "year")]
        public int Year { get; protected set; }

        [ModelAttributes(Field = "quarter")]
        public int Quarter { get; protected set; }

        [ModelAttributes(Field = "customer")]
        public string Customer { get; internal set; }

        [ModelAttributes(Field = "customerphone")]
        public string CustomerPhone { get; internal set; }

        [ModelAttributes(Field = "customerafm")]
        public string CustomerAFM { get; protected set; }

        public string Month
        {
            get
            {
                // GetMonthName accepts 1 to 13 and throws ArgumentOutOfRangeException otherwise;
                // MonthInt 3 gives the current culture's name for March.
                return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(MonthInt);
            }
        }
        public string MonthBook
        {
            get
            {
                // The leading year and two-digit month make plain string order chronological: for
                // Year Y and MonthInt 3 the key is Y03:, then the month name, a space and Y. A
                // negative MonthInt gives 00:PREVIOUS instead, which sorts ahead of keys that
                // begin with a year and never calls GetMonthName.
                return (MonthInt < 0) ? "00:PREVIOUS" : Year + MonthInt.ToString().PadLeft(2, '0') + ":" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(MonthInt) + " " + Year;
            }
        }
        public string Weekday
        {
            get
            {
                // WeekdayInt is one-based: 1 becomes DayOfWeek.Sunday and 7 Saturday. Values
                // outside 1 to 7 make GetDayName throw.
                var val = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName((System.DayOfWeek)(WeekdayInt-1));
                return val;
            }
        }
        public string PeriodBook
        {
            get
            {
                // Uses the same rule as MonthBook: a negative MonthInt is PERIOD_0, and any other
                // value is PERIOD_1.
                return (MonthInt < 0) ? "PERIOD_0" : "PERIOD_1";
            }
        }
        #endregion

        #region Item
        [ModelAttributes(Field = "item_issales")]
        public bool ItemIsSales { get; protected set; }
        public string ItemActivity
        {
            get
            {
                // The label follows the item's own sales flag, not InvoiceIsSales.
                return ItemIsSales ? Resource1.ItemsSales : Resource1.ItemsPurchases;
            }
        }
        [ModelAttributes(Field = "invoiceissales")]
        public bool InvoiceIsSales { get; protected set; }
        [ModelAttributes(Field = "item")]
        public string Item { get; protected set; }
        [ModelAttributes(Field = "item")]
        public string ItemBook { get; protected set; }
        [ModelAttributes(Field = "quantity")]
        public decimal ItemQuantity { get; protected set; }
        [ModelAttributes(Field = "valueBeforeFPA")]
        public decimal ItemValueBeforeFPA { get; protected set; }
        [ModelAttributes(Field = "valueAfterFPA")]
        public decimal ItemValueAfterFPA { get; protected set; }
        [ModelAttributes(Field = "totaltax")]
        public decimal ItemTotalTax { get; protected set; }

        [ModelAttributes(Field = "FPA")]
        public decimal ItemFPA { get; protected set; }

        [ModelAttributes(Field = "level3")]
        public string ItemLevel3 { get; protected set; }
        [ModelAttributes(Field = "level2")]
        public string ItemLevel2 { get; protected set; }
        [ModelAttributes(Field = "level1")]
        public string ItemLevel1 { get; protected set; }
        [ModelAttributes(Field = "unitvalue")]
        public decimal ItemUnitValue { get; protected set; }
        #endregion

        #region Invoice
        [ModelAttributes(Field = "vouchertype")]
        public string InvoiceVouchertype { get; protected set; }
        [ModelAttributes(Field = "salesperson")]
        public string InvoiceSalesPerson { get; protected set; }
        [ModelAttributes(Field = "InvoiceNet")]
        public decimal InvoiceNet { get; protected set; }
        [ModelAttributes(Field = "InvoiceTotalTax")]
        public decimal InvoiceTotalTax { get; protected set; }
        [ModelAttributes(Field = "InvoiceTotalDiscount")]
        public decimal InvoiceTotalDiscount { get; protected set; }
        [ModelAttributes(Field = "invoiceValueAfterFPA")]
        public decimal InvoiceValueAfterFPA { get; protected set; }
        [ModelAttributes(Field = "invoiceDtaxPerc")]
        public decimal InvoiceDtaxPerc { get; protected set; }
        [ModelAttributes(Field = "invoiceDtax")]
        public decimal InvoiceDtax { get; protected set; }

        [ModelAttributes(Field = "discount")]
        public decimal ItemDiscount { get; protected set; }

        [ModelAttributes(Field = "invoiceTotal")]
        public decimal InvoiceTotal { get; protected set; }

        [ModelAttributes(Field = "customercode")]
        public string CustomerCode { get; protected set; }
        [ModelAttributes(Field = "itemcodename")]
        public string ItemCode { get; protected set; }

        [ModelAttributes(Field = "invoiceManual")]
        public bool InvoiceManual { get; set; }
        public bool InvoiceIsFinal
        {
            get
            {
                // An invoice counts as final when it has reached the flow step keyed
                // STEP_INVOICES_FINAL, or when it is manual, whatever its step.
                return FlowStep == FinalStep || InvoiceManual;
            }
        }
        [ModelAttributes(Field = "InvoiceFlstCode")]
        public int FlowStep { get; set; }

        [ModelAttributes(Field = "Debit")]
        public decimal Debit { get; set; }

        [ModelAttributes(Field = "Credit")]
        public decimal Credit { get; set; }
        #endregion

        #region Book
        [ModelAttributes(Field = "InvoiceVouchertypeForCustomer")]
        public string InvoiceVouchertypeForCustomer { get; protected set; }
        [ModelAttributes(Field = "CustomerForCustomer")]
        public string CustomerForCustomer { get; protected set; }

        [ModelAttributes(Field = "customer")]
        public string CustomerForInvoices { get; internal set; }
        #endregion





        #region Pivot columns

        /// <summary>
        /// This region remaps columns already read above under separate property names, and adds
        /// derived labels built from them.
        /// </summary>
        [ModelAttributes(Field = "customer")]
        public string CustomerBookPivot { get; protected set; }
        [ModelAttributes(Field = "customerafm")]
        public string CustomerAFMBookPivot { get; protected set; }

        /// <summary>
        /// Builds the short voucher-type name, a space, then the code. With invi_type 0 the prefix
        /// is empty, so code A12 becomes " A12" with a leading space.
        /// </summary>
        public string InvoiceCodeBookPivot { get { return InvoiceVouchertypeShortBookPivot + " " + InvoiceCode; } }

        [ModelAttributes(Field = "invi_type")]
        public int invi_type { get; internal set; }

        /// <summary>
        /// invi_type 0 skips the lookup in Program.data and yields an empty string.
        /// </summary>
        public string InvoiceVouchertypeShortBookPivot { get { return invi_type == 0 ? "" : Program.data.GetInvoiceShortName(invi_type); } }



        [ModelAttributes(Field = "valueBeforeFPA")]
        public decimal ItemValueBeforeFPABookPivot { get; protected set; }

        [ModelAttributes(Field = "level3")]
        public string ItemLevel3BookPivot { get; protected set; }
        [ModelAttributes(Field = "level2")]
        public string ItemLevel2BookPivotOrig { get; protected set; }
        [ModelAttributes(Field = "level2order", PreviewOrder = -1)]
        public int level2order { get; protected set; }


        public string ItemLevel2BookPivot
        {
            get
            {
                // Prefixes the level-2 label with its order number: level2order 5 and label L give
                // "5: L". The result is never null.
                return level2order + ": " + ItemLevel2BookPivotOrig;
            }
        }

        public bool IsPurchasesDapanes
        {
            get
            {
                // True for each row whose numbered level-2 label contains neither of the two Greek
                // phrases. These are the rows that the compact and purchases properties below fold
                // together.
                return (ItemLevel2BookPivot != null && (!ItemLevel2BookPivot.Contains("Αγορές εμπορευμάτων") && !ItemLevel2BookPivot.Contains("Πάγιο")));
            }
        }
        public string ItemLevel2BookPivotCompact
        {
            get
            {
                // Folds every row matched by IsPurchasesDapanes into one 99:Δαπάνες group; other
                // rows keep their numbered level-2 label.
                return IsPurchasesDapanes ? "99:Δαπάνες" : ItemLevel2BookPivot;
            }
        }
        public string ItemLevel3BookPivotCompact
        {
            get
            {
                // Rows that are not folded get a 00: prefix on their level-3 label, so in string
                // order they come before the 99: group.
                return IsPurchasesDapanes ? "99:Δαπάνες" : "00:" + ItemLevel3BookPivot;
            }
        }

        public string ItemFPABookPivotPurchases
        {
            get
            {
                // Folded rows show one of two resource texts, chosen only by whether the rate is
                // above zero: MeDikaiwmaEkptwshs for a positive rate, XwrisDikaiwmaEkptwshs
                // otherwise. Other rows format the rate as a percent, which multiplies by 100 and
                // keeps at most two decimals. For example, 0.24 gives 24%, 0.065 gives 6.5% with
                // the culture's decimal separator, and 0 gives 0%.
                return IsPurchasesDapanes ? ((ItemFPABookPivot > 0) ? MetaData.S("MeDikaiwmaEkptwshs") : MetaData.S("XwrisDikaiwmaEkptwshs")) : ItemFPABookPivot.ToString("#0.##%");
            }
        }

        [ModelAttributes(Field = "level1")]
        public string ItemLevel1BookPivot { get; protected set; }

        [ModelAttributes(Field = "vtyp_retailtype")]
        public int RetailTypeBookPivotInt { get; internal set; }

        public string RetailTypeBookPivot
        {
            get 
            { 
                // Code 1 maps to the wholesale-book text and 2 to the retail-book text. Any other
                // code, 0 included, gives an empty string.
                switch (RetailTypeBookPivotInt)
                {
                    case 1:
                        return MetaData.S("WholesaleBook");
                    case 2:
                        return MetaData.S("RetailBook");
                    default:
                        return "";
                }
            }
        }

        [ModelAttributes(Field = "FPA")]
        public decimal ItemFPABookPivot { get; protected set; }

        [ModelAttributes(Field = "totaltax")]
        public decimal TaxTotalBookPivot { get; protected set; }
        [ModelAttributes(Field = "tax_0")]
        public decimal TaxTotal0BookPivot { get; protected set; }
        [ModelAttributes(Field = "tax_1")]
        public decimal TaxTotal1BookPivot { get; protected set; }
        [ModelAttributes(Field = "tax_1b")]
        public decimal TaxTotal1bBookPivot { get; protected set; }
        [ModelAttributes(Field = "tax_2")]
        public decimal TaxTotal2BookPivot { get; protected set; }
        [ModelAttributes(Field = "tax_3")]
        public decimal TaxTotal3BookPivot { get; protected set; }
        [ModelAttributes(Field = "tax_3b")]
        public decimal TaxTotal3bBookPivot { get; protected set; }
        [ModelAttributes(Field = "tax_r_1")]
        public decimal TaxTotalR1BookPivot { get; protected set; }
        [ModelAttributes(Field = "tax_r_1b")]
        public decimal TaxTotalR1bBookPivot { get; protected set; }
        [ModelAttributes(Field = "tax_r_2")]
        public decimal TaxTotalR2BookPivot { get; protected set; }
        [ModelAttributes(Field = "tax_r_3")]
        public decimal TaxTotalR3BookPivot { get; protected set; }
        [ModelAttributes(Field = "tax_r_3b")]
        public decimal TaxTotalR3bBookPivot { get; protected set; }
        #endregion
    }
}
