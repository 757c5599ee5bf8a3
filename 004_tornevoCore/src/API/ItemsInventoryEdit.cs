using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using alneria.Connectivity;
using alneria.ORM.Model;
using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.PersistentData;
using tornevo.Core.Sql;
using tornevo.Core.Utils;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Authentication;
using static tornevo.Core.Log;

namespace tornevo.Core.API
{
	/// <summary>
	/// Records stock movements from invoice items and manual entries, and keeps one periodic
	/// snapshot row per item and period boundary.
	/// </summary>
	public class ItemsInventoryEdit : APIClass
	{
		/// <summary>
		/// Cached for the process after the first lookup, so a later change to the period option is
		/// not seen by GetSnapshotDate.
		/// </summary>
		static Resolution? InventoryItemsPeriodResolution;

		#region Internal access

		internal static ResultItem ValidateModuleAccess(string appendmessage) { return ModulesAccess.CheckModuleAccess(ModulesEnum.ItemInventory, appendmessage); }

		internal static ResultItem ValidateModuleAccess() { return ValidateModuleAccess(CommonAPI.NEWLINE + CommonAPI.NEWLINE + Resource1.Support_ContactUsForModuleUpgrade); }

		#endregion

		#region Methods

		[CapabilityAttribute("CAP_ITEMINVENTORY_E")]
		public static Result Validate(Invoice inv, bool return_error)
		{
			Result r = new Result();
			// The role check comes first and its failure returns at once, so module access and
			// voucher type are never evaluated for a caller without the capability.
			if (!r.Check(CheckMethodUserRole<ItemsInventoryEdit>()))
				return r;
			// checks
			if (!r.Check(ValidateModuleAccess(null)))
				WriteResult(r);
			else
				r.Check(AllowedForInventory(inv));
			//strategic choice : do not raise e exception, just wite it to output, because this is called from jobs
			if (!return_error)
				r.UpdateItems(itemkind: ResultItemKindEnum.Error);
			return r;
		}

		/// <summary>
		///  check invoice type is supported for inventory
		/// </summary>
		/// <param name="inv"></param>
		/// <returns></returns>
		public static ResultItem AllowedForInventory(Invoice inv)
		{
			// The check uses the first initial voucher type of the chain, so a derived voucher
			// type is allowed only when its origin is a sales or purchase products and goods type.
			VoucherType vt = inv.GetVoucherType(), vtinstant = vt.GetFirstInitialOrThis();
			if ((vtinstant.IsSales &&
				!Items.DefaultVoucherTypesForSales_ProductsGoods.Contains(vtinstant.Code)) ||                        // check for products/goods types
				(!vtinstant.IsSales && !Items.DefaultVoucherTypesForPurchases_ProductsGoods.Contains(vtinstant.Code))) // check for raw materials types
				return new ResultItem("Voucher type not supported for inventory.", MessageVisibility.User);
			return null;
		}

