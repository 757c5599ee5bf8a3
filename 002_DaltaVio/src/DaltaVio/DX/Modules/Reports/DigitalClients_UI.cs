/*
 * Shows DigitalClientCorrelation records in a grid whose rows come from a DigitalClientsReport_UI
 * list view built over a DigitalClientService. The caller must use the Init overload that takes
 * the service, record and parent form, because the inherited Init override is empty.
 * Double-clicking a row opens the create-client form for that row's code and then reloads the
 * grid. DigitalClientsReport_UI adapts DigitalClientsView to IListView_UI with empty hooks, allows
 * every event, and exposes a reload event.
 */
using DaltaVio.Mod.DigitalClients;
using DevExpress.Utils.DirectXPaint.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraNavBar;
using DevExpress.XtraPivotGrid;
using tornevo.Core;
using tornevo.Core.API.Utils;
using static tornevo.Core.Configuration;
using tornevo.Core.ORM.ListViews;
using ListView = tornevo.Core.ORM.ListViews.ListView;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.Services.AADE.DigitalClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DaltaVio.DX.Modules.Reports
{
	public class DigitalClientCorrelationView_UI : CollectionView_UI<DigitalClientCorrelation>
	{
		/// <summary>
		/// Set only by the service Init, which creates the report list view here and passes it to
		/// the base Init.
		/// </summary>
		private ListView ListView = null;
		public DigitalClientCorrelationView_UI() { }
		/// <summary>
		/// Does nothing, so the base view is set up only through the service overload below.
		/// </summary>
		public override void Init(ListView listview, ActivityEnum activity, int maxrecords = 0, MetaData metadata = null)
		{
			
		}
		public DigitalClientCorrelation Record { get; set; }
		public void Init(DigitalClientService service,DigitalClientCorrelation record, System.Windows.Forms.Form parentForm)
		{ 
			Record = record;
			this.ListView = new DigitalClientsReport_UI(service);
			
			// Uses this control's ParentForm when no parent form is passed in.
			base.Init(this.ListView, ActivityEnum.NoActivity, 0, new MetaData(this, parentForm ?? this.ParentForm));
			Metadata.Do(this);
			this.GridView.OptionsNavigation.AutoFocusNewRow = false;
			// Removing the handler before adding it keeps one subscription if Init runs more than
			// once.
			this.RowSelected -= IDigitalClientCorrelationView_UI_RowSelected;
			this.RowSelected += IDigitalClientCorrelationView_UI_RowSelected;
			this.GridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;

		}
		/// <summary>
		/// Reacts only when isDoubleClick is true and the record is non-null; a single select, or a
		/// null or false flag, does nothing.
		/// </summary>
		private void IDigitalClientCorrelationView_UI_RowSelected(DigitalClientCorrelation e, bool? isDoubleClick = null)
		{
			if (e is not null && isDoubleClick == true)
			{ 
				DCLClientControlBase.ShowCreateClientForm(e.Code, null);
				this.Reload(false);
			}
		}
		internal override void ShowModule(bool firstShow, NavBarGroup group)
		{
			base.ShowModule(firstShow, group);
			Out.RestoreApp();
		}
		internal override IEnumerable<ITimeValue> GetData(DateTime? from, DateTime? to, DataEntityEnum? datatype = null)
		{
			return this.Listview.GetData(from, to, ActivityEnum.ShowAllInChoise);

		}
		internal override void SetupPostTableGrid_Custom(ListPresenter<DigitalClientCorrelation> lp)
		{
			base.SetupPostTableGrid_Custom(lp);
			this.gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
		}

		internal override void AddNewRecord()
		{
			base.AddNewRecord();
			this.GridView.FocusedColumn = this.GridView.Columns["Name"];
		}


		internal override void view_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
		{
			if (e.IsForGroupRow)
				return;

			// A non-null enum value shows its CommonAttribute ShortDescription, or Description
			// when that is null. Group rows, null values and non-enum columns keep their default
			// text.
			if (e.Value != null && EnumUtils.GetEnumType(e.Column.ColumnType) is Type enumType && EnumUtils.GetEnumAttrCommon(enumType, e.Value) is CommonAttribute common)
				e.DisplayText = common.ShortDescription ?? common.Description;
		}
		/// <summary>
		/// Returns null when the grid's data source is not a BindingList of this record type.
		/// </summary>
		BindingList<DigitalClientCorrelation> GetDataSourceList() => this.GridView.DataSource as BindingList<DigitalClientCorrelation>;
		internal void ReloadView()
		{
			this.Reload(false);
		}
	}
	public class DigitalClientsReport_UI : DigitalClientsView, IListView_UI
	{
		public DigitalClientsReport_UI(DigitalClientService service) : base(service) { }
		public event Action OnReload;
		public void Init(MetaData metadata, DevExpress.XtraGrid.GridControl gc, PivotGridControl pc)
		{
		}
		public void InvokeOnReload()
		{
			// Invokes the OnReload delegate directly.
			this.OnReload();
		}
		public void LoadCustomEvents(DevExpress.XtraGrid.GridControl gc, PivotGridControl pc)
		{
		}
		/// <summary>
		/// Every event type T is allowed.
		/// </summary>
		bool IListView_UI.AllowEvent<T>() => true;
	}
}
