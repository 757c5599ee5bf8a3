/*
 * Builds the rows for an inventory movement report. A list view is configured in the constructor,
 * and its GetData returns one summary row per sales item for stock carried in from before the
 * start date, followed by the single movement rows inside the date range. Three paths produce
 * those rows: the outer class's own SQL; the nested Optimized class, which moves the
 * previous-period statistics into a second query and copies them onto the rows in C#; and the
 * nested Optimized2 class, which splits the work into several small queries merged in memory. Two
 * static flags pick the path, and useoptimized2 is tested first. All paths share static SQL
 * fragments built from the configured connection, and the summary and detail column lists must
 * stay in the same order because their rows are combined by UNION ALL or by concatenation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using TimeZoneConverter;
using alneria.Connectivity;

namespace tornevo.Core.ORM.ListViews;

/// <summary>
/// Supplies the query, row-wrapping and binding-list overrides for a ListView of
/// ItemsInventoryDataObject. An instance carries only an optional sales item code. All SQL text and
/// the alternative query paths are static fields or nested classes, so they are shared by every
/// instance.
/// </summary>
public class InventoryItemsView : ListView<ItemsInventoryDataObject>
{
    /// <summary>
    /// Sales item code that limits the queries to one item; null means all items. Only the
    /// parameterised constructor sets it, and GetData passes it on to Optimized or Optimized2.
    /// </summary>
    private int? Selected_ItemCodeSales { get; set; }

    /// <summary>
    /// Leaves the item filter null and sets none of the view settings; only the other constructor
    /// names the view and sets its columns, access check and grouping options.
    /// </summary>
    public InventoryItemsView() : base() { }

    /// <summary>
    /// Chains to the default constructor first, so the base setup has run before the assignments
    /// below replace its defaults.
    /// </summary>
    public InventoryItemsView(int? item_code_sales) : this()
    {
        // Stored once here and read on every GetData call, so one view instance always reports on
        // the same item, or on all items.
        this.Selected_ItemCodeSales = item_code_sales;

        this.Name = "InventoryItemsReport";
        // A deferred lambda, so ItemsInventoryEdit.ValidateModuleAccess runs each time the check
        // is invoked, not when the view is constructed.
        this.ModuleAccessCheck = () => API.ItemsInventoryEdit.ValidateModuleAccess();
        this.DataEntity = DataEntityEnum.InventoryItems;
        this.UseFullNameForColumnCaptions = true;
        this.ShowGroupedColumns = false;
        this.IsGlobal = true;
        this.HideGroupPanel = false;
        this.GroupFormatOnlyDisplayText = true;
        this.GroupRowMergeColumns = true;

        // Display columns in order, twenty-three in all. Several of these keys, such as
        // FullDatetimeCaption, PeriodCaption and QuantityRunningTotal, are not aliases in any SQL
        // text here, so the link from query columns to these names is not made in this class; a
        // new query column needs a matching entry on that side as well as here.
        this.Columns = new[] {
            "FullDatetimeCaption",
            "Year",
            "Month",
            "Quarter",
            "InventoryItemSummary",
            "ItemSalesTagsCaption",
            "ItemPurchasesSummary",
            "PeriodCaption",
            "Customer",
            "CustomerAFM",
            "CustomerArea",
            "InventoryChangeReasonCaption",

            "InvoiceShortName",

            "QuantityChange",
            "InvoiceItemUnitMeasurement",

            "InvoiceItemSalesUnitValue",
            "AmountChangeSales",

            "AmountChangePurchases",
            "InvoiceItemPurchasesUnitValueLatest",
            "InvoiceItemPurchasesUnitValue",
            "InvoiceItemPurchasesUnitValue_WA",

            "QuantityRunningTotal",
            "AmountRunningTotal",
        };
        
        // Each of these eight names also appears in Columns, so hiding only affects columns that
        // the view already knows about.
        this.HiddenCollumns = new[] {
            "InvoiceItemPurchasesUnitValue",
            "InvoiceItemPurchasesUnitValueLatest",
            "Customer",
            "CustomerAFM",
            "CustomerArea",
            "InvoiceItemUnitMeasurement",
            "ItemSalesTagsCaption",
            "ItemPurchasesSummary"
        };

        this.AddDeleteState = false;
    }

    /// <summary>
    /// The dict argument is ignored; each DataRow is wrapped together with the custom field
    /// definitions, whichever query path produced it.
    /// </summary>
    public override ITimeValue CreateDataObject(DataRow d, Dict[] custom, Dict dict)
    {
        return new ItemsInventoryDataObject(d, custom);
    }

    public override object CreateBindingList(IEnumerable<ITimeValue> data)
    {
        // Cast throws InvalidCastException if any element is not an ItemsInventoryDataObject, so
        // the items must come from CreateDataObject. ToList materialises the sequence once, and
        // the binding list wraps that list.
        return new BindingList<ItemsInventoryDataObject>(data.Cast<ItemsInventoryDataObject>().ToList());
    }

    public override object DetailViewDatasource(int rowHandle, int relationIndex)
    {
        // No detail rows exist for this view, whatever row handle or relation index is asked for.
        return null;
    }

    /// <summary>
    /// Reads Configuration.conn on every access. However, the static SQL fragments below call it
    /// while the class is initialised, so the connection must be configured before
    /// InventoryItemsView is first used. The dialect text those fragments embed for date parts,
    /// casts and row limits is fixed from the connection seen at that moment.
    /// </summary>
    private static ConnBase c => tornevo.Core.Configuration.conn;
    
    /// <summary>
    /// Routes to the implementation the flags select, with useoptimized2 taking priority when both
    /// are set. Every route ends in a previous-totals query with no explicit date, so LastMinOfDate
    /// decides the cut-off.
    /// </summary>
    public static DataRow[] QueryCurrentTotals(int? item_code_sales = null)
    {
        if (useoptimized2)
            return Optimized2.QueryCurrentTotals(item_code_sales);

        if (useoptimized)
            return Optimized.QueryCurrentTotals(item_code_sales);

        return QueryPreviousTotals(item_code_sales, null);
    }

    /// <summary>
    /// Returns one aggregated row per sales item for movements before the cut-off, counted from
    /// that item's latest adjustment, or from the fixed fallback date when the item has none. An
    /// adjustment therefore restarts the carried quantity.
    /// </summary>
    public static DataRow[] QueryPreviousTotals(int? item_code_sales = null, DateTime? date_from = null)
    {
        if (useoptimized2)
            return Optimized2.QueryPreviousTotals(item_code_sales, date_from);

        // The parameter line below reads date_from.Value, so this call must yield a date even when
        // none was passed in.
        date_from = date_from.LastMinOfDate();
        DBParameters parameters = c.Db.SetParameters();
        // The parameter is typed as DateTime explicitly, so the provider does not have to infer
        // the type from the value.
        parameters.With("@itin_date_from", date_from.Value, c.Db.GetSqlType(typeof(DateTime?)));
        // Added even when item_code_sales is null; in that case the {2} argument comments out the
        // only line that uses the parameter.
        parameters.With("@item_code_sales", item_code_sales, null);

        // Only {2} remains as a placeholder in this template, because the date fragments were
        // already formatted when the static fields were built, so the first two arguments fill
        // nothing. A "--" argument turns its line into an SQL comment. Example: with
        // item_code_sales null, the line reads "-- AND ItS.item_code = @item_code_sales", and
        // every item gets a row.
        return tornevo.Core.Configuration.conn.QueryScriptToDataRows(
            String.Format(
                InventoryItemsView.query_previous_select +
                InventoryItemsView.query_previous_from,
                "",
                "--",
                (!item_code_sales.HasValue) ? "--" : ""),
            parameters.ToArray());
    }

    /// <summary>
    /// Returns the DataRow array from the chosen path. The activity argument is not read by any of
    /// the three paths.
    /// </summary>
    public override object GetData(DateTime? from, DateTime? to, ActivityEnum? activity)
    {
        if (useoptimized2)
            return new Optimized2(Selected_ItemCodeSales)
                .GetData(from, to, activity);

        if (useoptimized)
            return new Optimized(Selected_ItemCodeSales)
                .GetData(from, to, activity);

        // Set Parameters
        from = from ?? (DateTime)SqlDateTime.MinValue;
        // Open ends are replaced with the SqlDateTime bounds. As a result, both HasValue tests in
        // the format call below are always true, and both date filter lines always run; the bounds
        // also keep the parameters inside the range the database accepts.
        to = to ?? (DateTime)SqlDateTime.MaxValue;

        // A fresh parameter set per call, so concurrent views do not share parameter values.
        DBParameters parameters = c.Db.SetParameters();
        parameters.With("@itin_date_from", from.Value, c.Db.GetSqlType(typeof(DateTime?)));
        parameters.With("@itin_date_to", to.Value, c.Db.GetSqlType(typeof(DateTime?)));
        // Added only when filtering; when it is absent, the {2} lines are commented out, so the
        // SQL never refers to a missing parameter.
        if (Selected_ItemCodeSales != null)
            parameters.With("@item_code_sales", Selected_ItemCodeSales.Value, null);

        // Summary rows and detail rows are joined with UNION ALL, so the two SELECT lists must
        // match column for column, and the ORDER BY at the end of query_from sorts the combined
        // result by itin_date. The single {2} argument fills both halves, so the item filter
        // applies to both. @itin_date_from is an exclusive upper bound for the summary half and an
        // inclusive lower bound for the detail half, so a movement on the boundary is counted
        // once, as detail.
        return tornevo.Core.Configuration.conn.QueryScriptToDataRows(
            String.Format(
                InventoryItemsView.query_previous_select +
                InventoryItemsView.query_previous_from +
                " \nUNION ALL\n" +
                InventoryItemsView.query_select +
                InventoryItemsView.query_from,

                (!from.HasValue) ? "--" : "",
                (!to.HasValue) ? "--" : "",
                (Selected_ItemCodeSales == null) ? "--" : ""),
            parameters.ToArray());
    }
    
    /// <summary>
    /// Path switches read by QueryCurrentTotals, QueryPreviousTotals and GetData. Because
    /// useoptimized2 is tested first everywhere, useoptimized only matters while useoptimized2 is
    /// false.
    /// </summary>
    private static bool useoptimized = true;
    private static bool useoptimized2 = true;

    // Base SQL fragments retained
    public static string base_invoicetype_select =
       @"
            I.invi_intcode as invoicecode,
            I.invi_type,
            VTS.vtse_name as seriesname";

    /// <summary>
    /// Columns of a related invoice reached through RelativeInvoices in query_from; the _rel
    /// suffixes keep these names apart from the main invoice columns in the same row.
    /// </summary>
    public static string base_invoicetype_rel_select =
       @"
            I_rel.invi_intcode as invoicecode_rel,
            I_rel.invi_type as invi_type_rel,
            VTS_rel.vtse_name as seriesname_rel";

    /// <summary>
    /// Template with {0} standing for the date expression. The second half is interpolated with the
    /// literal "{0}" passed to DatePartSQLText, so the placeholder survives inside the dialect's
    /// date-part SQL and one String.Format later fills every occurrence. Static initialisers run in
    /// textual order, so this field must stay above the fields that format it.
    /// </summary>
    public static string common_dates =
        @"
              {0} as fulldatetime,
              {0} as FullDatetimePivot, " +
              $@"
              {c.DatePartSQLText(DatePartEnum.Month, "{0}")} as month,
              {c.DatePartSQLText(DatePartEnum.Weekday, "{0}")} as weekday,
              {c.DatePartSQLText(DatePartEnum.Year, "{0}")} as year,
              {c.DatePartSQLText(DatePartEnum.Quarter, "{0}")} as quarter";

    /// <summary>
    /// Detail rows take their month, weekday, year and quarter from each movement's own itin_date.
    /// </summary>
    public static string base_dates_select = String.Format(common_dates, "itin_date");

    /// <summary>
    /// When the query strings are built, the {0} in the first branch receives
    /// InternalCustomer.FullName. Movements for the customer with internal code 0 therefore show
    /// that name with a blank AFM and area. Individuals show first and last name joined by a space,
    /// and all other customers show cust_name.
    /// </summary>
    public static string base_customers_select =
       @"
              CASE WHEN     C.cust_intcode = 0 
                            THEN '{0}' 
              WHEN          C.cust_isindividual > 0 
                            THEN C.cust_firstname + ' ' + C.cust_lastname
              ELSE          C.cust_name end
              AS            customer,
              CASE WHEN     C.cust_intcode = 0
                            THEN ''
              ELSE          C.cust_afm end
              AS            customerafm,
              CASE WHEN     C.cust_intcode = 0
                            THEN ''
              ELSE          C.cust_area end
              AS            customerarea";

    /// <summary>
    /// Summary rows group many movements, so their date columns come from MAX(II.itin_date), the
    /// newest movement inside the group.
    /// </summary>
    public static string base_dates_select_previous = String.Format(common_dates, "MAX(II.itin_date)");

    /// <summary>
    /// Summary rows have no single invoice, so these placeholders keep the aliases and positions of
    /// base_invoicetype_select and hold null or '' to keep the UNION ALL columns aligned.
    /// </summary>
    public static string base_invoicetype_select_previous =
       @"
              '' as invoicecode,
              null as invi_type,
              '' as seriesname";

    /// <summary>
    /// Same placeholder role for the related-invoice columns; the order must match
    /// base_invoicetype_rel_select.
    /// </summary>
    public static string base_invoicetype_rel_select_previous =
       @"
              '' as invoicecode_rel,
              null as invi_type_rel,
              '' as seriesname_rel";

    /// <summary>
    /// Has no {0}, so the String.Format calls that pass InternalCustomer.FullName return this text
    /// unchanged and summary rows always have blank customer fields.
    /// </summary>
    private static string base_customers_select_previous =
       @"
              '' AS       customer,
              '' AS       customerafm,
              '' AS       customerarea";

    /// <summary>
    /// Aggregated SELECT giving one row per sales item before the cut-off. The columns that are not
    /// aggregated, II.item_code_sales and the two CAST expressions, are repeated in the GROUP BY of
    /// query_previous_from; any new plain column needs the same treatment or a MAX or SUM wrapper.
    /// The subquery columns take MAX because each joined subquery returns one value per item, so
    /// MAX only carries that value through the grouping.
    /// </summary>
    public static string query_previous_select =

        "\nSELECT      " + base_dates_select_previous + @", " + base_invoicetype_select_previous + ", "
        + base_invoicetype_rel_select_previous + ", "
        + String.Format(base_customers_select_previous, tornevo.Core.Data.InternalCustomer.FullName) + ", "

        + $@"
	      SUM(II.itin_quantity) as itin_quantity,
	      SUM(II.invt_quantity) as invt_quantity,
	      II.item_code_sales as item_code_sales,
	      null as item_code_purchases,
	      CAST(ItS.item_desc as {c.CastType("NVARCHAR", 4000)}) as itemsalesname,          
	      MAX(ItS.item_codename) as itemsalescodename,         
	      CAST(ItS.item_desc as {c.CastType("NVARCHAR", 4000)}) as itempurchasesname,         
	      MAX(ItP.item_codename) as itempurchasescodename, 
              MAX(ItS.item_tags) as itemsales_tags,
              MAX(ItP.item_tags) as itempurchases_tags,
	      null as itin_issales,
	      null as invi_code,
	      '' as invt_desc,
              null as invt_uvalue,
	      null as invt_unitmeasurement,    
	      null as itin_date,
              null as itin_uvalue, 
	      null as itin_type,
              MAX(II_last_purchases.itin_uvalue) as period_prev_uvalue_purchases_latest,
	      MAX(II_previous_purchases.invi_quantity_sales) as period_prev_quant_sales,
	      MAX(II_previous_purchases.invi_quantity_purchases) as period_prev_quant_purchases,
	      MAX(II_previous_purchases.quantity_adjustment) as period_prev_quant_adjustment_all,
	      MAX(II_previous_purchases.invi_amount_sales) as period_prev_amount_sales,
	      MAX(II_previous_purchases.invi_amount_purchases) as period_prev_amount_purchases,
	      MAX(II_previous_purchases.amount_adjustment) as period_prev_amount_adjustment_all
";

    /// <summary>
    /// Three subqueries are joined per sales item: II_previous gives the latest adjustment date
    /// before the cut-off, II_last_purchases gives the newest non-zero unit value from purchase or
    /// adjustment rows, and II_previous_purchases gives each item's sums over its whole history
    /// before the cut-off. The WHERE clause keeps movements from the latest adjustment, inclusive,
    /// up to the cut-off. Example: rows with itin_quantity 40 (the adjustment), 10 and -5 give a
    /// summary itin_quantity of 45, and rows older than that adjustment are ignored.
    /// </summary>
    public static string query_previous_from =
        @"
FROM          [T_ItemsInventory] as II
LEFT JOIN     [Items] as ItS
ON            ItS.item_code = II.item_code_sales
LEFT JOIN     [Items] as ItP
ON            ItP.item_code = II.item_code_purchases

LEFT JOIN          (
              SELECT 	MAX(itin_date) as itin_date, 
	                item_code_sales
	      FROM	[T_ItemsInventory]
	      WHERE	itin_type = 2 /* latest Adjustment */
	      AND	itin_visible = 1
	      AND	itin_date < @itin_date_from
              GROUP BY	item_code_sales) 