		/// <summary>
		/// save invoice transactions to inventory by modifying a existing list or creating a new one
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static DataChanges Edit(Invoice obj)
		{
			DataChanges dcs = new DataChanges();
			dcs.MergeItems(Validate(obj, true));
			if (!dcs.Finished)
				return dcs;

			VoucherType vt = obj.GetVoucherType();
			bool noTransactionToCustomer = vt.TransactionToCustomer == TransactionTypeEnum.None;
			var inflowoutflowin1 = Invoices.QuantityTransaction(obj) == QuantityTransaction.None;
			var dir = vt.InvoiceQuantityTransaction;
			bool sendquantity = dir == QuantityTransaction.Send;
			int invi_code = obj.Code;
			foreach (var item in obj.Items)
			{
				int? itin_itemcode = item.ItemCode;
				// Lines with no item code are free text lines and never reach the inventory.
				if (itin_itemcode == default)
					continue;
                int itin_itemcode_i = itin_itemcode.GetValueOrDefault();
				var r = InventoryItemPairs.Validate(itin_itemcode_i);
				if (!r.Finished)
				{
					// A failed pair validation skips the line silently, while a missing pair is
					// only logged; neither stops the other lines.
					continue;
				}
				else
					if (r.Object == null)
					Log.WriteLine($"Item '{item.ItemFK.CodeName}' isn't enabled for inventory yet (no pair item found).", true);
				else
				{
					InventoryPair pair = r.Object;
					if (pair != null)
					{
						ItemsInventory ii = new ItemsInventory();
						ii.InvoiceCode = invi_code;
						ii.InvoiceItemCode = item.Code;
						ii.ItemCode = itin_itemcode_i;
						ii.item_code_sales = pair.ItemSales?.Code;
						ii.item_code_purchases = pair.ItemPurchases?.Code;
						ii.IsSales = obj.IsSales;
						ii.CustomerCode = obj.CustomerCode;
						ii.Date = obj.Date;
						// Send gives a negative quantity and any other direction a positive one,
						// for example 5 units sent gives -5 and 5 units received gives 5.
						ii.InvoiceItemQuantity = (decimal) (-1 * (sendquantity ? 1 : -1)) * item.Quantity;
						// if the invoice doesn't affect quantity (e.g. not delivery note etc.) save the invoice
						// with 0 quantity value, just for recording the sales.
						// it's useful for sales reports
						ii.QuantityChange = inflowoutflowin1 ? 0 : ii.InvoiceItemQuantity;
						// Vouchers with no customer transaction are stored at zero value so they
						// add nothing to stock valuation.
						ii.ItemUnitValue = noTransactionToCustomer ? 0 : item.UnitValue;
						ii.PeriodResolution = null;
						ii.QuantityChangeReason = obj.IsSales ? InventoryChangeReasonEnum.Sale : InventoryChangeReasonEnum.Purchase;
						// Existing rows for this invoice line are removed first, so saving the
						// same invoice again replaces its movement instead of doubling it.
						Configuration.conn.DeleteAll("T_ItemsInventory", $"invi_code = {invi_code} and invt_code = {item.Code}", "@itin_visible");
						dcs.Merge(ii.Save());
						// Snapshots are rebuilt from the movement date onward because every later
						// period total depends on it.
						var savenaggregatedperiodchange = EditPeriods(ii.ItemCode, ii.Date);
						dcs.Number++;
					}
				}
			}
			return dcs;
		}

		/// <summary>
		/// Add or update entry in inventory for the pair of item's code in table
		/// </summary>
		/// <param name="resolution">inventory transactions aggregation data grouping method (annually/biannually/quarterly)</param>
		/// <param name="item_code_sales">A code of goods item</param>
		/// <param name="item_code_purchases">The paired item code for purchasing</param>
		/// <param name="isales">True if the changes refers to item_code_sales, false on the opposite case</param>
		/// <param name="timestamp">Date time of the inventory change</param>
		/// <param name="quantitychange">The quantity change of stock</param>
		/// <param name="reason">Reason of the change of stock</param>
		/// <param name="unitvalue">Value per unit (item) of the item</param>
		/// <returns></returns>
		public static DataChanges Edit(InventoryPeriodResolution resolution, int item_code_sales, int? item_code_purchases, bool isales, DateTime timestamp, decimal quantitychange, InventoryChangeReasonEnum reason, decimal unitvalue)
		{
			ItemsInventoryDataObject obj =
				new ItemsInventoryDataObject
				{
					item_code_sales = item_code_sales,
					item_code_purchases = item_code_purchases,
					InvoiceIsSales = isales,
					Date = timestamp,
					Quantity = quantitychange,
					InventoryChangeReason = reason,
					InvoiceItemUnitValue = unitvalue,
					PeriodResolution = resolution
				};
			return Edit(obj);

		}

