/*
 * Builds a consolidated inventory report per sales item from T_ItemsInventory movements joined to
 * Items, optionally limited to one sales item. GetData first runs the grouped main query. For each
 * item, that query's window starts at the item's latest visible adjustment before the end date. It
 * then runs a second query that totals each item's whole history up to the same end date. Those
 * totals are copied into the matching main rows by sales item code, and the edited rows become the
 * view's data.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using alneria.Connectivity;
using System.Data;
using System.Data.SqlTypes;

using tornevo.Core.ORM.Model;
using tornevo.Core.API;
using tornevo.Core.Model;
using System.Data.Common;

namespace tornevo.Core.ORM.ListViews
{
    /// <summary>
    /// List view over ItemsIntentoryConsDataObject rows; only the parameterized constructor sets
    /// its display and access settings.
    /// </summary>
    public class InventoryItemsConsView : 
        ListView<ItemsIntentoryConsDataObject>
    {
        #region QUERIES
        /// <summary>
        /// This is read on every access, but the static query strings below use it only once,
        /// during type initialization. A connection configured later does not change their cast
        /// text.
        /// </summary>
        static ConnBase c { get { return tornevo.Core.Configuration.conn; } }

        /// <summary>
        /// Rows with itin_type 0 feed the sales columns with their sign flipped, so a stored
        /// quantity of -5 reports 5; type 1 rows feed the purchase columns as stored. Both amounts
        /// are invt_quantity times itin_uvalue, rounded to two places. period_prev_quantity sums
        /// only type 2 rows of items that have a latest adjustment. The zero sums still create
        /// their columns, so CopyStatisticsToMainRow finds them in the result table.
        /// </summary>
        static string query_select = $@"
SELECT        II.item_code_sales as item_code_sales,
	      II.item_code_purchases,
	      CAST(ItS.item_desc as {c.CastType("NVARCHAR", 4000)}) 
                as itemsalesname,          
	      MAX(ItS.item_codename) as itemsalescodename,         
	      CAST(ItP.item_desc as {c.CastType("NVARCHAR", 4000)}) 
                as itempurchasesname,         
	      MAX(ItP.item_codename) as itempurchasescodename, 
              MAX(ItS.item_tags) as itemsales_tags,
              MAX(ItP.item_tags) as itempurchases_tags,
              
              SUM(
                CASE WHEN 
                  II_latest_adj.item_code_sales IS NOT NULL AND
                  itin_type = 2 THEN II.itin_quantity ELSE 0 
                END) as period_prev_quantity,

	      -- MAX(II_period.quantity_sales) as period_quant_sales,
	      -- MAX(II_period.quantity_purchases) as period_quant_purchases,
              -- 
	      -- MAX(II_period.amount_sales) as period_amount_sales,
	      -- MAX(II_period.amount_purchases) as period_amount_purchases,
             
              SUM(CASE WHEN itin_type = 0 THEN -1 * itin_quantity ELSE 0 END) 
                AS period_quant_sales,
              SUM(CASE WHEN itin_type = 1 THEN itin_quantity ELSE 0 END) 
                AS period_quant_purchases,
              SUM(CASE WHEN itin_type = 0 THEN -1 * ROUND(invt_quantity * itin_uvalue, 2) 
                  ELSE 0 END) AS period_amount_sales,
              SUM(CASE WHEN itin_type = 1 THEN ROUND(invt_quantity * itin_uvalue,2) 
                  ELSE 0 END) AS period_amount_purchases,

              -- Previous statistics set to 0 - populated separately
              SUM(0 * II.itin_quantity) as period_prev_quant_sales,
              SUM(0 * II.itin_quantity) as period_prev_quant_purchases,
              SUM(0 * II.itin_quantity) as period_prev_quant_adjustment_all,
              SUM(0 * ROUND(II.invt_quantity * II.itin_uvalue,2)) 
                as period_prev_amount_sales,
              SUM(0 * ROUND(II.invt_quantity * II.itin_uvalue,2)) 
                as period_prev_amount_purchases,
              SUM(0 * ROUND(II.itin_quantity * II.itin_uvalue,2)) 
                as period_prev_amount_adjustment_all

";

        static string query_from = $@"
FROM          [T_ItemsInventory] as II
LEFT JOIN     [Items] as ItS
ON            ItS.item_code = II.item_code_sales
LEFT JOIN     [Items] as ItP
ON            ItP.item_code = II.item_code_purchases

LEFT JOIN     (
              SELECT 	MAX(itin_date) as itin_date, 
	                item_code_sales
	      FROM	[T_ItemsInventory]
	      WHERE	itin_type = 2 -- latest Adjustment 
	      AND	itin_visible = 1
{{1}}	      AND 	itin_date < @itin_date_to
              GROUP BY	item_code_sales) 
AS            II_latest_adj
ON	      II.item_code_sales = II_latest_adj.item_code_sales
" + $@"
WHERE 	      itin_visible = 1
" + $@"
	      AND 	II.itin_date >= COALESCE(II_latest_adj.itin_date, '2001-01-01')
	      AND 	II.itin_date < @itin_date_to
" + $@"

AND       itin_type in (0, 1, 2)
{{2}} AND        ItS.item_code = @item_code_sales
GROUP BY      II.item_code_sales,  II.item_code_purchases,
	      CAST(ItS.item_desc as {c.CastType("NVARCHAR", 4000)}), 
	      CAST(ItP.item_desc as {c.CastType("NVARCHAR", 4000)})
ORDER BY      itemsalesname
";

        #endregion



        /// <summary>
        /// Null means the report covers every sales item; otherwise both queries filter on this
        /// code.
        /// </summary>
        private int? Selected_ItemCodeSales { get; set; }
        public InventoryItemsConsView()
        {

        }
        /// <summary>
        /// The parameterless constructor leaves name, access check, data entity and columns at
        /// their defaults; only this one sets them.
        /// </summary>
        public InventoryItemsConsView(int? item_code_sales) : this()
        {
            Selected_ItemCodeSales = item_code_sales;
            Name = "InventoryItemsConsReport";
            // Stored as a delegate, so module access is validated only when the delegate is
            // called, not at construction.
            ModuleAccessCheck = () => ItemsInventoryEdit.ValidateModuleAccess();
            DataEntity = DataEntityEnum.InventoryItemsConsolidation;
            UseFullNameForColumnCaptions = true;
            ShowGroupedColumns = false;
            IsGlobal = true;
            HideGroupPanel = false;
            GroupFormatOnlyDisplayText = true;
            GroupRowMergeColumns = true;
            Columns = new string[]
            {
                "InventoryItemSummary",
                "ItemSalesTagsCaption",
                "ItemPurchasesSummary",
                "PeriodPrevQuantity",
                "PeriodPrevAmount",
                "PeriodPrevUnitCost",
                "PeriodQuantitySales",
                "PeriodAmountSales",
                "PeriodQuantityPurchases",
                "PeriodAmountPurchases",
                "CurrentQuantity",
                "InvoiceItemUnitMeasurement",
                "CurrentAmount"
            };
            HiddenCollumns = new string[] 
            {
                 "InvoiceItemUnitMeasurement",
                 "ItemPurchasesSummary",
                 "PeriodPrevUnitCost",
                 "ItemPurchasesSummary"
            };


            AddDeleteState = false;
        }

        public override ITimeValue CreateDataObject(DataRow d, Dict[] custom, Dict dict)
        {
            return new ItemsIntentoryConsDataObject(d, custom);
        }

        /// <summary>
        /// Cast throws InvalidCastException if any element is not an ItemsIntentoryConsDataObject.
        /// ToList materializes the sequence once, so the binding list does not re-enumerate it.
        /// </summary>
        public override object CreateBindingList(IEnumerable<ITimeValue> data)
        {
            return new BindingList<ItemsIntentoryConsDataObject>(
                   data.Cast<ItemsIntentoryConsDataObject>().ToList());
        }

        /// <summary>
        /// No detail rows exist for any row or relation, so null is always returned.
        /// </summary>
        public override object DetailViewDatasource(int rowHandle, int relationIndex)
        {
            return null;
        }

        public override object GetData(DateTime? from, DateTime? to, ActivityEnum? activity)
        {
            // Missing bounds become the widest SQL Server datetime range. As a result, the date
            // parameters are never null and the end-date line is never commented out when called
            // from here.
            from = from ?? SqlDateTime.MinValue.Value;
            to = to ?? SqlDateTime.MaxValue.Value;
            // Held as dynamic, so the later call to CorrelateInventoryDataWithStatistics binds at
            // run time and needs this object to be a DataRow array.
            dynamic mainData = GetMainInventoryData(from, to);

            // Two-step approach: Get latest adjustment per item, then calculate statistics
            DataRow[] statisticsData = GetPreviousStatistics(to);

            // Correlate adjustment data with main data
            return CorrelateInventoryDataWithStatistics(mainData, statisticsData);
        }

        private object GetMainInventoryData(DateTime? from, DateTime? to)
        {
            var conn = tornevo.Core.Configuration.conn;
            var param = conn.Db.SetParameters();
            param.With("@itin_date_from", from, conn.Db.GetSqlType(typeof(DateTime?)));
            param.With("@itin_date_to", to, conn.Db.GetSqlType(typeof(DateTime?)));
            if (Selected_ItemCodeSales != null) param.With("@item_code_sales",
                Selected_ItemCodeSales);

            // The second and third format arguments fill {1} and {2}; each becomes "--" when its
            // value is null, turning that line into a SQL comment.
            return tornevo.Core.Configuration.conn
                   .QueryScriptToDataRows(string.Format(query_select + query_from,
                   from == null ? "--" : "",
                   to == null ? "--" : "",
                   Selected_ItemCodeSales == null ? "--" : ""), param.ToArray());
        }

        /// <summary>
        /// There is no start bound, so these sums cover each item's entire history before the end
        /// date, not the adjustment window of the main query.
        /// </summary>
        private DataRow[] GetPreviousStatistics(DateTime? to)
        {
            var conn = tornevo.Core.Configuration.conn;
            var param = conn.Db.SetParameters();
            param.With("@itin_date_to", to, conn.Db.GetSqlType(typeof(DateTime?)));

            // Only this fixed text or an empty string reaches the query text; the item code itself
            // travels as a parameter.
            string itemFilter = "";
            if (Selected_ItemCodeSales != null)
            {
                param.With("@item_code_sales", Selected_ItemCodeSales);
                itemFilter = "AND item_code_sales = @item_code_sales";
            }

            string query = BuildPreviousStatisticsQuery(itemFilter);

            return tornevo.Core.Configuration.conn
                   .QueryScriptToDataRows(query, param.ToArray());
        }

        /// <summary>
        /// Rows with a zero unit value are excluded, so they add to neither quantities nor amounts.
        /// Adjustment amounts use itin_quantity, while sales and purchase amounts use
        /// invt_quantity. The GROUP BY yields one row per sales item code.
        /// </summary>
        private string BuildPreviousStatisticsQuery(string itemFilter)
        {
            return $@"
SELECT 
    item_code_sales,
    SUM(CASE WHEN itin_type = 0 THEN -1 * itin_quantity ELSE 0 END) 
      AS quantity_sales,
    SUM(CASE WHEN itin_type = 1 THEN itin_quantity ELSE 0 END) 
      AS quantity_purchases,
    SUM(CASE WHEN itin_type = 2 THEN itin_quantity ELSE 0 END) 
      AS quantity_adjustment,
    SUM(CASE WHEN itin_type = 0 THEN -1 * ROUND(invt_quantity * itin_uvalue,2) 
         ELSE 0 END) AS amount_sales,
    SUM(CASE WHEN itin_type = 1 THEN ROUND(invt_quantity * itin_uvalue,2) 
         ELSE 0 END) AS amount_purchases,
    SUM(CASE WHEN itin_type = 2 THEN ROUND(itin_quantity * itin_uvalue,2) 
         ELSE 0 END) AS amount_adjustment
FROM [T_ItemsInventory]
WHERE itin_type in (0,1,2)
AND itin_visible = 1
AND itin_date < @itin_date_to
AND itin_uvalue <> 0
{itemFilter}
GROUP BY item_code_sales";
        }

        /// <summary>
        /// Null or empty main data is returned unchanged. Otherwise the same array comes back with
        /// its rows edited in place.
        /// </summary>
        private DataRow[] CorrelateInventoryDataWithStatistics(
            DataRow[] mainData, 
            DataRow[] statsData)
        {
            if (mainData == null || mainData.Length == 0)
                return mainData;

            // Keyed by sales item code: a repeated code keeps the last row, and rows with a null
            // code are skipped. Convert.ToInt32 throws OverflowException for a code outside the
            // int range.
            var statsByItem = new Dictionary<int, DataRow>();
            if (statsData != null)
            {
                foreach (var statsRow in statsData)
                {
                    if (statsRow["item_code_sales"] != DBNull.Value)
                    {
                        int itemCode = Convert.ToInt32(statsRow["item_code_sales"]);
                        statsByItem[itemCode] = statsRow;
                    }
                }
            }

            // Several main rows can share one sales code, because the main query also groups by
            // purchase code and descriptions; each of them receives the same statistics. Rows
            // without a matching statistics row keep their zero values.
            foreach (DataRow mainRow in mainData)
            {
                if (mainRow["item_code_sales"] != DBNull.Value)
                {
                    int itemCode = Convert.ToInt32(mainRow["item_code_sales"]);
                    if (statsByItem.TryGetValue(itemCode, out DataRow statsRow))
                    {
                        CopyStatisticsToMainRow(mainRow, statsRow);
                    }
                }
            }

            return mainData;
        }

        /// <summary>
        /// Copies six totals by column name, including nulls as they are. A pair is skipped
        /// silently when either table lacks its column, so renaming an alias in either query only
        /// stops that one value from being copied.
        /// </summary>
        private void CopyStatisticsToMainRow(DataRow mainRow, DataRow statsRow)
        {
            var columnMappings = new Dictionary<string, string>
            {
                { "period_prev_quant_sales", "quantity_sales" },
                { "period_prev_quant_purchases", "quantity_purchases" },
                { "period_prev_quant_adjustment_all", "quantity_adjustment" },
                { "period_prev_amount_sales", "amount_sales" },
                { "period_prev_amount_purchases", "amount_purchases" },
                { "period_prev_amount_adjustment_all", "amount_adjustment" }
            };

            foreach (var mapping in columnMappings)
            {
                string mainColumn = mapping.Key;
                string statsColumn = mapping.Value;
                
                if (mainRow.Table.Columns.Contains(mainColumn) && 
                    statsRow.Table.Columns.Contains(statsColumn))
                {
                    mainRow[mainColumn] = statsRow[statsColumn];
                }
            }
        }
    }
}
