/*
 * Holds one report's setup: its entity, grid type, enabled views, column sets, loaded rows, field
 * map and display flags. Init stores the grid and pivot controls in protected fields for
 * subclasses to use. GetData, ChecksBeforeLoading, CreateDataObject and CreateBindingList are
 * virtual hooks whose defaults return no data, always pass, wrap a row in a ReportDataObject and
 * build a BindingList of ReportDataObject. The last two work as a pair, because CreateBindingList
 * casts every item back to ReportDataObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.ComponentModel;

using DevExpress.MailClient.Win;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid;
using tornevo.Core;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Modules.Reports
{
	public class Report
	{
		#region Properties

		public event Action OnReload;
		/// <summary>
		/// Raises OnReload without a null check, so at least one handler must be subscribed before
		/// this is called.
		/// </summary>
		public void InvokeOnReload() 
		{ 
			OnReload(); 
		}

		private DataEntityEnum dataEntity;
		public DataEntityEnum DataEntity
		{
			get { return this.dataEntity; }
			set { dataEntity = value; }
		}
		private GridTypeEnum defaultGridType;
		public GridTypeEnum DefaultGridType
		{
			get { return this.defaultGridType; }
			set { defaultGridType = value; }
		}
		private bool gridEnabled;
		public bool GridEnabled
		{
			get { return this.gridEnabled; }
			set { gridEnabled = value; }
		}
		private bool pivotEnabled;
		public bool PivotEnabled
		{
			get { return this.pivotEnabled; }
			set { pivotEnabled = value; }
		}
		private string name;
		public string Name
		{
			get { return this.name; }
			set { name = value; }
		}
		public string SalesName
		{
			// Prefixes the report name, so Name "Stock" gives "SalesStock"; a null Name gives just
			// "Sales".
			get { return "Sales" + this.Name; }
		}
		public string PurchasesNames
		{
			// Same pattern as SalesName, so Name "Stock" gives "PurchasesStock".
			get { return "Purchases" + this.Name; }
		}
		private string[] columns;
		public string[] Columns
		{
			get { return this.columns; }
			set { columns = value; }
		}

		private string[] salesColumns;
		public string[] SalesColumns
		{
			get { return this.salesColumns; }
			set { salesColumns = value; }
		}
		private string[] purchasesColumns;
		public string[] PurchasesColumns
		{
			get { return this.purchasesColumns; }
			set { purchasesColumns = value; }
		}
		private bool canBeSaved;
		public bool CanBeSaved
		{
			get { return this.canBeSaved; }
			set { canBeSaved = value; }
		}
		private DataRow[] data;
		public DataRow[] Data
		{
			get { return this.data; }
			set { data = value; }
		}
		private bool showGroupedColumns;
		public bool ShowGroupedColumns
		{
			get { return this.showGroupedColumns; }
			set { showGroupedColumns = value; }
		}
		private Dictionary<string, Field_UI> fields;
		public Dictionary<string, Field_UI> Fields
		{
			get { return fields; }
			set { fields = value; }
		}

		private bool confirm;
		public bool Confirm
		{
			get { return this.confirm; }
			set { confirm = value; }
		}
		private bool disableGridSorting;
		public bool DisableGridSorting
		{
			get { return this.disableGridSorting; }
			set { disableGridSorting = value; }
		}

		private bool disableGridFiltering;
		public bool DisableGridFiltering
		{
			get { return this.disableGridFiltering; }
			set { disableGridFiltering = value; }
		}

		#endregion

		#region Methods

		public Report()
		{
		}
		
		/// <summary>
		/// Gets called after the creation of the report, entering those
		/// default properties that can't be pushed as initialized lists
		/// upon creation.
		/// </summary>
		/// <param name="metadata"></param>
		/// <param name="gc"></param>
		/// <param name="pc"></param>
		public virtual void Init(MetaData metadata, GridControl gc, PivotGridControl pc)
		{
			// The base ignores metadata and only keeps the controls; overrides should call it so
			// GridControl and PivotControl are set.
			GridControl = gc;
			PivotControl = pc;
		}

		public virtual System.Data.DataRow[] GetData(DateTime? from, DateTime? to)
		{
			// The base supplies no rows, so callers must handle null unless a subclass overrides
			// this with a real query.
			return null;
		}

		/// <summary>
		/// This method, if implemented properly, should check whether the relevant 
		/// filter, or filters are set properly so that we can start loading the report
		/// </summary>
		/// <returns></returns>
		public virtual bool ChecksBeforeLoading()
		{
			// The default puts no filter requirement on loading, so every report may load.
			return true;
		}

		public virtual ITimeValue CreateDataObject(DataRow d, Dict[] custom)
		{
			// Wraps the row together with the custom dictionaries; overrides may return any
			// ITimeValue.
			return new ReportDataObject(d, custom);
		}

		internal virtual object CreateBindingList(IEnumerable<ITimeValue > data)
		{
			// Cast throws InvalidCastException on any item that isn't a ReportDataObject, so
			// overriding CreateDataObject with another type means overriding this too. The return
			// type is object, so overrides can return a list of another element type.
			return new BindingList<ReportDataObject>(data.Cast<ReportDataObject>().ToList());
		}

		public virtual Tuple<string, bool>[] DefaultProperties { get; set; }

		#endregion

		/// <summary>
		/// This is an instance field, so each report gets its own array of ribbon group name and
		/// flag pairs.
		/// </summary>
		public Tuple<string, bool>[] RibbonGroups = new Tuple<string, bool>[]
			{
				new Tuple<string, bool>("rpgGenikiLogistiki", false)
			};

		/// <summary>
		/// Being static, this array is shared by all reports, so replacing one of its entries
		/// changes it for every report.
		/// </summary>
		public static Tuple<string, bool>[] DefaultGridProperties = new Tuple<string, bool>[]
			{
					new Tuple<string, bool>("PivotRowGrandTotals", true)
				, 	new Tuple<string, bool>("PivotRowTotals", true)
			};

		#region Fields

		/// <summary>
		/// These stay null until Init runs.
		/// </summary>
		protected GridControl GridControl = null;
		protected PivotGridControl PivotControl = null;

		#endregion

	}
}