as            II_previous 
on	      II.item_code_sales = II_previous.item_code_sales

LEFT JOIN     (
              SELECT    " + c.LimitRecordsSQLText(1).Item1 + @"
                        itin_uvalue as itin_uvalue, 
                        MAX(itin_date) as itin_date,
           	        item_code_sales
	      FROM	[T_ItemsInventory]
	      WHERE	
                        /* most recent from 
                           purchases invoice or Adjustment */
                        itin_type in (1,2) 
	      AND	itin_visible = 1
	      AND	itin_date < @itin_date_from
              AND       itin_uvalue <> 0
              GROUP BY	item_code_sales, itin_uvalue
              ORDER BY  itin_date desc
                        " + c.LimitRecordsSQLText(1).Item2 + @") 
as            II_last_purchases
on	      II.item_code_sales = II_last_purchases.item_code_sales

LEFT JOIN     (
              SELECT 
              SUM(CASE WHEN itin_type = 0 THEN -1 * invt_quantity ELSE 0 END) AS invi_quantity_sales,
              SUM(CASE WHEN itin_type = 1 THEN invt_quantity ELSE 0 END) AS invi_quantity_purchases,
              SUM(CASE WHEN itin_type = 2 THEN itin_quantity ELSE 0 END) AS quantity_adjustment,
              SUM(CASE WHEN itin_type = 0 THEN -1 * invt_quantity * itin_uvalue ELSE 0 END) AS invi_amount_sales,
              SUM(CASE WHEN itin_type = 1 THEN invt_quantity * itin_uvalue ELSE 0 END) AS invi_amount_purchases,
              SUM(CASE WHEN itin_type = 2 THEN itin_quantity * itin_uvalue ELSE 0 END) AS amount_adjustment,
              item_code_sales
	      FROM	[T_ItemsInventory]
	      WHERE	itin_type in (0,1,2)
	      AND	itin_visible = 1
	      AND	itin_date < @itin_date_from
              AND       itin_uvalue <> 0
              GROUP BY	item_code_sales) 
