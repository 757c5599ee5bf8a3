/*
 * Sets up an inventory items report as a grid whose field map decides formats, pivot areas and
 * which columns get running totals in group footers. The constructor fixes the grid options and
 * builds that map. The host then calls Init, which binds the ribbon export button, and
 * LoadCustomEvents, which hooks the grid view events. From then on the handlers style cells by
 * adjustment kind and remaining quantity, compute group running totals when a summary finalizes,
 * allow editing only on adjustment rows, and point the popup edit form's first button at
 * ItemsInventoryEdit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid;
using tornevo.Core;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;
using tornevo.Core.API.Admin;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.PersistentData;
using DevExpress.XtraCharts;
using System.Windows.Forms;

namespace DaltaVio.DX.Modules.Reports
{
	/// <summary>
	/// Adds the grid event wiring, field definitions and export button to the inventory items view;
	/// the rows themselves come from the base class.
	/// </summary>
	public class InventoryItems_UI : InventoryItemsView, IListView_UI
	{
		/// <summary>
		/// Set by Init from the grid control the host passes in.
		/// </summary>
		GridControl GridControl = null;
		/// <summary>
		/// Binding for the in-app export ribbon button, created in Init.
		/// </summary>
		protected FormButton fv_invexport = null;
		Color HighlightForeColor = DevExpress.LookAndFeel.DXSkinColors.ForeColors.ControlText;
		Color HighlightBackColor = AppAppearance.GetColor(DevExpress.Skins.CommonColors.DisabledControl);

		/// <summary>All items (the reports list of the pivot module).</summary>
		public InventoryItems_UI() : this(null)
		{
		}

		/// <summary>
		/// Turns off sorting, grouping and default filtering so rows stay in the order the
		/// running-total columns are computed in. SetupFields must run after these settings because
		/// it adds to the base Fields map.
		/// </summary>
		public InventoryItems_UI (int? item_code_sales) : base (item_code_sales)
		{
			GridEnabled = true;
			PivotEnabled = false;
			DisableGridSorting = true;
			DisableGridFilteringDefault = DisableEnum.Yes;
			DisableGridGrouping = true;
			GridStyle = CommonGridStyle.StandardPaint;
			RibbonGroups = new [] { "report_rpgInventory" };

			SetupFields();
		}

		/// <summary>
		/// Creates Fields if it is still null, then merges these entries into it; Dictionary.Add
		/// throws if a key is already present.
		/// </summary>
		void SetupFields()
		{

			if (Fields == null) Fields = new Dictionary<string, FieldView>();
			// Entries whose GroupFooter is Custom also carry a RunningTotal tuple (flag, step,
			// final); View_CustomSummaryCalculate uses both to fill the group footer. The footer
			// format "{0:" + FieldFormatString.fimoney + "}" shows the finalized value in the
			// money format.
			foreach (KeyValuePair< string, FieldView> f in new Dictionary<string, FieldView> {
	            {  nameof(ItemsInventoryDataObject.InvoiceItemSalesUnitValue), new PivotFieldView  {FormatInfo=Field.decimaltwo_five, PivotArea = DevExpress.XtraPivotGrid.PivotArea.FilterArea } },
	            {  nameof(ItemsInventoryDataObject.InvoiceItemPurchasesUnitValue), new PivotFieldView  {FormatInfo=Field.decimaltwo_five,PivotArea = DevExpress.XtraPivotGrid.PivotArea.FilterArea } },
	            {  nameof(ItemsInventoryDataObject.InventoryItemSummary), new FieldView  {GridGroupIndex=0, DisableFilter = DisableEnum.No } },
	            {  nameof(ItemsInventoryDataObject.ItemSalesTagsCaption), new FieldView{GridGroupIndex=1, HAligh = HAlign.Right, DisableFilter = DisableEnum.No,
		            SetupColumn = (object view, string fieldname, FieldView fieldview) =>
		            {
			            // Renders the item sales tags column against the ObjectLists.ItemTags
			            // list.
			            FieldView_UI.SetupTagColumn(view, fieldname, fieldview, ObjectLists.ItemTags);
		            }}
            },
	            {  nameof(ItemsInventoryDataObject.PeriodCaption), new FieldView  {  } },
	            {  nameof( ItemsInventory.QuantityChange), new PivotFieldView  {  FormatInfo=Field.decimalzero_two, PivotArea = DevExpress.XtraPivotGrid.PivotArea.DataArea } },
	            {  nameof( ItemsInventoryDataObject.QuantityRunningTotal), new FieldView  {  RunningTotal = (true, (x, y) => ItemsInventoryDataObject.QuantityRunningTotalStep(x, y), ItemsInventoryDataObject.RunningTotalFinal),FormatInfo=Field.decimalzero_two, GroupFooter = (SummaryItemType.Custom, "{0:" + FieldFormatString.decimalzero_two + "}") } },
	            {  nameof(ItemsInventoryDataObject.AmountChange), new PivotFieldView  { FormatInfo=Field.decimaltwo_five, PivotArea = DevExpress.XtraPivotGrid.PivotArea.DataArea } },
	            {  nameof(ItemsInventoryDataObject.AmountChangeSales), new PivotFieldView {  FormatInfo=Field.decimaltwo_five, GroupFooter=(SummaryItemType.Sum, null), PivotArea = DevExpress.XtraPivotGrid.PivotArea.DataArea } },
	            {  nameof(ItemsInventoryDataObject.AmountChangePurchases), new PivotFieldView  { FormatInfo=Field.decimaltwo_five, GroupFooter=(SummaryItemType.Sum, null), PivotArea = DevExpress.XtraPivotGrid.PivotArea.DataArea } },
	            {  nameof(ItemsInventoryDataObject.InvoiceShortName), new FieldView  {   } },
	            {  nameof(ItemsInventoryDataObject.QuantityRunningTotalPurchases), new FieldView  {  RunningTotal = (true, (x, y) => ItemsInventoryDataObject.InvoicesPurchasesRunning_Step(x, y), ItemsInventoryDataObject.RunningTotalFinal),FormatInfo=Field.decimalzero_two, GroupFooter = (SummaryItemType.Custom, "{0:" + FieldFormatString.decimalzero_two + "}") } },
	            {  nameof(ItemsInventoryDataObject.InvoiceItemPurchasesUnitValueLatest), new FieldView { RunningTotal = (true, (x, y) => ItemsInventoryDataObject.InvPurchasesUnitValueLatest_Step(x, y), ItemsInventoryDataObject.InvPurchasesUnitValueLatest_Final),FormatInfo=Field.fimoney, GroupFooter = (SummaryItemType.Custom, "{0:" + FieldFormatString.fimoney + "}") } },
	            {  nameof( ItemsInventoryDataObject.AmountRunningTotalPurchases), new FieldView  {  RunningTotal = (true, (x, y) => ItemsInventoryDataObject.AmountRunningTotalInvPurchases_Step(x, y), ItemsInventoryDataObject.AmountRunningTotalInvPurchases_Final),FormatInfo=Field.fimoney, GroupFooter = (SummaryItemType.Custom, "{0:" + FieldFormatString.fimoney + "}") } },
	            {  nameof( ItemsInventoryDataObject.InvoiceItemPurchasesUnitValue_WA), new FieldView  {  RunningTotal = (true, (x, y) => ItemsInventoryDataObject.InvoiceItemPurchasesWA_Step(x, y), ItemsInventoryDataObject.InvoiceItemPurchasesWA_Final),FormatInfo=Field.fimoney, GroupFooter = (SummaryItemType.Custom, "{0:" + FieldFormatString.fimoney + "}") } },
	            {  nameof( ItemsInventoryDataObject.AmountRunningTotal), new FieldView  {  RunningTotal = (true, (x, y) => ItemsInventoryDataObject.AmountRunningTotal_Step(x, y), ItemsInventoryDataObject.AmountRunningTotal_Final) ,FormatInfo=Field.fimoney, GroupFooter = (SummaryItemType.Custom, "{0:" + FieldFormatString.fimoney + "}")} },
	            {  nameof(ItemsInventoryDataObject.Year), new ColumnRowPivotFieldView  { GridInvisible = true  } },
	            {  nameof(ItemsInventoryDataObject.Quarter), new ColumnRowPivotFieldView  { GridInvisible = true  } },
	            {  nameof(ItemsInventoryDataObject.Month), new ColumnRowPivotFieldView  { GridInvisible = true  } },
			})
				Fields.Add(f.Key, f.Value);
		}

		/// <summary>
		/// Raised by InvokeOnReload.
		/// </summary>
		public event Action OnReload;
		/// <summary>
		/// Stores the grid and binds the "report_exportitems_inapp" ribbon button to
		/// ButtonExportInApp; the pivot control is not used here.
		/// </summary>
		public void Init (MetaData metadata, DevExpress.XtraGrid.GridControl gc, DevExpress.XtraPivotGrid.PivotGridControl pc)
		{
			GridControl = gc;
			fv_invexport = metadata.BindRibbonButton("report_exportitems_inapp", item => ButtonExportInApp(item), item => true, true, false);
		}

		/// <summary>
		/// Exports all items to the default export filename given by the items import file info.
		/// </summary>
		void ButtonExportInApp(BarButtonItem item)
		{
			var fi = SupportImport_Items.ImportXlsXFileInfoForItems;
			SupportImport_Items.ExportFileAllItems(fi, fi.DefaultExportFilename);
		}
		public void InvokeOnReload ()
		{
			OnReload ();
		}
		List<Type> skipevents = null;
		/// <summary>
		/// The result is true only after LoadCustomEvents has built skipevents and T is not in it.
		/// Before that call, skipevents is null, null == false is false, so every T returns false.
		/// After it, InitNewRowEventHandler returns false, and a type that was never registered
		/// returns true.
		/// </summary>
		public bool AllowEvent<T>() => skipevents?.Contains(typeof(T)) == false;
		/// <summary>
		/// Each handler is removed before it is added, so calling this again does not attach it
		/// twice. skipevents is rebuilt on each call and records which event types this class
		/// handles. If the main view is not a GridView, nothing changes.
		/// </summary>
		public void LoadCustomEvents (GridControl gc, PivotGridControl pc)
		{
			// SETUP GRID
			if (gc?.MainView is GridView gridView)
			{
				skipevents = new List<Type>();
				gridView.InitNewRow -= View_InitNewRow;
				gridView.InitNewRow += View_InitNewRow;
				skipevents.Add(typeof(InitNewRowEventHandler));
				gridView.EditFormPrepared -= View_EditFormPrepared;
				gridView.EditFormPrepared += View_EditFormPrepared;
				skipevents.Add(typeof(EditFormPreparedEventHandler));
				gridView.EditFormShowing -= View_EditFormShowing;
				gridView.EditFormShowing += View_EditFormShowing;
				skipevents.Add(typeof(EditFormShowingEventHandler));
				gridView.ShowingPopupEditForm -= View_ShowingPopupEditForm;
				gridView.ShowingPopupEditForm += View_ShowingPopupEditForm;
				skipevents.Add(typeof(ShowingPopupEditFormEventHandler));

				gridView.RowCellStyle -= View_RowCellStyle;
				gridView.RowCellStyle += View_RowCellStyle;
				gridView.CustomUnboundColumnData -= View_CustomUnboundColumnData;
				gridView.CustomUnboundColumnData += View_CustomUnboundColumnData;

				skipevents.Add(typeof(RowCellStyleEventHandler));
				skipevents.Add(typeof(RowStyleEventHandler));
				skipevents.Add(typeof(RowCellCustomDrawEventHandler));
				gridView.CustomSummaryCalculate -= View_CustomSummaryCalculate;
				gridView.CustomSummaryCalculate += View_CustomSummaryCalculate;
				gridView.CalcRowHeight -= View_CalcRowHeight;
				gridView.CalcRowHeight += View_CalcRowHeight;
			}
		}

		/// <summary>
		/// Acts only on group summaries of fields with a GroupFooter, and only at the Finalize
		/// step; the Start and Calculate steps leave TotalValue unset. The footer value is
		/// therefore the running total worked out for that group row, not an accumulated sum.
		/// </summary>
		public void View_CustomSummaryCalculate (object sender, DevExpress.Data.CustomSummaryEventArgs e)
		{
			var stepRows = Fields.Where(x => x.Value.GroupFooter.HasValue)
				.Select(x => x.Key);
			if (stepRows.Contains((e.Item as DevExpress.XtraGrid.GridGroupSummaryItem)?.FieldName))
				if (e.IsGroupSummary)
					switch (e.SummaryProcess)
					{
						case CustomSummaryProcess.Finalize:
							var v = sender as GridView;
							e.TotalValue = CalculateGroupRunningTotal((e.Item as GridGroupSummaryItem)?.FieldName, v, e.RowHandle);
							break;
					}
		}
		/// <summary>
		/// Delegates to the shared running-total routine, using the field's FieldView (with its
		/// RunningTotal step and final functions) for this row handle.
		/// </summary>
		decimal? CalculateGroupRunningTotal (string fieldName, GridView view, int rowhandle)
		{
			return CollectionView_UI<ItemsInventory>.CalculateRunningTotal(view, rowhandle, fieldName, GetFieldByName(fieldName));
		}

		void View_CustomUnboundColumnData (object sender, CustomColumnDataEventArgs e)
		{
		}

		/// <summary>
		/// Thin wrapper so the handlers here can fetch typed rows through ListView_UI.
		/// </summary>
		internal T GetCurrentRecord<T>(ColumnView view, int? rowhandler = null, GridTypeEnum? gridtype = null) where T : ORMObject, new()
		{
			return ListView_UI<T>.GetCurrentRecord<T>(view, rowhandler, gridtype);
		}
		void View_CalcRowHeight(object sender, RowHeightEventArgs e)
		{
			if (sender is GridView v && v.IsGroupRow(e.RowHandle))
				e.RowHeight = (int)((decimal)e.RowHeight * (decimal)1.0);
		}

		/// <summary>
		/// Remaining-quantity thresholds used by View_RowCellStyle for the QuantityRunningTotal
		/// column.
		/// </summary>
		decimal RemaingQuantityWarning => 20;
		public decimal RemaingQuantityDanger => 10;
		void View_RowCellStyle (object sender, RowCellStyleEventArgs e)
		{
			// Group rows and the new-item row are skipped, so only data rows get this styling.
			if (sender is not GridView view) return;
			if (!view.IsDataRow(e.RowHandle))
				return;
			// SETUP COLUMN AND FIELDVIEW FOR ROW STYLE
			string fieldname = e.Column.Tag as string ?? e.Column.FieldName;
			FieldView fieldview = GetFieldByName(fieldname);
			// SETUP ROW STYLE FROM FIELDVIEW EDITABILITY
			ListView_UI.SetCellAppearanceFromEditability(view, e.RowHandle, fieldview, e.Appearance);

			// SETUP CELL STYLE
			ItemsInventoryDataObject currec = GetCurrentRecord<ItemsInventoryDataObject>(view, e.RowHandle);
			// Past this point the record is needed to choose the font and colour.
			if (currec == null)
				return;
			// A record with no Date is treated the same as an adjustment.
			if (currec.IsAnyAdjustment || currec.Date == null)
			{
				if (fieldname == nameof(ItemsInventoryDataObject.InventoryChangeReasonCaption))
					e.Appearance.FontStyleDelta = FontStyle.Bold;
				// This assignment replaces the Bold set just above, so an opening-balance row
				// shows its reason caption in italic only.
				if (currec.InventoryChangeReason == InventoryChangeReasonEnum.OpeningBalance)
					e.Appearance.FontStyleDelta = FontStyle.Italic;
			}
			if (fieldname == nameof(ItemsInventoryDataObject.QuantityRunningTotal))
			{
				if (e.CellValue is decimal d)
				{
					// Danger is checked first, so 5 is critical, 15 is warning, and 20 or more
					// keeps the default colour.
					if (d < RemaingQuantityDanger)
						e.Appearance.ForeColor = DevExpress.LookAndFeel.DXSkinColors.ForeColors.Critical;
					else if (d < RemaingQuantityWarning)
						e.Appearance.ForeColor = DevExpress.LookAndFeel.DXSkinColors.ForeColors.Warning;
				}
			}
		}

		/// <summary>
		/// Opens the edit form only for rows that GetAdjustmentRecord accepts; every other row is
		/// refused.
		/// </summary>
		void View_EditFormShowing (object sender, EditFormShowingEventArgs e)
		{
			ItemsInventoryDataObject currec = GetAdjustmentRecord(sender as GridView, e.RowHandle);
			if (currec == null)
			{
				e.Allow = false;
				return;
			}
			e.Allow = true;
		}

		InventoryPair newinvpair { get; set; } = null;
		/// <summary>
		/// Fills the new row from newinvpair and sets the reason to Adjustment, dated now, so the
		/// edit form accepts it through GetAdjustmentRecord.
		/// </summary>
		void View_InitNewRow (object sender, InitNewRowEventArgs e)
		{
			GridView view = sender as GridView;
			ItemsInventoryDataObject row = view.GetRow(e.RowHandle) as ItemsInventoryDataObject;
			row.SetFromPair(newinvpair);
			row.InvoiceIsSales = true;
			row.Date = Configuration.Now;
			row.FullDatetime = Configuration.Now;
			row.InventoryChangeReason = InventoryChangeReasonEnum.Adjustment;
		}
		void View_EditFormPrepared (object sender, EditFormPreparedEventArgs e)
		{
			ItemsInventoryDataObject currec = GetAdjustmentRecord(sender as GridView, e.RowHandle);
			if (currec == null)
				return;
		}

		/// <summary>
		/// Returns null for a missing view, a negative handle (group or new-item rows), a row of
		/// another type, or any reason other than Adjustment.
		/// </summary>
		ItemsInventoryDataObject GetAdjustmentRecord(GridView gridview, int rowHandle)
		{
			if (gridview == null || rowHandle < 0)
				return null;
			ItemsInventoryDataObject currec = gridview.GetRow(rowHandle)
				as ItemsInventoryDataObject;
			if (currec == null)
				return null;
			if(currec.InventoryChangeReason != InventoryChangeReasonEnum.Adjustment)
				return null;
			return currec;
		}

		/// <summary>
		/// Rows with a negative handle leave currec null, so the button's Tag is null and its click
		/// does nothing.
		/// </summary>
		void View_ShowingPopupEditForm (object sender, ShowingPopupEditFormEventArgs e)
		{
			var view = sender as GridView;
			ItemsInventoryDataObject currec = null;
			if (e.RowHandle >= 0)
				currec = view.GetRow(e.RowHandle) as ItemsInventoryDataObject;

			if (e.EditForm is DevExpress.XtraEditors.XtraForm xtraform)
			{
				// Takes the first SimpleButton found in the edit form, relabels it and stores the
				// row in its Tag; the click handler is removed before it is added so repeated
				// showings do not stack handlers.
				DevExpress.XtraEditors.SimpleButton foundButton = Forms.FormUtils.GetAll< DevExpress.XtraEditors.SimpleButton> (xtraform, true).FirstOrDefault(x => true);
				if (foundButton != null)
				{
					foundButton.Text = Resource1.NotificationsReadButton;
					foundButton.Tag = currec;
					foundButton.Click -= editFormUpdateButton_Click;
					foundButton.Click += editFormUpdateButton_Click;
				}
			}
		}

		/// <summary>
		/// Opens the record kept in the button's Tag in ItemsInventoryEdit and does nothing when
		/// the Tag holds no record.
		/// </summary>
		private void editFormUpdateButton_Click(object sender, EventArgs e)
		{
			var currec = (sender as DevExpress.XtraEditors.SimpleButton).Tag as ItemsInventoryDataObject;
			if (currec == null)
				return;
			ItemsInventoryEdit.Edit(currec);
		}
	}
}
