/*
 * Grid editor for the number series of one voucher type. Init(VoucherType) builds the list view
 * and wires the grid events. New rows get placeholder values, and the API validates rows when they
 * are left. Checking IsDefault on one row clears it on the others. The cancel and credit start
 * numbers are shown and editable only when the voucher type enables cancel or credit vouchers.
 * Name is editable only on unsaved rows (Code <= 0). SaveData sends the whole bound list to the
 * API, and SaveData and DeleteRecord both reset the shared voucher-type caches.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using tornevo.Core;
using tornevo.Core.API;
using static tornevo.Core.Configuration;
using tornevo.Core.ORM.ListViews;
using ListView = tornevo.Core.ORM.ListViews.ListView;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;

namespace DaltaVio.DX.Modules
{
	public class VoucherTypeSeriesView_UI : CollectionView_UI<VoucherTypeSeries>
	{
		private ListView ListView = null;

		public VoucherTypeSeriesView_UI()
		{
		}

		public override void Init(ListView listview, ActivityEnum activity, int maxrecords = 0, MetaData metadata = null)
		{
		}

		public VoucherType VoucherType { get; set; }

		/// <summary>
		/// Entry point for this control. It calls base.Init directly, which skips the empty
		/// override above.
		/// </summary>
		public void Init(VoucherType vt)
        {
			VoucherType = vt;
			ListView = new VoucherTypeSeriesListView_UI(vt);
			base.Init(ListView, ActivityEnum.Read, 0, new MetaData(this, ParentForm));
            Metadata.Do(this);
            GridView.OptionsNavigation.AutoFocusNewRow = true;
            GridView.InitNewRow += GridView_InitNewRow;
			GridView.ValidateRow += GridView_ValidateRow;
			GridView.CellValueChanged += GridView_CellValueChanged;
            GridView.InvalidRowException += gridView1_InvalidRowException;

			// Together with AutoFocusNewRow, the new-item row sits at the top and takes focus when
			// it is added.
			GridView.OptionsView.NewItemRowPosition = NewItemRowPosition.Top;
        }

		internal override void ShowModule(bool firstShow, DevExpress.XtraNavBar.NavBarGroup group)
		{
			base.ShowModule(firstShow, group);
			Out.RestoreApp();
        }

		internal override IEnumerable<ITimeValue> GetData(DateTime? from, DateTime? to, DataEntityEnum? datatype = null)
		{
			// Passes ActivityEnum.Create as the activity, although the control was set up with
			// Read, and ignores datatype.
			return Listview.GetData(from, to, ActivityEnum.Create);
		}

		internal override void SetupPostTableGrid_Custom(ListPresenter<VoucherTypeSeries> lp)
        {
			base.SetupPostTableGrid_Custom(lp);
			gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
        }

		private void GridView_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            GridView view = GridView;
			var vts = view.GetRow(e.RowHandle) as VoucherTypeSeries;
			vts.VoucherTypeCode = VoucherType.Code;

			// -1 marks the row as unsaved. Name stays editable while Code <= 0, and DeleteRecord
			// skips the API call for such rows.
			vts.Code = -1;
			vts.StartNumber = VoucherTypeSeries.InitStartNumber;
			vts.StartNumberCancel = VoucherTypeSeries.InitStartNumber;
			vts.StartNumberCredit = VoucherTypeSeries.InitStartNumber;
			vts.Visible = true;
        }

		internal override void AddNewRecord()
		{
			base.AddNewRecord();
			GridView.FocusedColumn = GridView.Columns["Name"];
        }

		/// <summary>
		/// Only saved rows (Code &gt; 0) go to the API. If that delete fails, the error is shown
		/// and the caches and list are left untouched.
		/// </summary>
		internal override void DeleteRecord()
		{
			var record = GetCurrentRecord();
			if (record != null)
			{
				if (record.Code > 0)
				{
					tornevo.Core.API.Result res = VoucherTypeSeriesAPI.Delete(record);
					if (!res.Finished)
					{
						tornevo.Core.Configuration.Out.ShowError(res.GetFirstError.Message);
						return;
					}
				}
				// Voucher type and series caches are reset so this list and other screens see the
				// changed series.
				ObjectLists.ResetVoucherTypes();
				ObjectLists.ResetVoucherTypeRelated();
				Reload();
			}
        }

		/// <summary>
		/// Keeps at most one default series in the bound list. Example: series 3 is default and the
		/// user ticks series 5, so series 3 is unticked. Rows are told apart by Code, so unsaved
		/// rows, which all carry -1, are not cleared against each other.
		/// </summary>
		private void GridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
			if (e.Column == GridView.Columns["IsDefault"])
            {
				if (e.Value is bool && (bool)e.Value)
                {
					var vts = GetCurrentRecord(e.RowHandle);
					if (vts != null)
                    {
						var list = GetDataSourceList();
						var others = list.Where(x => x.IsDefault && x.Code != vts.Code);
						foreach (var vt in others.ToList()) vt.IsDefault = false;
                    }
                }
            }
        }
        /// <summary>
        /// A null result from Validate means the row is valid. An error without a field goes to a
        /// dialog. An error with a field is attached to that column, after earlier column errors
        /// are cleared.
        /// </summary>
        private void GridView_ValidateRow(object sender, ValidateRowEventArgs e)
        {
			var record = e.Row as VoucherTypeSeries;
			if (record != null)
            {
				GridView.ClearColumnErrors();
				var provider = new Provider<VoucherTypeSeries>(record, 0);
				ResultItem resultItem = VoucherTypeSeriesAPI.Validate(provider);
				if (resultItem != null)
				{
					// Marking the row invalid raises InvalidRowException, which the handler below
					// turns into NoAction.
					e.Valid = false;
					if (string.IsNullOrWhiteSpace(resultItem.Field))
					{
						Out.ShowDialog(resultItem, "");
						return;
					}
					GridView.SetColumnError(GridView.Columns.ColumnByFieldName(resultItem.Field), resultItem.Message);
				}
			}
        }

		void gridView1_InvalidRowException(object sender, DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventArgs e)
		{	// Set the ExceptionMode to force the row to remain in edit mode and keep the editor value unchanged
			e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.NoAction;
		}

        /// <summary>
        /// canEdit stays null for columns without a rule, so their appearance is left alone. The
        /// start-number columns follow the voucher type's cancel and credit switches, and Name
        /// follows the row's Code.
        /// </summary>
        internal override void view_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
			bool? canEdit = null;
            if (e.Column == GridView.Columns[nameof(VoucherTypeSeries.StartNumberCancel)])
            {
				canEdit = false;
				var vts = GetCurrentRecord(e.RowHandle);
				if (vts != null && vts.VoucherType._HasCancelVoucher != null && vts.VoucherType._HasCancelVoucher.Enabled) canEdit = true;
            }
			else if (e.Column == GridView.Columns[nameof(VoucherTypeSeries.StartNumberCredit)])
			{
				canEdit = false;
				var vts = GetCurrentRecord(e.RowHandle);
				if (vts != null && vts.VoucherType._HasCreditVoucher != null && vts.VoucherType._HasCreditVoucher.Enabled) canEdit = true;
			}
			else if (e.Column == GridView.Columns[nameof(Name)])
			{
				canEdit = false;
				var vts = GetCurrentRecord(e.RowHandle);
				if (vts != null && vts.Code <= 0) canEdit = true;
			}

			if (canEdit.HasValue && !canEdit.Value)
				SetDisabledCellColors(e.Appearance);
			else if (canEdit.HasValue)
				SetEditableCellColors(e.Appearance);
		}

        /// <summary>
        /// Uses the same cancel and credit rules as the cell styling and shows "-" where the number
        /// does not apply. Group rows are skipped, and the row is found from the list source index.
        /// </summary>
        internal override void view_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
			if (e.IsForGroupRow) return;
			bool? canEdit = null;
            if (e.Column == GridView.Columns[nameof(VoucherTypeSeries.StartNumberCancel)])
            {
				canEdit = false;
				var vts = GetCurrentRecord(GridView.GetRowHandle(e.ListSourceRowIndex));
				if (vts != null && vts.VoucherType._HasCancelVoucher != null && vts.VoucherType._HasCancelVoucher.Enabled) canEdit = true;
            }
			else if (e.Column == GridView.Columns[nameof(VoucherTypeSeries.StartNumberCredit)])
			{
				canEdit = false;
				var vts = GetCurrentRecord(GridView.GetRowHandle(e.ListSourceRowIndex));
				if (vts != null && vts.VoucherType._HasCreditVoucher != null && vts.VoucherType._HasCreditVoucher.Enabled) canEdit = true;
			}
            if (canEdit.HasValue && !canEdit.Value)
            {
				e.DisplayText = "-";
			}
        }

        /// <summary>
        /// Enforces the same rules as the cell styling by cancelling the editor. Any other column
        /// keeps the incoming Cancel value.
        /// </summary>
        internal override void view_ShowingEditor(object sender, CancelEventArgs e)
        {
			if (GridView.FocusedColumn.FieldName == nameof(VoucherTypeSeries.StartNumberCancel))
			{
				var vts = GetCurrentRecord(GridView.FocusedRowHandle);
				if (vts != null && vts.VoucherType._HasCancelVoucher != null && vts.VoucherType._HasCancelVoucher.Enabled) e.Cancel = false;
				else e.Cancel = true;
			}
			else if (GridView.FocusedColumn.FieldName == nameof(VoucherTypeSeries.StartNumberCredit))
			{
				var vts = GetCurrentRecord(GridView.FocusedRowHandle);
				if (vts != null && vts.VoucherType._HasCreditVoucher != null && vts.VoucherType._HasCreditVoucher.Enabled) e.Cancel = false;
				else e.Cancel = true;
			}
			else if(GridView.FocusedColumn.FieldName== nameof(Name))
            {
				var vts = GetCurrentRecord(GridView.FocusedRowHandle);
				if (vts != null && vts.Code <= 0) e.Cancel = false;
				else e.Cancel = true;
			}
		}

		/// <summary>
		/// The whole list is saved in one call. The caches are reset even when the API reports an
		/// error.
		/// </summary>
		internal override void SaveData()
		{
            BindingList<VoucherTypeSeries> records = GetDataSourceList();
			Result<VoucherTypeSeries> res = VoucherTypeSeriesAPI.Edit(records);
			if (!res.Finished)
			{
				tornevo.Core.Configuration.Out.ShowError(res.GetFirstError.Message, OutChoices.OK);
			}
			ObjectLists.ResetVoucherTypes();
			ObjectLists.ResetVoucherTypeRelated();
		}

		private BindingList<VoucherTypeSeries> GetDataSourceList()
		{
			var view = GridView as GridView;
			// Returns null when the grid is not bound to a BindingList of series.
			return view.DataSource as BindingList<VoucherTypeSeries>;
		}

		internal void ReloadView()
		{
			Reload();
		}
	}
}