as            II_previous_purchases
on	      II.item_code_sales = II_previous_purchases.item_code_sales

WHERE 	      II.itin_date >= COALESCE(II_previous.itin_date, '2001-01-01')
AND	      II.itin_date < @itin_date_from
AND	      itin_visible = 1
AND	      itin_type in (0, 1, 2)
{2} AND        ItS.item_code = @item_code_sales
GROUP BY      II.item_code_sales,  
	      CAST(ItS.item_desc as " + c.CastType("NVARCHAR", 4000) + @"), 
	      CAST(ItP.item_desc as " + c.CastType("NVARCHAR", 4000) + @")
";

    /// <summary>
    /// One row per visible movement, with details from the joined invoice, series, customer and
    /// invoice item. The column list must mirror query_previous_select position by position. The
    /// period_prev_* columns are null here because in this path only summary rows carry them.
    /// </summary>
    private static string query_select =
                "\nSELECT      " + base_dates_select + @", " + base_invoicetype_select + ", "
                + base_invoicetype_rel_select + ", "
                + String.Format(base_customers_select, tornevo.Core.Data.InternalCustomer.FullName) + ", "

                + $@"

            II.itin_quantity,
            II.invt_quantity,
            II.item_code_sales,
            II.item_code_purchases,
            CAST(ItS.item_desc as {c.CastType("NVARCHAR", 4000)}) as itemsalesname,          
            ItS.item_codename as itemsalescodename,
            CAST(ItP.item_desc as {c.CastType("NVARCHAR", 4000)}) as itempurchasesname,            
            ItP.item_codename as itempurchasescodename,
            ItS.item_tags as itemsales_tags,
            ItP.item_tags as itempurchases_tags,
            II.itin_issales as itin_issales,
            II.invi_code as invi_code,
            CAST(IIT.invt_desc as {c.CastType("NVARCHAR", 4000)}) as invt_desc,
            IIT.invt_uvalue as invt_uvalue,
            IIT.invt_unitmeasurement as invt_unitmeasurement,
            II.itin_date as itin_date,
            II.itin_uvalue as itin_uvalue,
            II.itin_type as itin_type,
            null as period_prev_uvalue_purchases_latest,
            null as period_prev_quant_sales,
            null as period_prev_quant_purchases,
            null as period_prev_quant_adjustment_all,
	    null as period_prev_amount_sales,
	    null as period_prev_amount_purchases,
            null as period_prev_amount_adjustment_all
";

    /// <summary>
    /// Placeholders {0}, {1} and {2} each start a filter line, so passing "--" for one comments
    /// that condition out. itin_visible = 1 is the only condition that is never switched off. The
    /// date bounds are inclusive at both ends.
    /// </summary>
    private static string query_from =
        @"
FROM        [T_ItemsInventory] as II
LEFT JOIN   [Items] as ItS
ON          ItS.item_code = II.item_code_sales
LEFT JOIN   [Items] as ItP
ON          ItP.item_code = II.item_code_purchases

LEFT JOIN   [Invoices] as I
ON          I.invi_code = II.invi_code
AND         I.invi_visible = 1
LEFT JOIN   [VoucherTypeSeries] as VTS
ON          VTS.vtse_code = I.vtse_code
LEFT JOIN   [Customers] as C
ON          I.cust_code = C.cust_code
AND         cust_visible = 1
LEFT JOIN   [InvoiceItems] as IIt
ON          IIt.invt_code = II.invt_code

LEFT JOIN   [RelativeInvoices] as RI 
ON          RI.invi_code = I.invi_code 
AND         RI.invr_visible = 1 
AND         RI.invr_type in (1,2,3,5)
LEFT JOIN   [Invoices] as I_rel
ON          I_rel.invi_code = RI.invi_code2
LEFT JOIN   [VoucherTypeSeries] as VTS_rel
ON          VTS_rel.vtse_code = I_rel.vtse_code

WHERE       itin_visible = 1 
{0} AND      itin_date >= @itin_date_from
{1} AND      itin_date <= @itin_date_to
{2} AND      ItS.item_code = @item_code_sales
ORDER BY    itin_date