		/// <summary>
		/// Add or update entry with inventory
		/// </summary>
		/// <param name="iido"></param>
		/// <returns></returns>
		public static DataChanges Edit(ItemsInventoryDataObject iido)
		{
			DataChanges dcs = new DataChanges();
			// Date is read with .Value, so a null Date throws here instead of returning the error.
			if(
				!Configuration.conn.Db.IsValidDBDateTime(iido.Date.Value))
			{
				dcs.AddError("Wrong Datetime value", field: "Date");
				return dcs;
			}

			#region create invoice item & save it
			ItemsInventory ii = new ItemsInventory();
			ii.InvoiceCode = null;
			ii.InvoiceItemCode = null;
			// Manual movements are always keyed on the sales item of the pair; an absent sales
			// code becomes item 0.
			ii.ItemCode = iido.item_code_sales.GetValueOrDefault();
			ii.item_code_sales = iido.item_code_sales;
			ii.item_code_purchases = iido.item_code_purchases;
			ii.IsSales = iido.InvoiceIsSales;
			ii.CustomerCode = null;
			ii.Date = iido.Date.Value;
			ii.QuantityChange = iido.Quantity;
			ii.PeriodResolution = iido.PeriodResolution;
			ii.QuantityChangeReason = iido.InventoryChangeReason.Value;
			ii.ItemUnitValue = iido.InvoiceItemUnitValue;
			if (ii.QuantityChangeReason == InventoryChangeReasonEnum.Adjustment)
			{
				// ths ii entry must be the only one for this invoice item code, remove existing one
				string dateval = Configuration.conn.DateSQLText("itin_date");
				// Only one adjustment per item and calendar day is kept: a new adjustment replaces
				// the visible one of the same day.
				string Condition = $"1=1\nAND     item_code = {ii.ItemCode}\nAND     item_code_sales = {ii.item_code_sales}\nAND     itin_type = {(int) ii.QuantityChangeReason}\nAND     {dateval} = '{ii.Date.ToString("yyyy-MM-dd")}'\nAND     itin_visible = 1";
				string VisibleColumn = "@itin_visible";
				DataChange dc = Configuration.conn.DeleteAll("T_ItemsInventory", Condition, VisibleColumn);
				dcs.Merge(dc);
			}
			dcs.Merge(ii.Save());
			#endregion
			// Save comes before EditPeriods so the new movement is included in the recalculated
			// totals.
			dcs.Merge(EditPeriods(ii.ItemCode, ii.Date));
			return dcs;
		}

		#endregion

		#region PeriodResolution

		/// <summary>
		/// Get inventory snapshot data periodicity resolution
		/// </summary>
		/// <returns></returns>
		public static InventoryPeriodResolution? GetPeriodResolution()
		{
			return Configuration.options.GetItemValue<InventoryPeriodResolution>(OptItems.InventoryItemsPeriodResolution);
		}

		#endregion

		#region SnapshotResolution

		public static SnapshotDate GetSnapshotDate(DateTime datetime)
		{
			// A missing option makes ToSnapshotResolution throw, so the cache never stays null and
			// HasValue is always true after this line.
			InventoryItemsPeriodResolution = InventoryItemsPeriodResolution ?? ToSnapshotResolution(GetPeriodResolution());
			if (InventoryItemsPeriodResolution.HasValue)
				return CommonLists.GetSnapshotDate(datetime, InventoryItemsPeriodResolution.Value);
			return null;
		}

		/// <summary>
		/// Maps InventoryPeriodResolution to database resolution values, because it isn't .NET defined enumerator
		/// </summary>
		/// <param name="v">InventoryPeriodResolution value</param>
		/// <returns>Database resolution value</returns>
		/// <exception cref="Exception"></exception>
		private static Resolution ToSnapshotResolution(InventoryPeriodResolution? v)
		{
			switch (v)
			{
				case InventoryPeriodResolution.Annually:
					return Resolution.Annually;
				case InventoryPeriodResolution.Quarterly:
					return Resolution.Quarterly;
				case InventoryPeriodResolution.Semiannually:
					return Resolution.Semiannually;
			}
			// Null or any unmapped value ends here, so a missing period option throws instead of
			// returning null.
			throw new Exception("Error mapping Resolution value for " + v);
		}