";



    // ------------------------------------------------------
    //  Optimized Approach
    // ------------------------------------------------------
    public class Optimized
    {
        // Query to get inventory totals from before the specified date
        public static DataRow[] QueryCurrentTotals(int? item_code_sales = null)
        {
            // Passes no date; the LastMinOfDate call inside QueryPreviousTotals then decides the
            // cut-off.
            return QueryPreviousTotals(item_code_sales, null);
        }
    
        // Main query that gets stock as of a specific date (previous totals)
        public static DataRow[] QueryPreviousTotals(int? item_code_sales = null, DateTime? date_from = null)
        {
            // Normalised once, so the main query and the statistics query below both use exactly
            // the same cut-off.
            date_from = date_from.LastMinOfDate();
        
            // Run both queries and merge results
            var result = QueryPreviousTotalsMain(item_code_sales, date_from);
            // A second round trip that returns one row per item with the period_prev_* sums, which
            // the main query only fills with zero placeholders.
            var statsResult = QueryPreviousStatistics(item_code_sales, date_from);
        
            // The rows of the first result are updated in place and then returned; no new rows are
            // created.
            return CorrelateInventoryDataWithStatistics(result, statsResult);
        }
    
        // Split query into two parts: main data and statistics
        private static DataRow[] QueryPreviousTotalsMain(int? item_code_sales = null, DateTime? date_from = null)
        {
            DBParameters parameters = c.Db.SetParameters();
            // The date is bound as SqlDbType.DateTime, the same type the statistics query uses for
            // its parameter of the same name.
            parameters.With("@itin_date_from", date_from, SqlDbType.DateTime);
        
            string itemFilter = "";
            if (item_code_sales != null)
            {
                parameters.With("@item_code_sales", item_code_sales, null);
                // BuildOptimizedPreviousQueryMain only checks whether this text is empty and
                // writes its own item conditions, so the text itself never reaches that query.
                itemFilter = "AND ItS.item_code = @item_code_sales";
            }
        
            // Use a simplified main query focused on the basic inventory data
            return tornevo.Core.Configuration.conn.QueryScriptToDataRows(
                BuildOptimizedPreviousQueryMain(itemFilter),
                parameters.ToArray());
        }
    
        // Query to get just the statistics for previous totals
        private static DataRow[] QueryPreviousStatistics(int? item_code_sales = null, DateTime? date_from = null)
        {
            DBParameters parameters = c.Db.SetParameters();
            // Same parameter name and type as the main query, so both SQL texts compare against an
            // identical cut-off.
            parameters.With("@itin_date_from", date_from, SqlDbType.DateTime);
        
            string itemFilter = "";
            if (item_code_sales != null)
            {
                parameters.With("@item_code_sales", item_code_sales, null);
                // The column is unqualified because the statistics query reads a single table
                // without an alias.
                itemFilter = "AND item_code_sales = @item_code_sales";
            }
        
            // The item filter text is appended directly after the fixed WHERE conditions, so it
            // must begin with AND.
            return tornevo.Core.Configuration.conn.QueryScriptToDataRows(
                BuildPreviousStatisticsQuery(itemFilter),
                parameters.ToArray());
        }
    
        // Correlate data from both queries
        private static DataRow[] CorrelateInventoryDataWithStatistics(DataRow[] mainData, DataRow[] statsData)
        {
            // Null or empty main data is returned as is, so callers of QueryPreviousTotals may
            // receive null.
            if (mainData == null || mainData.Length == 0)
                return mainData;
            
            // Create a dictionary for quick lookups of statistics
            Dictionary<int, DataRow> statsDict = new Dictionary<int, DataRow>();
            // With no statistics the dictionary stays empty, and every main row keeps its zero
            // placeholders.
            if (statsData != null)
            {
                foreach (DataRow statsRow in statsData)
                {
                    // Rows with a null item code cannot be matched and are skipped; if two rows
                    // share an item code, the later row replaces the earlier one.
                    if (statsRow["item_code_sales"] != DBNull.Value)
                    {
                        int itemCode = Convert.ToInt32(statsRow["item_code_sales"]);
                        statsDict[itemCode] = statsRow;
                    }
                }
            }
        
            // Update main data with statistics
            foreach (DataRow mainRow in mainData)
            {
                // Main rows with a null item code, or with no statistics entry, keep the values
                // the SQL gave them.
                if (mainRow["item_code_sales"] != DBNull.Value)
                {
                    int itemCode = Convert.ToInt32(mainRow["item_code_sales"]);
                    if (statsDict.TryGetValue(itemCode, out DataRow statsRow))
                    {
                        // Statistics are matched by item code only, so every row of that item in
                        // the array receives them, whether it is a summary row or a detail row.
                        CopyStatisticsToMainRow(mainRow, statsRow);
                    }
                }
            }
        
            return mainData;
        }
    
        // Copy statistics from stats row to main row
        private static void CopyStatisticsToMainRow(DataRow mainRow, DataRow statsRow)
        {
            // List of statistics columns to copy
            string[] statsColumns = {
                "period_prev_quant_sales",
                "period_prev_quant_purchases",
                "period_prev_quant_adjustment_all",
                "period_prev_amount_sales",
                "period_prev_amount_purchases",
                "period_prev_amount_adjustment_all"
            };
        
            foreach (string colName in statsColumns)
            {
                // Only columns present in both tables are copied, so renaming a statistics column
                // in only one of the queries stops that column from being copied, and no error is
                // raised.
                if (mainRow.Table.Columns.Contains(colName) && statsRow.Table.Columns.Contains(colName))
                {
                    // The database value is copied as is, DBNull included, so an item whose sums
                    // are null shows null rather than zero.
                    mainRow[colName] = statsRow[colName];
                }
            }
        }
    
        // Build the query for just the statistics part
        private static string BuildPreviousStatisticsQuery(string itemFilter)
        {
            // Sums each item's history before the cut-off by movement type. Type 0 (sales) negates
            // invt_quantity, type 1 (purchases) keeps invt_quantity, type 2 (adjustments) uses
            // itin_quantity, and each amount multiplies the quantity by itin_uvalue. Rows with a
            // zero unit value are left out. Example: sales rows with invt_quantity 3 and 2 at
            // itin_uvalue 10 give period_prev_quant_sales -5 and period_prev_amount_sales -50.
            // Unlike the main query, these sums do not restart at the latest adjustment.
            return @"
SELECT 
    item_code_sales,
    SUM(CASE WHEN itin_type = 0 THEN -1 * invt_quantity ELSE 0 END) 
      AS period_prev_quant_sales,
    SUM(CASE WHEN itin_type = 1 THEN invt_quantity ELSE 0 END) 
      AS period_prev_quant_purchases,
    SUM(CASE WHEN itin_type = 2 THEN itin_quantity ELSE 0 END) 
      AS period_prev_quant_adjustment_all,
    SUM(CASE WHEN itin_type = 0 THEN -1 * invt_quantity * itin_uvalue 
         ELSE 0 END) AS period_prev_amount_sales,
    SUM(CASE WHEN itin_type = 1 THEN invt_quantity * itin_uvalue 
         ELSE 0 END) AS period_prev_amount_purchases,
    SUM(CASE WHEN itin_type = 2 THEN itin_quantity * itin_uvalue 
         ELSE 0 END) AS period_prev_amount_adjustment_all
FROM [T_ItemsInventory]
WHERE itin_type IN (0, 1, 2)
AND itin_visible = 1
AND itin_date < @itin_date_from
AND itin_uvalue <> 0
" + itemFilter + @"
GROUP BY item_code_sales";
        }
    
        // Build the optimized main query part
        private static string BuildOptimizedPreviousQueryMain(string itemFilter)
        {
            // al chooses between an inner and a left join on Items and decides whether each
            // subquery adds the item condition. With a filter, the inner join plus the item
            // condition removes every other item's movements before grouping.
            var al = !string.IsNullOrEmpty(itemFilter);
            // last_adj gives each item's latest adjustment date. last_p first finds each item's
            // newest date with a non-zero purchase or adjustment price, then joins back to read
            // the unit value on that date; if two rows share that date, both come back and MAX in
            // the outer select keeps the larger one. The period_prev_* columns are SUM(0 * ...)
            // placeholders that CorrelateInventoryDataWithStatistics overwrites later.
            return $@"
SELECT      
    {InventoryItemsView.base_dates_select_previous}, 
    {InventoryItemsView.base_invoicetype_select_previous}, 
    {InventoryItemsView.base_invoicetype_rel_select_previous}, 
    {String.Format(InventoryItemsView.base_customers_select_previous, tornevo.Core.Data.InternalCustomer.FullName)}, 
    SUM(II.itin_quantity) as itin_quantity,
    SUM(II.invt_quantity) as invt_quantity,
    II.item_code_sales as item_code_sales,
    null as item_code_purchases,
    CAST(ItS.item_desc as {InventoryItemsView.c.CastType("NVARCHAR", 4000)}) 
      as itemsalesname,          
	  MAX(ItS.item_codename) as itemsalescodename,         
	  CAST(ItS.item_desc as {InventoryItemsView.c.CastType("NVARCHAR", 4000)}) 
      as itempurchasesname, 
    MAX(ItP.item_codename) as itempurchasescodename, 
    MAX(ItS.item_tags) as itemsales_tags,
    MAX(ItP.item_tags) as itempurchases_tags,
    null as itin_issales,
    null as invi_code,
    '' as invt_desc,
    null as invt_uvalue,
    null as invt_unitmeasurement,    
    null as itin_date,
    null as itin_uvalue, 
    null as itin_type,
    MAX(last_p.itin_uvalue) as period_prev_uvalue_purchases_latest,
    -- Previous statistics set to 0 - populated separately (using SUM to get correct type)
    SUM(0 * II.invt_quantity) as period_prev_quant_sales,
    SUM(0 * II.invt_quantity) as period_prev_quant_purchases,
    SUM(0 * II.itin_quantity) as period_prev_quant_adjustment_all,
    SUM(0 * II.invt_quantity * II.itin_uvalue) as period_prev_amount_sales,
    SUM(0 * II.invt_quantity * II.itin_uvalue) as period_prev_amount_purchases,
    SUM(0 * II.itin_quantity * II.itin_uvalue) as period_prev_amount_adjustment_all
FROM [T_ItemsInventory] AS II
{(al?"JOIN":"LEFT JOIN")} [Items] AS ItS 
  ON ItS.item_code = II.item_code_sales
  {(al?" AND ItS.item_code = @item_code_sales":"")}
LEFT JOIN [Items] AS ItP ON ItP.item_code = II.item_code_purchases

-- Latest adjustment date - optimized differently based on filter presence
LEFT JOIN (
    SELECT 
        item_code_sales,
        MAX(itin_date) AS itin_date
    FROM [T_ItemsInventory]
    WHERE itin_type = 2 -- latest Adjustment
    AND itin_visible = 1
    AND itin_date < @itin_date_from
    {(al ? "AND item_code_sales IN (SELECT item_code FROM [Items] " +
             "WHERE item_code = @item_code_sales)" : "")}
    GROUP BY item_code_sales
) AS last_adj ON II.item_code_sales = last_adj.item_code_sales

-- Simplified last purchase join optimized for SQL CE
LEFT JOIN (
    SELECT 
        t.item_code_sales,
        t.itin_uvalue
    FROM [T_ItemsInventory] AS t
    INNER JOIN (
        SELECT 
            item_code_sales, 
            MAX(itin_date) AS max_date
        FROM [T_ItemsInventory]
        WHERE itin_type IN (1, 2)
        AND itin_visible = 1
        AND itin_date < @itin_date_from
        AND itin_uvalue <> 0
        {(al ? "AND item_code_sales IN (SELECT item_code FROM [Items] " +
                 "WHERE item_code = @item_code_sales)" : "")}
        GROUP BY item_code_sales
    ) AS m ON t.item_code_sales = m.item_code_sales 
              AND t.itin_date = m.max_date
    WHERE t.itin_type IN (1, 2)
    AND t.itin_visible = 1
    AND t.itin_date < @itin_date_from
    AND t.itin_uvalue <> 0
    {(al ? "AND t.item_code_sales IN (SELECT item_code FROM [Items] " +
             "WHERE item_code = @item_code_sales)" : "")}
) AS last_p ON II.item_code_sales = last_p.item_code_sales

/*
-- REMOVED FOR PERFORMANCE REASON. 
-- THE APPLICATION CODE EXECUTES THIS SUBQUERY SEPARATELY 
-- AND CORRELATES THE RESULTS
LEFT JOIN (
    SELECT 
        item_code_sales,
        SUM(CASE WHEN itin_type = 0 THEN -1 * invt_quantity ELSE 0 END) 
          AS invi_quantity_sales,
        SUM(CASE WHEN itin_type = 1 THEN invt_quantity ELSE 0 END) 
          AS invi_quantity_purchases,
        SUM(CASE WHEN itin_type = 2 THEN itin_quantity ELSE 0 END) 
          AS quantity_adjustment,
        SUM(CASE WHEN itin_type = 0 THEN -1 * invt_quantity * itin_uvalue 
             ELSE 0 END) AS invi_amount_sales,
        SUM(CASE WHEN itin_type = 1 THEN invt_quantity * itin_uvalue 
             ELSE 0 END) AS invi_amount_purchases,
        SUM(CASE WHEN itin_type = 2 THEN itin_quantity * itin_uvalue 
             ELSE 0 END) AS amount_adjustment
    FROM [T_ItemsInventory]
    WHERE itin_type IN (0, 1, 2)
    AND itin_visible = 1
    AND itin_date < @itin_date_from
    AND itin_uvalue <> 0
    GROUP BY item_code_sales
) AS prev_s ON II.item_code_sales = prev_s.item_code_sales
*/

WHERE II.itin_visible = 1
AND II.itin_type IN (0, 1, 2)
AND II.itin_date < @itin_date_from
AND II.itin_date >= COALESCE(last_adj.itin_date, '2001-01-01')

GROUP BY
    II.item_code_sales,
    CAST(ItS.item_desc as {InventoryItemsView.c.CastType("NVARCHAR", 4000)}), 
	  CAST(ItP.item_desc as {InventoryItemsView.c.CastType("NVARCHAR", 4000)})";
        }

        /// <summary>
        /// Item filter used by the instance method GetData; the static helpers take the item code
        /// as an argument instead.
        /// </summary>
        private int? Selected_ItemCodeSales { get; set; }

        public Optimized(int? item_code_sales)
        {
            Selected_ItemCodeSales = item_code_sales;
        }
        
        // Main query that returns data for a specified date range
        public object GetData(DateTime? from, DateTime? to, ActivityEnum? activity)
        {
            DBParameters parameters = c.Db.SetParameters();
            // Both parameters always carry a date, falling back to the SqlDateTime bounds, while
            // the two marker strings below look at whether a date was actually passed.
            parameters.With("@itin_date_from", from ?? (DateTime)SqlDateTime.MinValue, SqlDbType.DateTime);
            parameters.With("@itin_date_to", to ?? (DateTime)SqlDateTime.MaxValue, SqlDbType.DateTime);

            string itemFilter = "";
            if (Selected_ItemCodeSales != null)
            {
                // Added only when an item is selected, together with the filter text that refers
                // to it.
                parameters.With("@item_code_sales", Selected_ItemCodeSales.Value, null);
                itemFilter = " AND ItS.item_code = @item_code_sales ";
            }

            // Date filter conditions
            string hasFromDate = (!from.HasValue) ? "--" : "";
            string hasToDate = (!to.HasValue) ? "--" : "";

            // Replace renames the itin_date_col alias in both SELECT lists to itin_date before
            // formatting, so the column keeps the name the other paths use. The templates were
            // built with {{n}} escapes, which became {n} placeholders, and the summary part takes
            // {0} for its item filter line. Both SELECT lists end with sort_order, 1 for summary
            // rows and 2 for detail rows, which comes back as an extra result column.
            var result1 = tornevo.Core.Configuration.conn.QueryScriptToDataRows(
                String.Format(
                    query_previous_select_optimized
                    .Replace("itin_date_col", "itin_date") + // Fix column name
                    query_previous_from_optimized +
                    " UNION ALL " +
                    query_select_optimized
                    .Replace("itin_date_col", "itin_date") +
                    query_from_optimized,

                    itemFilter,
                    hasFromDate,
                    hasToDate,
                    itemFilter),
                parameters.ToArray());

            // Fetch statistics for previous period and correlate
            var statsResult = QueryPreviousStatistics(Selected_ItemCodeSales, from);
            // Statistics are keyed by item code, so they are copied onto every row of a matching
            // item, including its detail rows.
            return CorrelateInventoryDataWithStatistics(result1, statsResult);
        }
            
        /// <summary>
        /// Copies of the outer fragments. Keeping them inside Optimized means that the templates
        /// below are built from this nested class's own static fields, in textual order.
        /// </summary>
        public static string base_invoicetype_select =
            @"
        I.invi_intcode as invoicecode,
        I.invi_type,
        VTS.vtse_name as seriesname";

        public static string base_invoicetype_rel_select =
            @"
        I_rel.invi_intcode as invoicecode_rel,
        I_rel.invi_type as invi_type_rel,
        VTS_rel.vtse_name as seriesname_rel";

        /// <summary>
        /// Works like the outer common_dates: the literal "{0}" passed to DatePartSQLText survives
        /// as a placeholder, and base_dates_select and base_dates_select_previous fill it.
        /// </summary>
        public static string common_dates =
            @"
              {0} as fulldatetime,
              {0} as FullDatetimePivot, " +
                $@"
              {c.DatePartSQLText(DatePartEnum.Month, "{0}")} as month,
              {c.DatePartSQLText(DatePartEnum.Weekday, "{0}")} as weekday,
              {c.DatePartSQLText(DatePartEnum.Year, "{0}")} as year,
              {c.DatePartSQLText(DatePartEnum.Quarter, "{0}")} as quarter";

        public static string base_dates_select = String.Format(common_dates, "itin_date");

        public static string base_customers_select =
            @"
          CASE WHEN     C.cust_intcode = 0 
                        THEN '{0}' 
          WHEN          C.cust_isindividual > 0 
                        THEN C.cust_firstname + ' ' + C.cust_lastname
          ELSE          C.cust_name end
          AS            customer,
          CASE WHEN     C.cust_intcode = 0
                        THEN ''
          ELSE          C.cust_afm end
          AS            customerafm,
          CASE WHEN     C.cust_intcode = 0
                        THEN ''
          ELSE          C.cust_area end
          AS            customerarea";

        /// <summary>
        /// Summary rows take their date parts from the newest movement in each group.
        /// </summary>
        public static string base_dates_select_previous = String.Format(common_dates, "MAX(II.itin_date)");

        public static string base_invoicetype_select_previous =
            @"
          '' as invoicecode,
          null as invi_type,
          '' as seriesname";

        public static string base_invoicetype_rel_select_previous =
            @"
          '' as invoicecode_rel,
          null as invi_type_rel,
          '' as seriesname_rel";

        /// <summary>
        /// Has no {0}, so formatting it with InternalCustomer.FullName leaves it unchanged and
        /// summary customer fields stay blank.
        /// </summary>
        private static string base_customers_select_previous =
            @"
          '' AS       customer,
          '' AS       customerafm,
          '' AS       customerarea";
          
        // Optimized query for previous results
        public static string query_previous_select_optimized = 
    $@"
SELECT      
    {InventoryItemsView.Optimized.base_dates_select_previous}, 
    {InventoryItemsView.Optimized.base_invoicetype_select_previous}, 
    {InventoryItemsView.Optimized.base_invoicetype_rel_select_previous}, 
    {String.Format(InventoryItemsView.Optimized.base_customers_select_previous, tornevo.Core.Data.InternalCustomer.FullName)}, 
    SUM(II.itin_quantity) as itin_quantity,
    SUM(II.invt_quantity) as invt_quantity,
    II.item_code_sales,
    null as item_code_purchases,
    CAST(ItS.item_desc as {InventoryItemsView.c.CastType("NVARCHAR", 4000)}) 
      as itemsalesname,          
	  MAX(ItS.item_codename) as itemsalescodename,
    CAST(ItS.item_desc as {InventoryItemsView.c.CastType("NVARCHAR", 4000)}) 
      as itempurchasesname,  
    MAX(ItP.item_codename) as itempurchasescodename, 
    MAX(ItS.item_tags) as itemsales_tags,
    MAX(ItP.item_tags) as itempurchases_tags,
    null as itin_issales,
    null as invi_code,
    '' as invt_desc,
    null as invt_uvalue,
    null as invt_unitmeasurement,    
    null as itin_date_col, -- Renamed to avoid conflict with ORDER BY
    null as itin_uvalue, 
    null as itin_type,
    MAX(lp.itin_uvalue) as period_prev_uvalue_purchases_latest,
    -- Previous statistics set to 0 - populated separately (using SUM to get correct type)
    SUM(0 * II.invt_quantity) as period_prev_quant_sales,
    SUM(0 * II.invt_quantity) as period_prev_quant_purchases,
    SUM(0 * II.itin_quantity) as period_prev_quant_adjustment_all,
    SUM(0 * II.invt_quantity * II.itin_uvalue) as period_prev_amount_sales,
    SUM(0 * II.invt_quantity * II.itin_uvalue) as period_prev_amount_purchases,
    SUM(0 * II.itin_quantity * II.itin_uvalue) as period_prev_amount_adjustment_all,
    1 as sort_order -- Added for consistent ordering with UNION";

        /// <summary>
        /// Same per-item summary as BuildOptimizedPreviousQueryMain, but always with an inner join
        /// on Items, so movements whose item code has no Items row are dropped. The {{0}} escape
        /// becomes the {0} placeholder that takes the item filter line, placed after the date
        /// conditions and before GROUP BY.
        /// </summary>
        public static string query_previous_from_optimized =
$@"
FROM [T_ItemsInventory] AS II
JOIN [Items] AS ItS ON ItS.item_code = II.item_code_sales
LEFT JOIN [Items] AS ItP ON ItP.item_code = II.item_code_purchases

-- Latest adjustment date
LEFT JOIN (
    SELECT 
        item_code_sales,
        MAX(itin_date) AS itin_date
    FROM [T_ItemsInventory]
    WHERE itin_type = 2
    AND itin_visible = 1
    AND itin_date < @itin_date_from
    GROUP BY item_code_sales
) AS la ON II.item_code_sales = la.item_code_sales

-- Last purchase with value
LEFT JOIN (
    SELECT 
        t.item_code_sales,
        t.itin_uvalue
    FROM [T_ItemsInventory] AS t
    INNER JOIN (
        SELECT 
            item_code_sales, 
            MAX(itin_date) AS max_date
        FROM [T_ItemsInventory]
        WHERE itin_type IN (1, 2)
        AND itin_visible = 1
        AND itin_date < @itin_date_from
        AND itin_uvalue <> 0
        GROUP BY item_code_sales
    ) AS m ON t.item_code_sales = m.item_code_sales 
              AND t.itin_date = m.max_date
    WHERE t.itin_type IN (1, 2)
    AND t.itin_visible = 1
    AND t.itin_date < @itin_date_from
    AND t.itin_uvalue <> 0
) AS lp ON II.item_code_sales = lp.item_code_sales

/*
-- REMOVED FOR PERFORMANCE REASON. 
-- THE APPLICATION CODE EXECUTES THIS SUBQUERY SEPARATELY 
-- AND CORRELATES THE RESULTS
LEFT JOIN (
    SELECT 
        item_code_sales,
        SUM(CASE WHEN itin_type = 0 THEN -1 * invt_quantity ELSE 0 END) 
          AS invi_quantity_sales,
        SUM(CASE WHEN itin_type = 1 THEN invt_quantity ELSE 0 END) 
          AS invi_quantity_purchases,
        SUM(CASE WHEN itin_type = 2 THEN itin_quantity ELSE 0 END) 
          AS quantity_adjustment,
        SUM(CASE WHEN itin_type = 0 THEN -1 * invt_quantity * itin_uvalue 
             ELSE 0 END) AS invi_amount_sales,
        SUM(CASE WHEN itin_type = 1 THEN invt_quantity * itin_uvalue 
             ELSE 0 END) AS invi_amount_purchases,
        SUM(CASE WHEN itin_type = 2 THEN itin_quantity * itin_uvalue 
             ELSE 0 END) AS amount_adjustment
    FROM [T_ItemsInventory]
    WHERE itin_type IN (0, 1, 2)
    AND itin_visible = 1
    AND itin_date < @itin_date_from
    AND itin_uvalue <> 0
    GROUP BY item_code_sales
) AS ps ON II.item_code_sales = ps.item_code_sales
*/

WHERE II.itin_visible = 1
AND II.itin_type IN (0, 1, 2)
AND II.itin_date < @itin_date_from
AND II.itin_date >= COALESCE(la.itin_date, '2001-01-01')
{{0}}
GROUP BY
    II.item_code_sales,
    CAST(ItS.item_desc as {InventoryItemsView.c.CastType("NVARCHAR", 4000)}),
    CAST(ItP.item_desc as {InventoryItemsView.c.CastType("NVARCHAR", 4000)})";

        // Optimized Select Query
        private static string query_select_optimized = 
$@"
SELECT
    {InventoryItemsView.Optimized.base_dates_select},
    {InventoryItemsView.Optimized.base_invoicetype_select},
    {InventoryItemsView.Optimized.base_invoicetype_rel_select},
    {String.Format(
        InventoryItemsView.Optimized.base_customers_select, 
        tornevo.Core.Data.InternalCustomer.FullName)},
    II.itin_quantity,
    II.invt_quantity,
    II.item_code_sales,
    II.item_code_purchases,
    CAST(ItS.item_desc as {
        InventoryItemsView.c.CastType("NVARCHAR", 4000)}) 
      as itemsalesname,          
    ItS.item_codename as itemsalescodename,
    CAST(ItP.item_desc as {
        InventoryItemsView.c.CastType("NVARCHAR", 4000)}) 
      as itempurchasesname, 
    ItP.item_codename as itempurchasescodename,
    ItS.item_tags as itemsales_tags,
    ItP.item_tags as itempurchases_tags,
    II.itin_issales as itin_issales,
    II.invi_code as invi_code,
    CAST(IIT.invt_desc as {
        InventoryItemsView.c.CastType("NVARCHAR", 4000)}) as invt_desc,
    IIT.invt_uvalue as invt_uvalue,
    IIT.invt_unitmeasurement as invt_unitmeasurement,
    II.itin_date as itin_date_col, -- Renamed to match first query
    II.itin_uvalue as itin_uvalue,
    II.itin_type as itin_type,
    null as period_prev_uvalue_purchases_latest,
    0 * II.invt_quantity as period_prev_quant_sales,
    0 * II.invt_quantity as period_prev_quant_purchases,
    0 * II.itin_quantity as period_prev_quant_adjustment_all,
    0 * II.invt_quantity * II.itin_uvalue as period_prev_amount_sales,
    0 * II.invt_quantity * II.itin_uvalue as period_prev_amount_purchases,
    0 * II.itin_quantity * II.itin_uvalue as period_prev_amount_adjustment_all,
    2 as sort_order -- Added for consistent ordering with UNION";

        // Optimized From and Where clause - maintaining essential JOINs with filter params
        private static string query_from_optimized =
$@"
FROM [T_ItemsInventory] AS II
-- Use direct JOIN for main tables 
JOIN [Items] AS ItS ON ItS.item_code = II.item_code_sales {{2}}
LEFT JOIN [Items] AS ItP ON ItP.item_code = II.item_code_purchases

-- Invoice related joins with simplified conditions
LEFT JOIN [Invoices] AS I ON I.invi_code = II.invi_code 
  AND I.invi_visible = 1
LEFT JOIN [VoucherTypeSeries] AS VTS ON VTS.vtse_code = I.vtse_code
LEFT JOIN [Customers] AS C ON I.cust_code = C.cust_code 
  AND cust_visible = 1
LEFT JOIN [InvoiceItems] AS IIt ON IIt.invt_code = II.invt_code

-- Related invoice joins
LEFT JOIN [RelativeInvoices] AS RI ON RI.invi_code = I.invi_code 
  AND RI.invr_visible = 1 AND RI.invr_type in (1,2,3,5)
LEFT JOIN [Invoices] AS I_rel ON I_rel.invi_code = RI.invi_code2
LEFT JOIN [VoucherTypeSeries] AS VTS_rel 
  ON VTS_rel.vtse_code = I_rel.vtse_code

-- Main filtering conditions
WHERE II.itin_visible = 1 
{{0}}AND II.itin_date >= @itin_date_from
{{1}}AND II.itin_date <= @itin_date_to";

    }

    // ------------------------------------------------------
    //  Optimized 2 Approach
    // ------------------------------------------------------
    public class Optimized2
    {
        /// <summary>
        /// Item filter for GetData; the static helpers of this class take it as an argument.
        /// </summary>
        private int? Selected_ItemCodeSales { get; set; }
        public Optimized2(int? item_code_sales)
        {
            Selected_ItemCodeSales = item_code_sales;
        }

        /// <summary>
        /// Runs four summary queries plus one more per distinct adjustment date, and one detail
        /// query, then concatenates the results. The only ordering is the ORDER BY itin_date inside
        /// the detail query, and all summary rows come first.
        /// </summary>
        public object GetData(DateTime? from, DateTime? to, ActivityEnum? activity)
        {
            // With the SqlDateTime bounds filled in, from.Value and to.Value below never throw.
            from = from ?? (DateTime)SqlDateTime.MinValue;
            to = to ?? (DateTime)SqlDateTime.MaxValue;

            // The period start is the summary cut-off, so summary rows cover movements before it
            // and detail rows cover movements from it onwards.
            var summaryRows = QueryPreviousTotals(Selected_ItemCodeSales, from);
            var detailRows = FetchDetailRows(Selected_ItemCodeSales, from.Value, to.Value);
            // The result is a DataRow array whose rows belong to different DataTables, one per
            // query.
            var result = MergeRowSets(summaryRows, detailRows);
            return result;
        }

        /// <summary>
        /// Reuses the outer query_select and query_from. Both date lines stay active because from
        /// and to always have values here, and the {2} line is commented out when no item is
        /// selected.
        /// </summary>
        private DataRow[] FetchDetailRows(int? item_code_sales, DateTime from, DateTime to)
        {
            DBParameters parameters = c.Db.SetParameters();
            parameters.With("@itin_date_from", from, SqlDbType.DateTime);
            parameters.With("@itin_date_to", to, SqlDbType.DateTime);
            if (item_code_sales != null)
                parameters.With("@item_code_sales", item_code_sales.Value, null);

            // Only the detail rows pass through the ORDER BY itin_date inside query_from.
            return tornevo.Core.Configuration.conn.QueryScriptToDataRows(
                String.Format(
                    InventoryItemsView.query_select +
                    InventoryItemsView.query_from,
                    "", // from-date filter enabled
                    "", // to-date filter enabled
                    (!item_code_sales.HasValue) ? "--" : ""),  // e.g. AND ItS.item_code = @item_code_sales
                parameters.ToArray());
        }
        
        /// <summary>
        /// Never returns null when summary is empty: a null detail array becomes an empty array.
        /// Example: 3 summary rows and 10 detail rows give 13 rows, with the summary rows first; a
        /// null or empty detail array returns the summary array itself.
        /// </summary>
        private static DataRow[] MergeRowSets(DataRow[] summary, DataRow[] detail)
        {
            // If summary has zero rows, just return detail.
            if (summary == null || summary.Length == 0)
                return detail ?? Array.Empty<DataRow>();

            // If detail has zero rows, return just the summary.
            if (detail == null || detail.Length == 0)
                return summary;

            // Combine them by simply concatenating.
            // No overlap check needed if the queries differ in date filters.
            return summary.Concat(detail).ToArray();
        }

        // 1) Query the current totals (same logic as Optimized.QueryCurrentTotals).
        public static DataRow[] QueryCurrentTotals(int? item_code_sales = null)
        {
            // Passes no date, so LastMinOfDate inside QueryPreviousTotals decides the cut-off.
            return QueryPreviousTotals(item_code_sales, null);
        }

        // 2) Query the previous totals (same logic as Optimized.QueryPreviousTotals).
        public static DataRow[] QueryPreviousTotals(int? item_code_sales = null, DateTime? date_from = null)
        {
            // Step 1: Normalize the requested "date_from"
            date_from = date_from.LastMinOfDate();
            // dateTo is the cut-off; each helper below keeps only movements with itin_date
            // strictly before it.
            DateTime dateTo = date_from.Value;

            // Step 2: Fetch last adjustment date for each item (type=2)
            var adjMap = FetchCutoffDates(item_code_sales, dateTo);

            // Step 3: Fetch last purchase with value (uvalue not 0) 
            var lastPurchaseMap = FetchLatestPrices(item_code_sales, dateTo);

            // Step 4: Fetch previous statistics (the old "previous purchases/adj" aggregates)
            var previousStatsRows = FetchPreviousStatistics(item_code_sales, dateTo);

            // Group items by date
            // We'll store each group’s results in a list
            var mergedRows = new List<DataRow>();

            // Group items by their last adjustment date:
            // e.g. Dictionary<DateTime, List<int>> groupedByDate
            // Then, for each date group, we call FetchAggregatedRows once
            var groupedByDate = adjMap
                .GroupBy(kvp =>
                    kvp.Value) // group by DateTime (the adjusted date)
                .ToDictionary(
                    g => g.Key, // groupKey = DateTime
                    g => new HashSet<int>(g.Select(kvp => kvp.Key))
                    // the item codes in that group
                );

            // For each distinct adjusted date => call aggregator once
            foreach (var kv in groupedByDate)
            {
                // Each key is a distinct adjustment date, and its set lists the items whose latest
                // adjustment falls on that date.
                DateTime groupDate = kv.Key;

                // Each call aggregates all items, or the selected one, from groupDate onwards, so
                // rows for items whose own adjustment date is different are discarded below.
                // Example: items 5 and 7 adjusted on day D1 and item 9 on day D2 lead to two
                // calls, and the D1 call keeps only the rows for items 5 and 7.
                var rows = FetchAggregatedRows(item_code_sales, dateTo, groupDate);
                // A null result from the connection skips that date group without failing the
                // whole summary.
                if (rows == null) continue;

                // Only add rows whose item is in kv.Value
                foreach (DataRow r in rows)
                {
                    // Rows with a null item code cannot be matched to a group and are left out.
                    if (r["item_code_sales"] == DBNull.Value)
                        continue;

                    int itemCode = Convert.ToInt32(r["item_code_sales"]);
                    // The HashSet makes this membership test cheap even when many items share one
                    // adjustment date.
                    if (kv.Value.Contains(itemCode))
                        mergedRows.Add(r);
                }
            }

            // Items without any adjustment are aggregated
            // from the default fallback date '2001-01-01'
            DateTime defaultFallbackDateTime = new DateTime(2001, 1, 1);

            // Covers items with no adjustment before the cut-off by aggregating from the fixed
            // fallback date, which matches the COALESCE default in the SQL paths. Example: an item
            // that was never adjusted appears only in this result and is kept; an adjusted item
            // also appears here but is skipped, because its own date group has already produced
            // its row.
            var fallbackRows = FetchAggregatedRows(item_code_sales, dateTo, defaultFallbackDateTime);
            if (fallbackRows != null)
            {
                // We'll only add those which are not in adjMap 
                // (i.e. items that had no adjustment)
                foreach (DataRow r in fallbackRows)
                {
                    if (r["item_code_sales"] == DBNull.Value)
                        continue;

                    int itemCode = Convert.ToInt32(r["item_code_sales"]);
                    // Items in adjMap are excluded because their row from the fallback date would
                    // also count movements from before their adjustment.
                    if (!adjMap.ContainsKey(itemCode))
                        mergedRows.Add(r);
                }
            }

            // Merge latest prices data
            MergeLatestPrices(mergedRows, lastPurchaseMap);

            // Merge previous statistics adjustments
            // This modifies 'mergedRows' with the old aggregated numbers,
            // (the "period_prev_*" columns),
            // typically per item_code_sales
            MergePreviousStatistics(mergedRows, previousStatsRows);

            // The rows are not imported into a single table; each stays attached to the DataTable
            // of the query that produced it.
            var finalRows = mergedRows.ToArray();

            return finalRows;
        }

        
        // FetchCutoffDates: get last adjustment per item
        private static Dictionary<int, DateTime> FetchCutoffDates(int? item_code_sales, DateTime dateTo)
        {
            // Build the query for each item's last adjustment date
            DBParameters parameters = c.Db.SetParameters();
            // Although named @itin_date_from, the parameter holds the cut-off dateTo; the helper
            // queries all use this same name.
            parameters.With("@itin_date_from", dateTo, SqlDbType.DateTime);
            // Added only with an item code, in step with the conditional filter line in the SQL
            // below.
            if (item_code_sales.HasValue)
                parameters.With("@item_code_sales", item_code_sales.Value, null);

            // This returns rows with 'item_code_sales' and 'last_adj_date'.
            DataRow[] adjRows = tornevo.Core.Configuration.conn.QueryScriptToDataRows(@"
SELECT item_code_sales, MAX(itin_date) AS last_adj_date
FROM [T_ItemsInventory]
WHERE itin_type = 2
  AND itin_visible = 1
  AND itin_date < @itin_date_from
" + (item_code_sales.HasValue ? "AND item_code_sales = @item_code_sales" : "") + @"
GROUP BY item_code_sales",
                parameters.ToArray());

            // If no adjustments found, return an empty map
            var adjMap = new Dictionary<int, DateTime>();
            // A null result gives an empty map, so every item then takes the fallback aggregation
            // in QueryPreviousTotals.
            if (adjRows == null)
                return adjMap;

            foreach (DataRow r in adjRows)
            {
                // Rows lacking either value are skipped, so their items count as never adjusted.
                if (r["item_code_sales"] == DBNull.Value || r["last_adj_date"] == DBNull.Value)
                    continue;
                int itmCode = Convert.ToInt32(r["item_code_sales"]);
                // GROUP BY gives one row per item, so each key is written once.
                adjMap[itmCode] = Convert.ToDateTime(r["last_adj_date"]);
            }
            return adjMap;
        }

        // FetchLatestPrices: get last purchase with a non-zero uvalue
        private static Dictionary<int, object> FetchLatestPrices(int? item_code_sales, DateTime dateTo)
        {
            DBParameters parameters = c.Db.SetParameters();
            // Same cut-off and parameter name as the other helpers, so all summary figures stop at
            // the same point.
            parameters.With("@itin_date_from", dateTo, SqlDbType.DateTime);
            if (item_code_sales.HasValue)
                parameters.With("@item_code_sales", item_code_sales.Value, null);

            // Two forms of the filter are needed: the outer query uses the alias t, while the
            // inner subquery reads the table without an alias.
            string itemFilter = item_code_sales.HasValue ? "AND item_code_sales = @item_code_sales" : "";
            string itemFilterT = item_code_sales.HasValue ? "AND t.item_code_sales = @item_code_sales" : "";

            // The inner query finds each item's newest date among purchase (type 1) and adjustment
            // (type 2) rows with a non-zero unit value before the cut-off. The join back to the
            // table reads the unit value on that date under the same conditions.
            DataRow[] rows = tornevo.Core.Configuration.conn.QueryScriptToDataRows(@"
SELECT t.item_code_sales, t.itin_uvalue
FROM [T_ItemsInventory] AS t
INNER JOIN (
  SELECT item_code_sales, MAX(itin_date) AS max_date
  FROM [T_ItemsInventory]
  WHERE itin_type IN (1, 2)
    AND itin_visible = 1
    AND itin_date < @itin_date_from
    AND itin_uvalue <> 0
  " + itemFilter + @"
  GROUP BY item_code_sales
) AS m ON t.item_code_sales = m.item_code_sales
       AND t.itin_date = m.max_date
WHERE t.itin_type IN (1, 2)
  AND t.itin_visible = 1
  AND t.itin_date < @itin_date_from
  AND t.itin_uvalue <> 0
" + itemFilterT,
                parameters.ToArray());

            // Build map from item => last purchase uvalue
            var priceMap = new Dictionary<int, object>();
            // A null result gives an empty map, and the rows then keep their zero placeholder
            // price.
            if (rows == null)
                return priceMap;

            foreach (DataRow r in rows)
            {
                // A row without an item code cannot be attached to any summary row and is skipped.
                if (r["item_code_sales"] == DBNull.Value)
                    continue;
                int itmCode = Convert.ToInt32(r["item_code_sales"]);
                // If several rows share the newest date, each overwrites the one before, so the
                // value read last is kept. The raw object is stored and copied as is later.
                priceMap[itmCode] = r["itin_uvalue"];
            }
            return priceMap;
        }

        // FetchAggregatedRows: aggregated inventory for items after last_adj to date_from
        private static DataRow[] FetchAggregatedRows(
            int? item_code_sales,
            DateTime dateTo,
            DateTime lastAdjDate)
        {
            // A fresh parameter set per call, because this method runs once per adjustment date
            // and once more for the fallback.
            DBParameters parameters = c.Db.SetParameters();
            parameters.With("@itin_date_from", dateTo, SqlDbType.DateTime);
            // @last_adj_date is inclusive, so the adjustment row itself is part of the sum and its
            // quantity becomes the starting stock.
            parameters.With("@last_adj_date", lastAdjDate, SqlDbType.DateTime);

            // Only added when an item is selected; without it the query aggregates every item, and
            // the caller filters the rows by date group.
            if (item_code_sales.HasValue)
                parameters.With("@item_code_sales", item_code_sales.Value, null);

            // The column list mirrors query_previous_select, so these rows line up with the detail
            // rows from query_select. period_prev_uvalue_purchases_latest is SUM(0 * itin_uvalue),
            // which is zero, or null when every unit value is null; MergeLatestPrices overwrites
            // it for items with a known price.
            return tornevo.Core.Configuration.conn.QueryScriptToDataRows(@"
SELECT
  " + InventoryItemsView.base_dates_select_previous + @",
  " + InventoryItemsView.base_invoicetype_select_previous + @",
  " + InventoryItemsView.base_invoicetype_rel_select_previous + @",
  " + String.Format(InventoryItemsView.base_customers_select_previous, tornevo.Core.Data.InternalCustomer.FullName) + @",
  SUM(II.itin_quantity) AS itin_quantity,
  SUM(II.invt_quantity) AS invt_quantity,
  II.item_code_sales AS item_code_sales,
  null AS item_code_purchases,
  CAST(ItS.item_desc AS " + c.CastType("NVARCHAR", 4000) + @") AS itemsalesname,
  MAX(ItS.item_codename) AS itemsalescodename,
  CAST(ItS.item_desc AS " + c.CastType("NVARCHAR", 4000) + @") AS itempurchasesname,
  MAX(ItP.item_codename) AS itempurchasescodename,
  MAX(ItS.item_tags) AS itemsales_tags,
  MAX(ItP.item_tags) AS itempurchases_tags,
  null AS itin_issales,
  null AS invi_code,
  '' AS invt_desc,
  null AS invt_uvalue,
  null AS invt_unitmeasurement,
  null AS itin_date,
  null AS itin_uvalue,
  null AS itin_type,
  SUM(0 * II.itin_uvalue) AS period_prev_uvalue_purchases_latest,
  SUM(0 * II.invt_quantity) AS period_prev_quant_sales,
  SUM(0 * II.invt_quantity) AS period_prev_quant_purchases,
  SUM(0 * II.itin_quantity) AS period_prev_quant_adjustment_all,
  SUM(0 * II.invt_quantity * II.itin_uvalue) AS period_prev_amount_sales,
  SUM(0 * II.invt_quantity * II.itin_uvalue) AS period_prev_amount_purchases,
  SUM(0 * II.itin_quantity * II.itin_uvalue) AS period_prev_amount_adjustment_all
FROM [T_ItemsInventory] AS II
LEFT JOIN [Items] AS ItS ON ItS.item_code = II.item_code_sales
LEFT JOIN [Items] AS ItP ON ItP.item_code = II.item_code_purchases
WHERE II.itin_visible = 1
  AND II.itin_type IN (0, 1, 2)
  AND II.itin_date < @itin_date_from
  AND II.itin_date >= @last_adj_date
" + (item_code_sales.HasValue ? "AND II.item_code_sales = @item_code_sales" : "") + @"
GROUP BY
  II.item_code_sales,
  CAST(ItS.item_desc AS " + c.CastType("NVARCHAR", 4000) + @"),
  CAST(ItP.item_desc AS " + c.CastType("NVARCHAR", 4000) + @")",
            parameters.ToArray());
        }

        // FetchPreviousStatistics: old aggregator for period_prev_* columns
        private static DataRow[] FetchPreviousStatistics(int? item_code_sales, DateTime dateTo)
        {
            // Same sums as the Optimized statistics query, taken over each item's whole history
            // before the cut-off rather than since its latest adjustment.
            DBParameters parameters = c.Db.SetParameters();
            parameters.With("@itin_date_from", dateTo, SqlDbType.DateTime);
            // The parameter is added only together with the conditional filter line appended to
            // the SQL below.
            if (item_code_sales.HasValue)
                parameters.With("@item_code_sales", item_code_sales.Value, null);

            // Each period_prev_* alias here matches a column in FetchAggregatedRows, which is what
            // MergePreviousStatistics relies on when it copies by name.
            return tornevo.Core.Configuration.conn.QueryScriptToDataRows(@"
SELECT
  item_code_sales,
  SUM(CASE WHEN itin_type = 0
    THEN -1 * invt_quantity ELSE 0 END) AS period_prev_quant_sales,
  SUM(CASE WHEN itin_type = 1
    THEN invt_quantity ELSE 0 END) AS period_prev_quant_purchases,
  SUM(CASE WHEN itin_type = 2
    THEN itin_quantity ELSE 0 END) AS period_prev_quant_adjustment_all,
  SUM(CASE WHEN itin_type = 0
    THEN -1 * invt_quantity * itin_uvalue
    ELSE 0 END) AS period_prev_amount_sales,
  SUM(CASE WHEN itin_type = 1
    THEN invt_quantity * itin_uvalue
    ELSE 0 END) AS period_prev_amount_purchases,
  SUM(CASE WHEN itin_type = 2
    THEN itin_quantity * itin_uvalue
    ELSE 0 END) AS period_prev_amount_adjustment_all
FROM [T_ItemsInventory]
WHERE itin_type IN (0, 1, 2)
  AND itin_visible = 1
  AND itin_date < @itin_date_from
  AND itin_uvalue <> 0
" + (item_code_sales.HasValue ? "AND item_code_sales = @item_code_sales" : "") + @"
GROUP BY item_code_sales",
                parameters.ToArray());
        }

        // MergeLatestPrices: attach last purchase uvalue
        private static void MergeLatestPrices(
            List<DataRow> rows,
            Dictionary<int, object> prices)
        {
            // Rows are updated in place; items missing from the map keep the placeholder from
            // FetchAggregatedRows.
            foreach (DataRow r in rows)
            {
                if (r["item_code_sales"] == DBNull.Value)
                    continue;

                int itmCode = Convert.ToInt32(r["item_code_sales"]);
                // Only items found in the map are written, so a missing price never replaces the
                // existing value with null.
                if (prices.TryGetValue(itmCode, out object price))
                {
                    // Overwrite "period_prev_uvalue_purchases_latest"
                    r["period_prev_uvalue_purchases_latest"] = price;
                }
            }
        }

        // MergePreviousStatistics: copy the old "period_prev_*" columns
        private static void MergePreviousStatistics(List<DataRow> rows, DataRow[] statsData)
        {
            // With no statistics, every row keeps its zero placeholders from FetchAggregatedRows.
            if (statsData == null || statsData.Length == 0)
                return;

            // Create dictionary from item_code_sales to the stats DataRow
            var statsDict = new Dictionary<int, DataRow>(statsData.Length);
            foreach (DataRow s in statsData)
            {
                if (s["item_code_sales"] != DBNull.Value)
                {
                    int code = Convert.ToInt32(s["item_code_sales"]);
                    // If the same item code appears twice, the later statistics row replaces the
                    // earlier one.
                    statsDict[code] = s;
                }
            }

            // Columns that contain "period_prev_*"
            string[] statsCols = {
            "period_prev_quant_sales",
            "period_prev_quant_purchases",
            "period_prev_quant_adjustment_all",
            "period_prev_amount_sales",
            "period_prev_amount_purchases",
            "period_prev_amount_adjustment_all"
        };

            // Loop through each row (and its item code)
            // and update columns from the stats dictionary
            foreach (DataRow r in rows)
            {
                // Rows without an item code have no statistics to receive and are skipped.
                if (r["item_code_sales"] == DBNull.Value)
                    continue;

                int itmCode = Convert.ToInt32(r["item_code_sales"]);
                // Items with no history before the cut-off that has a non-zero unit value have no
                // statistics row and keep their zeros.
                if (!statsDict.TryGetValue(itmCode, out var sr))
                    continue;

                foreach (string colName in statsCols)
                {
                    // Only copy if the dataRow has that column
                    // and the stats row also has that column
                    if (r.Table.Columns.Contains(colName)
                        && sr.Table.Columns.Contains(colName))
                    {
                        // The value is copied as is, DBNull included, so an item whose sums are
                        // null shows null.
                        r[colName] = sr[colName];
                    }
                }
            }
        }

    } // End of Optimized2

}