		#endregion

		public static DataChanges EditPeriods(int? item_code_sales, DateTime startdate, InventoryPeriodResolution? resolution = null, bool forceupdate = false)
		{
			DataChanges dcs = new DataChanges();
			if (item_code_sales == null)
			{
				dcs.AddError("item is null");
				return dcs;
			}

			#region get opposite item code
			InventoryPair pair = new InventoryPair(item_code_sales.Value);
			// A missing purchase pair is an error, while a pair lacking only the sales side is a
			// warning and nothing is rebuilt.
			if (pair.ItemPurchases == null)
			{
				dcs.AddError("ItemPurchases is null.");
				return dcs;
			}
			else
				if (!pair.BothExist)
			{
				dcs.AddWarning("Item not in inventory");
				return dcs;
			}
			item_code_sales = pair.ItemSales?.Code;
			int? item_code_purchases = pair.ItemPurchases?.Code;
			#endregion
			(DateTime, DateTime)[] quarterdates = null;
			// If no resolution is passed or configured, quarterdates stays null and the loop below
			// throws.
			resolution = resolution ?? GetPeriodResolution();
			if(resolution == InventoryPeriodResolution.Annually)
				quarterdates = DateUtils.GetAllAnnualDates(startdate);
			else
			if (resolution == InventoryPeriodResolution.Quarterly)
				quarterdates = DateUtils.GetAllQuarterDates(startdate);
			else
			if (resolution == InventoryPeriodResolution.Semiannually)
				quarterdates = DateUtils.GetAllSemiannualDates(startdate);
			foreach (var quarter in quarterdates)
			{
				foreach (var refdate in new DateTime[] { quarter.Item1, quarter.Item2 })
				{
					// Only boundaries strictly after the movement date are touched; a boundary
					// equal to the date keeps its snapshot.
					if (!(startdate.CompareTo(refdate) < 0))
						continue;
					decimal quartertotals = 0;
					decimal unitvalue = 0;
					string datestr = refdate.ToString("yyyy-MM-dd HH:mm:ss");
					var itin = Configuration.conn.ORMObject<ItemsInventory>(
						$"\n          item_code_sales = {item_code_sales}\nAND       itin_date = '{datestr}'\nAND       itin_resolution = {(int)resolution.Value}\nAND       itin_type = {(int)InventoryChangeReasonEnum.Periodic}");
					// Totals are queried only for a new snapshot, so with forceupdate an existing
					// snapshot is rewritten with quantity and value 0.
					if (itin == null)
					{
						DataRow[] rows = InventoryItemsView.QueryPreviousTotals(item_code_sales.Value, refdate);
						// Anything other than exactly one row leaves the totals at zero.
						if (rows.Length == 1)
						{
							DataRow row = rows[0];
							ItemsInventoryDataObject object1 = new ItemsInventoryDataObject(row);
							quartertotals = object1.Quantity;
							unitvalue = object1.ItemUnitValue.GetValueOrDefault();
						}
					}
					if (forceupdate || itin == null)
					{
						ItemsInventory ii = itin ?? new ItemsInventory();
						ii.InvoiceCode = default;
						ii.InvoiceItemCode = default;
						ii.ItemCode = item_code_sales.GetValueOrDefault();
						ii.item_code_sales = item_code_sales;
						ii.item_code_purchases = item_code_purchases;
						// Snapshots are always stored as sales rows of the sales item, whatever
						// side the triggering movement was.
						ii.IsSales = true;
						ii.CustomerCode = default;
						ii.Date = refdate;
						ii.QuantityChange = quartertotals;
						ii.ItemUnitValue = unitvalue;
						ii.PeriodResolution = resolution;
						ii.QuantityChangeReason = InventoryChangeReasonEnum.Periodic;
						dcs.Merge(ii.Save());
					}
				}
			}
			return dcs;
		}
	}
}
