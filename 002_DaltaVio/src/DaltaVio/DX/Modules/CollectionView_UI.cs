/*
 * Shows a list of ORM records of type T in a DevExpress grid, a tile view or a pivot grid, as
 * described by a ListView. Init reads the list's grid type, selection mode and field views, then
 * wires selection, hover, drag-drop and tooltip handlers. Reload picks either the grid or the
 * pivot; for the grid it calls SetupTableGrid, which binds data from GetData and configures events
 * and columns through SetupViewEvents and SetupViewColumns. The fields dictionary, Listview and
 * IsEditableAllowed carry settings between these steps, so Init must run before Reload. Virtual
 * hooks let derived classes supply data, editing and drawing.
 */
#region using directives

using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.MailClient.Win;
using DevExpress.Utils;
using DevExpress.Utils.Behaviors;
using DevExpress.Utils.Behaviors.Common;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Tile;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DaltaVio.DX.Controls.DXGrid;
using DaltaVio.DX.Helpers;
using ListView = tornevo.Core.ORM.ListViews.ListView;
#endregion

namespace DaltaVio.DX.Modules
{

	public partial class CollectionView_UI<T> : BaseModule<T>, ICollectionView
		where T : ORMObject, new()
	{
		internal ListView Listview { get; set; }
		internal DaltaVio.DX.Modules.Reports.IListView_UI ToListView_UI => Listview as DaltaVio.DX.Modules.Reports.IListView_UI;
		TileView tileView1;

		#region ReportInfo

		private GridTypeEnum GridType { get; set; }
		protected bool IsEditableAllowed { get; set; }
		protected string[] gridcolumns { get; set; }
		protected DataEntityEnum DataType { get; set; }

		public int MaxRecords { get; set; }
		public bool AllowDropFiles { get; set; }

		protected IList<T> DataSourceGen
		{
			// Returns the binding list behind whichever view the list uses by default. The cast
			// gives null when the source is not an IList<T>, and every other grid type also gives
			// null. AddRecord adds straight into this list, so it must be the list that
			// SetupTableGrid bound.
			get
			{
				if (Listview.DefaultGridType == GridTypeEnum.Grid) return gridView1.DataSource as IList<T>;
				else if (Listview.DefaultGridType == GridTypeEnum.Tiles) return tileView1.DataSource as IList<T>;
				else return null;
			}
		}

		public GridControl GridControl { get { return gridControl1; } }
		public GridView GridView { get { return gridView1; } }
		public TileView TileView { get { return tileView1; } }
		public ColumnView View
		{
			// Returns the view that rows are read from. It is null until Init sets Listview, so
			// any handler that uses View assumes Init has already run.
			get
			{
				if (Listview == null) return null;
				
				// A dynamic list (the general accounts: columns of the chosen schema) is a grid too.
				if (Listview.DefaultGridType == GridTypeEnum.Grid || Listview.DefaultGridType == GridTypeEnum.Dynamic) return GridView;
				else if (Listview.DefaultGridType == GridTypeEnum.Tiles) return TileView;
				else return null;
			}
		}

		public DateTime? DateFrom { get; set; }
		public DateTime? DateTo { get; set; }

		#endregion

		#region Events
		public event EventHandler<T> SelectedRowChanged;
        public event ClickEventHandler RowSelected;

		public event EventHandler<T> RowOpen;

		public delegate void ClickEventHandler(T e, bool? isDoubleClick = null);
		protected virtual void OnRowSelected(T e, bool? isDoubleClick = null)
		{
			// Copying the delegate to a local first means that an unsubscribe on another thread,
			// between the null check and the call, cannot leave a null handler to invoke.
			var handler = RowSelected;
			if (handler != null)
			{
				// RowSelected receives the record itself, while RowOpen receives this control as
				// sender. isDoubleClick stays null for keyboard and tile selections.
				handler(e, isDoubleClick);
			}
		}

		private void OnRowOpen(T e)
		{
			var handler = RowOpen;
			if (handler != null)
			{
				// In the code shown, RowOpen is raised only by a double click on a tile.
				handler(this, e);
			}
		}

		private void OnSelectedRowChanged(T e)
		{
			var handler = SelectedRowChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		#endregion

		#region Private propeties

		protected Dictionary<string, FieldView> fields = new Dictionary<string, FieldView>();
		protected BehaviorManager Behaviours = null;
		private BinaryOperator visibleonly = new BinaryOperator("Visible", true);
		private bool allselected = false;
		private Dictionary<GridView, GridControlState> GridControlStateHelper = new Dictionary<GridView, GridControlState>();
		protected int rowhandle_onhover = 0;
		protected int rowhandle_lefthover = 0;
		protected RepositoryItemButtonEdit deletebutton = null;
		protected RepositoryItemButtonEdit hidebutton = null;
		protected RepositoryItemButtonEdit showbutton = null;
		protected RepositoryItemTextEdit emptytextedit = null;
		private RepositoryItemCheckEdit disabledcheckboxedit = null;
		protected static string DeleteButtonName = "deleteicon";
		protected static string HideButtonName = "hideicon";
		protected static string VisibleOnHoverOnly = "onhover";
		#endregion

		#region Constructors

		public CollectionView_UI()
		{
			// Creates the designer controls only; the view setup waits for Init.
			InitializeComponent();
		}

		#endregion

		#region Init/Setup

		public virtual void Init(ListView listview, ActivityEnum activity, int maxrecords = 0, MetaData metadata = null)
		{
			// The list description and context are stored first because ListPresenter and the
			// handlers wired below read them.
			this.Listview = listview;
			this.Activity = activity;
            this.MaxRecords = maxrecords;
			this.Metadata = metadata;
			// The presenter receives both the grid and the pivot control. SetupTableGrid later
			// replaces gridView1 with the presenter's gridViewCore.
			this.ListPresenter = new ListPresenter<T>(gridControl1, pivotGridControl1, this);
			// Needs GridView to exist. On a repeated Init, the existing BehaviorManager is
			// detached from the grid instead of being created again.
			ResetBehaviors();

			if (listview != null)
			{
				this.GridType = this.Listview.DefaultGridType;
				this.gridcolumns = this.Listview.Columns;
				this.DataType = this.Listview.DataEntity;

				// For tile lists, a TileView_Base subclass is chosen by the flavour string "2",
				// "3" or "4", and its TileView becomes tileView1. The column renames below must
				// happen before tileview.Init binds that view to gridControl1.
				if (GridType == GridTypeEnum.Tiles)
				{
					TileView_Base tileview = null;
					var tvr = listview as DaltaVio.DX.Modules.Reports.TileView<T>;
					if (tvr != null)
					{
						if (tvr.TileView_Flavour == "4") tileview = new TileView_4();
						else if (tvr.TileView_Flavour == "2") tileview = new TileView_2();
						else if (tvr.TileView_Flavour == "3") tileview = new TileView_3();

						this.tileView1 = tileview.TileView;

						// Each TileView_Columns entry maps a template column name (Key, compared
						// without regard to case) to the list's real field name (Value). For
						// example, Title → Name makes the tile's Title column read Name. Entries
						// with a null value, or with no matching column, are skipped.
						foreach (var kvp in tvr.TileView_Columns)
						{
							if (kvp.Value != null)
							{
								var col = this.tileView1.Columns.FirstOrDefault(x => x.FieldName.EqNoCase(kvp.Key));
								if (col != null)
								{
									col.FieldName = kvp.Value as string;
								}
							}
						}


						tileview.Init(this.gridControl1, tvr.TileView_Template);
					}
				}

				// The selection mode decides which grid event keeps SelectedObjectCodes up to
				// date: multi-selection uses SelectionChanged and single selection uses
				// FocusedRowChanged.
				var multiselection = this.Listview.IsMultiRowSelection;
				var single = this.Listview.IsSingleRowSelection;

				this.ListPresenter.EnableMultiRowSelection(multiselection);
				// Throughout Init, a handler is removed before it is added, so calling Init again
				// does not subscribe the same method twice.
				GridView.CustomRowCellEdit -= view_DisableMultiSelectionCheckBox;
				if (multiselection || single)
				{
					// The disabled check editor is created once and then reused.
					// view_DisableMultiSelectionCheckBox shows it on rows that may not be
					// selected.
					if (disabledcheckboxedit == null)
					{
						disabledcheckboxedit = new RepositoryItemCheckEdit();
						disabledcheckboxedit.Enabled = false;
					}
					this.GridView.GridControl.RepositoryItems.Add(disabledcheckboxedit);
				}

				if (multiselection) // support disable multiselection
				{
					this.GridView.CustomRowCellEdit += view_DisableMultiSelectionCheckBox;
				}

				// Both selection handlers are detached first, so a list that moves from multi to
				// single selection on a later Init keeps only one of them.
				View.FocusedRowChanged -= View_FocusedRowChanged;
				View.SelectionChanged -= View_SelectionChanged;
				if (multiselection) View.SelectionChanged += View_SelectionChanged;
				else if (single) View.FocusedRowChanged += View_FocusedRowChanged;

				// Hover tracking fills rowhandle_onhover, which the on-hover buttons and
				// OnHoverObject read.
				this.View.MouseMove -= View_onHover_MouseMove;
				this.View.MouseMove += View_onHover_MouseMove;

				// Switches master-detail on or off for the grid's main view to match the list.
				SetMasterDetail(listview.EnableMasterDetail);
			}

			if (this.Listview.Fields != null)
			{
				foreach (var kvp in this.Listview.Fields)
				{
                    // Common field views are converted to their UI form. Other field views, and
                    // conversions that return null, are stored as given. A key that repeats
                    // overwrites the earlier entry.
                    var fv = kvp.Value as CommonFieldView;
					FieldView f = fv != null ? FieldView_UI.PrepareForUI(fv) : null;
					this.fields[kvp.Key] = f ?? kvp.Value; //case of null, fieldviews where not declared to classes
				}
			}

			// AllowDropFiles is read only here, so it must be set before Init.
			if (AllowDropFiles)
			{
				this.AllowDrop = true;
				base.DragEnter -= CollectionView_UI_DragEnter;
				base.DragEnter += CollectionView_UI_DragEnter;
				base.DragDrop -= CollectionView_UI_DragDrop;
				base.DragDrop += CollectionView_UI_DragDrop;
			}
			
			// Records hidden through Visible = false, as DeleteRecord does, are filtered out. The
			// filter panel is hidden so users cannot clear that filter. A report's rows
			// (BaseDataObject) are no such records: they carry no Visible of their own.
			if (this.GridView.Columns.Any(x => x.FieldName == "Visible") && !typeof(BaseDataObject).IsAssignableFrom(typeof(T)))
			{
				// The criteria text is compared first so an identical filter is not assigned
				// again, which would make the grid filter its rows again for nothing.
				if (this.GridView.ActiveFilterCriteria?.ToString() != this.visibleonly.ToString())
				{
					this.GridView.ActiveFilterCriteria = this.visibleonly;
				}
				this.GridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			}
			
			//Tooltips
			if (this.GridControl != null)
			{
				// Each Init creates a new ToolTipController, and detaching before attaching keeps
				// a single subscription on it.
				this.GridControl.ToolTipController = new ToolTipController();
				this.GridControl.ToolTipController.GetActiveObjectInfo -= ToolTipController_GetActiveObjectInfo;
				this.GridControl.ToolTipController.GetActiveObjectInfo += ToolTipController_GetActiveObjectInfo;
			}

			// The hand cursor is wired only if RowSelected already has a subscriber when Init
			// runs, so subscribers must attach before Init.
			if ((GridView != null) && (RowSelected != null))
			{
				this.GridView.MouseLeave -= View_MouseLeave;
				this.GridView.MouseLeave += View_MouseLeave;
				this.GridView.MouseMove -= View_MouseMove;
				this.GridView.MouseMove += View_MouseMove;
			}
		}

		private void ResetBehaviors()
		{
			if (GridView == null) return;
			if (this.Behaviours == null) this.Behaviours = new BehaviorManager(this.components);
			else this.Behaviours.Detach(GridView);
		}


		private void View_MouseLeave(object sender, EventArgs e)
		{
			GridView v = sender as GridView;
			// Puts back the default cursor when the pointer leaves the grid, undoing what
			// View_MouseMove set.
			v.GridControl.Cursor = Cursors.Default;
		}

		private void View_MouseMove(object sender, MouseEventArgs e)
		{
			GridView v = sender as GridView;
			// Shows the hand cursor over a data cell only when YourOtherConditionsAreSatisfied
			// agrees. That method returns true, so any row cell qualifies.
			GridHitInfo hitInfo = v.CalcHitInfo(new Point(e.X, e.Y));
			if (hitInfo.InRowCell & YourOtherConditionsAreSatisfied(hitInfo))
				v.GridControl.Cursor = Cursors.Hand;
			else v.GridControl.Cursor = Cursors.Default;
		}

		private bool YourOtherConditionsAreSatisfied(GridHitInfo hi)
		{
			bool r = true;
			return r;
		}

		private void ToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			// A tooltip is filled in only when no other source has set e.Info and the pointer is
			// over this grid.
			if (e.Info == null && e.SelectedControl == gridControl1)
			{
				// With master-detail on, FocusedView can be a detail view, so hit testing uses it
				// rather than gridView1.
				GridView view = gridControl1.FocusedView as GridView;
				GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
				if (hitInfo.InRowCell)
				{
					string text = view.GetRowCellDisplayText(hitInfo.RowHandle, hitInfo.Column);
					// The title joins the row handle and the column, for example "3 - Name" for
					// row handle 3. The body is the cell's display text.
					string title = hitInfo.RowHandle + @" - " + hitInfo.Column;
					e.Info = new DevExpress.Utils.ToolTipControlInfo(title, text);
					e.Info.AllowHtmlText = DefaultBoolean.True;

					// An IListView_UITooltips on Listview takes priority over one on this control.
					// Either one may rewrite e.Info; with neither, the default title and text
					// stay.
					var tooltiplistview = this as DaltaVio.DX.Modules.Reports.IListView_UITooltips;
					var tooltipto_listview = this.Listview as DaltaVio.DX.Modules.Reports.IListView_UITooltips;

					var tooltip = tooltipto_listview ?? tooltiplistview;
					tooltip?.GetToolTip(view, hitInfo.RowHandle, hitInfo.Column, e.Info);
				}
			}
		}
		#endregion

		#region Row Expansion

		protected virtual void SetGroupStates()
		{

		}
		#endregion

		#region Selection

		protected virtual void View_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// Init wires FocusedRowChanged only for single-selection lists. This check guards
			// against Listview being changed later.
			if (this.Listview?.IsSingleRowSelection ?? false)
			{
			   SelectDataRow(e.FocusedRowHandle);
			}
			
		}

		protected void View_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			// Keeps Listview.SelectedObjectCodes in step with the grid's multi-selection and
			// unselects rows the list refuses.
			if (Listview == null) return;
			// A Refresh action comes with whole-selection changes such as select all. allselected
			// is flipped on each one. If it was true, every reported row is unselected, so a
			// second select-all clears the selection. Otherwise each row is checked and either
			// kept or dropped.
			if (e.Action == CollectionChangeAction.Refresh)
			{
				var rowselection = this.ListPresenter.GetMultipleSelectedRows<ORMObject>();
				// allselected is true the grid selects all rows, thus we need to un-select it to check
				// if allselected = false
				// restore last value then
				var tempallselected = allselected;
				allselected = !allselected; // not important we fix it at the end
				// The codes are rebuilt from nothing on every Refresh, and they stay empty after
				// the unselect branch.
				Listview.SelectedObjectCodes.Clear();
				if (rowselection != null && rowselection.Any())
				{
					if (tempallselected)
					{
						foreach (var row in rowselection) GridView.UnselectRow(row.Item1);
					}
					else
					{
						// CheckAllRowsForSelection returns the row handles allowed as a group. A
						// null result ends the method here, with the codes cleared while the grid
						// keeps its selection.
						var checkresult = Listview.CheckAllRowsForSelection(rowselection);
						if (checkresult == null) return;
						var res = checkresult.Object;
						foreach (var row in rowselection)
						{
							var selectresult = true;
							if (!res.Contains(row.Item1)) selectresult = false;
							else
							{
								//individual test because if we add to the result array
								//the unchecked rows too we lose the distinction between unchecked and non-selectable
								var resind = Listview.AllowEnabledRowSelection(row.Item2, false, false, true, false);
								selectresult = resind.Finished;
							}

							// A row contributes its Code only when it passes both the group check
							// and the individual check.
							if (!selectresult) GridView.UnselectRow(row.Item1);
							else Listview.SelectedObjectCodes.Add(row.Item2.Code);
						}
					}
				}
			}
			else if (e.Action == CollectionChangeAction.Add)
			{
				// Add is one row being checked. A refused row is unselected at once. An accepted
				// row adds its Code only if the Code is not already present, so the codes stay
				// unique.
				var row = GridView.GetRow(e.ControllerRow) as ORMObject;
				var res = Listview.AllowEnabledRowSelection(row, true, true, false, false); // do not delete!
				if (!res.Finished) GridView.UnselectRow(e.ControllerRow);
				else if (!Listview.SelectedObjectCodes.Contains(row.Code)) Listview.SelectedObjectCodes.Add(row.Code);
			}
			else if (e.Action == CollectionChangeAction.Remove)
			{
				{
					// Remove drops the row's Code if it is present and ignores it otherwise.
					var selrow = GridView.GetRow(e.ControllerRow) as ORMObject;
					if (Listview.SelectedObjectCodes.Contains(selrow.Code)) Listview.SelectedObjectCodes.Remove(selrow.Code);
				}
			}
		}
		#endregion

		#region Save grid-view states

		protected virtual Result SaveGridStates(GridView gridview)
		{
			// Captures the view's state through GridControlState, which identifies rows by their
			// Code column so they can be matched after a reload. Problems are reported as errors
			// in the Result instead of being thrown.
			var res = new Result();
			if (gridview == null)
			{
				res.AddError("No GridView");
				return res;
			}

			if (gridview.Columns.Any(x => x.FieldName == "Code"))
			{
				try
				{
					// One state holder per view is created on the first save and reused on later
					// saves.
					if (!this.GridControlStateHelper.ContainsKey(gridview))
						this.GridControlStateHelper[gridview] = new GridControlState(new GridControlState.ViewDescriptor("", "Code"));// we dont save to the distk now

					this.GridControlStateHelper[gridview].SaveViewInfo(gridview);
				}
				catch (Exception e)
				{
					res.AddError(e.Message);
					return res;
				}
				return res;
			}
			// A view without a Code column cannot be saved, so a later RestoreGridStates for it
			// reports that no state exists.
			res.AddError("No Code fieldname");
			return res;
		}

		protected virtual Result RestoreGridStates(GridView gridview)
		{
			var res = new Result();
			if (gridview == null)
			{
				res.AddError("No GridView");
				return res;
			}

			// States are looked up by view instance, so a restore succeeds only for the same
			// object that was saved.
			GridControlStateHelper.TryGetValue(gridview, out var state);
			if (state == null)
			{
				res.AddError("Grid's state hasn't been saved.");
				return res;
			}

			try
			{
				state.LoadViewInfo(gridview);
			}
			catch (Exception e)
			{
				res.AddError(e.Message);
				return res;
			}
			return res;
		}
		#endregion

		#region Grid Update and Reload

		public override void ReloadViewAndRefocus(params int[] reloadorfocuse_id)
		{
			// The ids are ignored. Every request reloads the whole list without preserving state.
			Reload();
		}

		public virtual void Reload(bool preservestate = false)
		{
			// Grid and tile lists use gridControl1. Any other grid type shows the pivot instead
			// and skips the data setup.
			if ((GridType == GridTypeEnum.Grid) || (GridType == GridTypeEnum.Tiles))
			{
				// With preservestate, the view state is captured before SetupTableGrid clears
				// columns and data, and applied again after it rebinds.
				if (preservestate)
				{
					var saveres = SaveGridStates(GridView);
				}

				// Hiding the pivot before filling the grid leaves a single control docked to fill
				// the module.
				ExpandOrHideControl(pivotGridControl1, false);
				ExpandOrHideControl(GridControl, true);

				SetupTableGrid(this.ListPresenter, Listview, DateFrom, DateTo, fields);

				if (preservestate)
				{
					var restoreres = RestoreGridStates(GridView);
				}
			}
			else
			{
				ExpandOrHideControl(GridControl, false);
				ExpandOrHideControl(pivotGridControl1, true);
			}

		}
		private void ExpandOrHideControl(Control control, bool expand)
		{
			// Dock and Visible are written only when they differ, which avoids extra layout
			// passes.
			if (expand)
			{
				if (control.Dock != DockStyle.Fill) control.Dock = DockStyle.Fill;
			}
			else
			{
				if (control.Dock != DockStyle.None) control.Dock = DockStyle.None;
			}

			if (control.Visible != expand)
				control.Visible = expand;
		}
		#endregion

		#region Internal Methods

		internal T GetCurrentRecord(int? rowhandler = null)
		{
			// Row lookup is shared with ListView_UI, which handles both grid and tile views.
			// GetFocusedRecord relies on a missing handle meaning the focused row.
			return DaltaVio.DX.Modules.Reports.ListView_UI<T>.GetCurrentRecord<T>(this.View, rowhandler, this.GridType);
		}

		internal T GetFocusedRecord()
		{
			var record = GetCurrentRecord();
			return record;
		}

		internal bool IsAnyFocused()
		{
			return GetFocusedRecord() != null;
		}

		internal virtual void AddNewRecord()
		{
			// The new row is committed straight away, so the data source receives the new item at
			// once.
			GridView.AddNewRow();
			GridView.UpdateCurrentRow();
		}

		internal virtual void DeleteRecord()
		{
			
			// Deletion is soft. The record's Visible is set to false and the "Visible" filter set
			// in Init hides it, while the object stays in the data source. Focus moves to -1, so a
			// second press finds no row, and the metadata is marked modified.
			int fhi = GridView.FocusedRowHandle;
			if (DeleteRecord_Enabled(fhi))
			{
				T record = GetCurrentRecord(GridView.FocusedRowHandle);
				if (record != null) record.Visible = false;
				GridView.FocusedRowHandle = -1;
				RefreshData(this.GridView, false);
				SetIsModifiedIfNotDisabled();
			}
		}

		internal virtual Result<IUserFavourite> HideRecord()
		{
			// Toggles the focused record between hidden (-1) and neutral (0). Hidden becomes 0;
			// neutral 0 and favourite 1 both become -1. The record is saved at once and the view
			// is refreshed with its state kept. Records without IUserFavourite give an error
			// result.
			var res = new Result<IUserFavourite>();
			var fhi = GridView.FocusedRowHandle;
			var record = GetCurrentRecord(fhi);
			var fav = record as IUserFavourite;
			if (fav != null)
			{
				//0 neutral -1, hidden, 1 favourite
				if (fav.UserFavourite == -1) fav.UserFavourite = 0;
				else fav.UserFavourite = -1;

				SaveRecordChanges(record);
				res.Object = fav;
				RefreshData(this.View, true);
			}
			else
			{
				res.AddError("Object doesn't support user favourite capability");
			}
			return res;
		}

		internal virtual bool DeleteRecord_Enabled(int rowhandle)
		{
			// Negative handles cover group rows, the new item row and no row at all, such as the
			// -1 that DeleteRecord leaves. Derived classes may add further limits.
			if (rowhandle < 0)
			{
				return false;
			}
			return true;
		}

		protected virtual void Action_UserFavourite_Behavior(object sender, ProcessCellEventArgs e)
		{
			// The behaviour reports cells by record id, so the row handle is looked up first. Only
			// data rows in the common favourite column are judged.
			var handle = View.GetRowHandle(e.RecordId);
			if (((View.IsDataRow(handle)) && (Common_UserFavourite.CommonColumnName == e.FieldName)))
			{
				var fav = GetCurrentRecord(handle) as IUserFavourite;
				// The cell is disabled unless AllowUserFavourite succeeds. A record that is not
				// IUserFavourite, or a null result, also disables it.
				e.Disabled = !(fav?.AllowUserFavourite()?.Finished ?? false);
			}
		}

		internal virtual void SaveData()
		{

		}

		private int[] GetSelectedObjectCodes<K>() where K : ORMObject
		{
			// Maps the presenter's selected objects to their Codes. For example, selected records
			// with codes 12 and 40 give [12, 40].
			var selected = this.ListPresenter.GetMultipleSelectedObjects<K>();
			var savecodes = selected.Select(x => x.Code).ToArray();
			return savecodes;
		}

		protected void SetMasterDetail(bool enable, bool allowonlyexpandedrow = true)
		{
			// Only a GridView main view supports master-detail, so tile lists are left untouched.
			if ((GridControl != null) && (GridControl.MainView is GridView))
			{
				var masterview = (GridControl.MainView as GridView);

				// When details are disabled, only predefined relations may show, and detail
				// buttons and master mode are turned off together.
				GridControl.ShowOnlyPredefinedDetails = !enable;
				masterview.OptionsView.ShowDetailButtons = enable;
				masterview.OptionsDetail.EnableMasterViewMode = enable;
				masterview.OptionsDetail.AllowOnlyOneMasterRowExpanded = allowonlyexpandedrow;
				masterview.DataController.AllowIEnumerableDetails = enable;
				// Details are embedded under the master row with tabs and an indent. By default
				// allowonlyexpandedrow keeps at most one master row open.
				masterview.OptionsDetail.DetailMode = DetailMode.Embedded;
				masterview.OptionsDetail.AllowZoomDetail = true;
				masterview.OptionsDetail.ShowDetailTabs = true;
				masterview.OptionsDetail.ShowEmbeddedDetailIndent = DefaultBoolean.True;
			}
		}

		#endregion

		#region Datasource

		protected virtual void RefreshData(ColumnView view, bool preservestate)
		{
			// The refresh is posted through BeginInvoke, so it runs after the current event
			// returns; this lets grid handlers such as button clicks call it. The save and the
			// restore run synchronously around the posting, so both happen before the posted
			// refresh executes.
			if (preservestate)
			{
				SaveGridStates(view as GridView);
			}

			this.BeginInvoke((Delegate)(new MethodInvoker(() =>
			{
				view.RefreshData();
			})));

			if (preservestate)
			{
				RestoreGridStates(view as GridView);
			}
		}


		internal virtual IEnumerable<ITimeValue> GetData(DateTime? from, DateTime? to, DataEntityEnum? datatype = null)
		{
			// Returns no data here, so SetupTableGrid leaves the grid unbound. Derived lists
			// override this to supply rows.
			return null;
		}

		internal void AddRecord(T record)
		{
			// Adds to the bound list directly, then refreshes the view and marks the metadata
			// modified.
			this.DataSourceGen.Add(record);
			RefreshData(this.GridView, false);
			SetIsModifiedIfNotDisabled();
		}

		private void SetIsModifiedIfNotDisabled()
		{
			// Metadata is optional; without it nothing is marked.
			Metadata?.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
		}
		#endregion

		#region Events

		protected T OnHoverObject => this.GetCurrentRecord(rowhandle_onhover);

		protected virtual void View_onHover_MouseMove(object sender, MouseEventArgs e)
		{
			// Each move shifts the hovered handle into rowhandle_lefthover and records the new
			// handle, or -1 outside data rows. Both rows are repainted so the on-hover button
			// appears on one and disappears from the other.
			GridView v = sender as GridView;
			GridHitInfo hitInfo = v.CalcHitInfo(e.Location);
			if (hitInfo.InDataRow)
			{
				this.rowhandle_lefthover = this.rowhandle_onhover;
				this.rowhandle_onhover = hitInfo.RowHandle;
			}
			else
			{
				this.rowhandle_lefthover = this.rowhandle_onhover;
				this.rowhandle_onhover = -1;
			}

			v.InvalidateRow(this.rowhandle_onhover);
			v.InvalidateRow(this.rowhandle_lefthover);
		}

		protected virtual void View_DeleteButton_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
		{
			// Columns whose names start with deleteicon or hideicon get a button chosen per row.
			// Rows that may not be deleted get the read-only empty editor, hidden favourites (-1)
			// get the show button and all others get the hide button.
			if (e.Column.Name.StartsWith(DeleteButtonName) || e.Column.Name.StartsWith(HideButtonName))
			{
				if (this.DeleteRecord_Enabled(e.RowHandle))
				{
					// Focus is allowed when a usable button is shown, so the click can reach the
					// editor.
					e.Column.OptionsColumn.AllowFocus = true;
					if (e.Column.Name.StartsWith(DeleteButtonName))
					{
						e.RepositoryItem = this.deletebutton;
					}
					else
					{
						//hide button
						var record = this.GetCurrentRecord(e.RowHandle) as IUserFavourite;
						if ((record?.UserFavourite ?? 0) < 0) e.RepositoryItem = showbutton;
						else e.RepositoryItem = this.hidebutton;
					}
				}
				else e.RepositoryItem = emptytextedit;
			}
		}

		protected virtual void View_DeleteButton_ShownEditor(object sender, EventArgs e)
		{
			// Disables the editor opened on a cell whose repository item is tagged with "empty",
			// as emptytextedit is, so such cells cannot be used.
			if ((sender as GridView).ActiveEditor.Tag is RepositoryItem)
			{
				var repoitem = (sender as GridView).ActiveEditor.Tag as RepositoryItem;
				if (repoitem.Tag != null && repoitem.Tag.ToString().Contains("empty"))
					(sender as GridView).ActiveEditor.Enabled = false;
			}

		}

		protected virtual void View_onHoverButton_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			// Columns ending in the onhover suffix draw their button only on the hovered row. A
			// hidden record always draws, so its show button stays visible. Setting Handled
			// without DefaultDraw leaves the cell blank.
			if (e.Column?.Name?.EndsWith(VisibleOnHoverOnly) ?? false)
			{
				var record = this.GetCurrentRecord(e.RowHandle) as IUserFavourite;
				if ((record?.UserFavourite ?? 0) < 0)
				{
					e.DefaultDraw();
					return;
				}
				if (e.RowHandle == this.rowhandle_onhover)
				{
					e.DefaultDraw();
				}
				e.Handled = true;
			}
		}

		public static void SetupColumnCommands(GridView gridView, GridColumn colcommands, ButtonOptions[] bopts)
		{
			// An existing ButtonEdit on the column is reused; otherwise one is built from the
			// button options.
			var commandsEdit = colcommands.ColumnEdit as RepositoryItemButtonEdit;
			if (commandsEdit == null)
			{
				commandsEdit = CreateButtonEdit(gridView, bopts);
			}

			// The Object unbound type lets the column exist without a matching data field.
			colcommands.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			colcommands.Visible = true;
			colcommands.BestFit();
			colcommands.OptionsEditForm.Visible = DefaultBoolean.False;

			// Return the Edit item to individualize it for each row.
			gridView.CustomRowCellEdit += (s, e) =>
			{
				if (e.Column == colcommands)
				{
					e.RepositoryItem = gridView.IsNewItemRow(e.RowHandle) ? null : commandsEdit;
				}
			};

			// Return the Edit item to individualize it for each row being edited.
			gridView.CustomRowCellEditForEditing += (s, e) =>
			{
				if (e.Column == colcommands)
				{
					e.RepositoryItem = gridView.IsNewItemRow(e.RowHandle) || e.RowHandle != gridView.FocusedRowHandle ? null : commandsEdit;
				}
			};
			gridView.ShowingEditor += (s, e) =>
			{
			};
		}

		public static RepositoryItemButtonEdit CreateButtonEdit(GridView gridview, ButtonOptions[] bopts)
		{
			RepositoryItemButtonEdit commandsEdit = null;

			if (commandsEdit == null)
			{
				commandsEdit = new RepositoryItemButtonEdit();
				commandsEdit.Name = "CommandsEdit";
			}

			commandsEdit.AutoHeight = false;
			commandsEdit.TextEditStyle = TextEditStyles.HideTextEditor;
			commandsEdit.AllowFocused = false;
			// The buttons are cleared so that only those built from bopts remain, one per option,
			// in order.
			commandsEdit.Buttons.Clear();

			var editorlist = new List<EditorButton>();

			foreach (var bo in bopts)
			{
				var kind = ButtonPredefines.Glyph;
				string caption = bo.Caption;
				int width = -1;
				bool visible = true;
				bool enabled = true;
				bool toggleChecked = false;
				EditorButtonImageOptions imageoptions = new EditorButtonImageOptions();
				imageoptions.ImageUri = bo.ImageUri;
				// The image is used only when bo.Image holds an Image. ImageUri is set in either
				// case.
				imageoptions.Image = (bo.Image is Image) ? (Image)(object)bo.Image : null;

				var button = new EditorButton(kind, caption, width, visible, enabled, toggleChecked, imageoptions);
				// The option is stored in the button's Tag so the click handler can find its
				// action.
				button.Tag = bo;
				editorlist.Add(button);
			}

			commandsEdit.Buttons.AddRange(editorlist.ToArray());
			commandsEdit.ButtonClick += (s, e) =>
			{
				if (e.Button.Tag is ButtonOptions)
				{
					ButtonOptions bo = (ButtonOptions)e.Button.Tag;

					// PushAction is posted to the grid's message loop and receives its own
					// options, so it runs after the click has finished.
					gridview.GridControl.BeginInvoke((Delegate)(new MethodInvoker(() => bo.PushAction(bo))));
				}
			};

			return commandsEdit;
		}

		protected string GetCommonColumnName(string columnname, string suffix)
		{
			// Joins the suffix with an underscore: ("hideicon", "onhover") gives
			// "hideicon_onhover", and a null suffix returns the name unchanged.
			return columnname + (suffix != null ? "_" + suffix : "");
		}

		private void AddDeleteButtonColumn(bool isdelete, bool visible_only_onhover)
		{
			// A read-only, unfocusable text editor tagged "empty" takes the place of the buttons
			// on rows that may not be deleted. A new one is added on every call.
			emptytextedit = this.GridControl.RepositoryItems.Add("TextEdit") as RepositoryItemTextEdit;
			emptytextedit.AllowFocused = false;
			emptytextedit.ReadOnly = true;
			emptytextedit.Name = "empty";
			emptytextedit.Tag = "empty";

			var namesuffix = "";
			if (isdelete)
			{
				namesuffix = CollectionView_UI<T>.DeleteButtonName;
				deletebutton = GridControl.RepositoryItems.Add("ButtonEdit") as RepositoryItemButtonEdit;
				// The delete button uses the predefined Right glyph and calls DeleteRecord on
				// click. HideTextEditor shows only the button, with no text box.
				deletebutton.Buttons[0].Kind = ButtonPredefines.Right;
				deletebutton.Click += (Object o, EventArgs e) => DeleteRecord();
				deletebutton.TextEditStyle = TextEditStyles.HideTextEditor;  // hide cells normally (non-ie style)
				deletebutton.Tag = this.GridView;
			}
			else
			{
				namesuffix = CollectionView_UI<T>.HideButtonName;
				// The hide variant builds two buttons, hide and show. Both call HideRecord, which
				// toggles the state, and View_DeleteButton_CustomRowCellEdit picks one per row
				// from its favourite value.
				hidebutton = GridControl.RepositoryItems.Add("ButtonEdit") as RepositoryItemButtonEdit;
				hidebutton.Buttons[0].Kind = ButtonPredefines.Glyph;

				hidebutton.Buttons[0].ImageOptions.ImageUri.Uri = "/XAF/State_ItemVisibility_Hide;svg";
				hidebutton.Buttons[0].ImageOptions.SvgImageSize = new System.Drawing.Size(20, 20);
				hidebutton.Click += (Object o, EventArgs e) => HideRecord();
				hidebutton.TextEditStyle = TextEditStyles.HideTextEditor;  // hide cells normally (non-ie style)
				hidebutton.Tag = this.GridView;

				namesuffix = CollectionView_UI<T>.HideButtonName;
				showbutton = GridControl.RepositoryItems.Add("ButtonEdit") as RepositoryItemButtonEdit;
				showbutton.Buttons[0].Kind = ButtonPredefines.Glyph;
				showbutton.Buttons[0].ImageOptions.ImageUri.Uri = "/XAF/State_ItemVisibility_Show;svg";
				showbutton.Buttons[0].ImageOptions.SvgImageSize = new System.Drawing.Size(20, 20);
				showbutton.Click += (Object o, EventArgs e) => HideRecord();
				showbutton.TextEditStyle = TextEditStyles.HideTextEditor;  // hide cells normally (non-ie style)
				showbutton.Tag = this.GridView;
			}

			// The column name encodes its behaviour. The prefix selects the button in
			// CustomRowCellEdit, and the onhover suffix makes CustomDrawCell draw it only on the
			// hovered row.
			namesuffix = GetCommonColumnName(namesuffix, visible_only_onhover ? CollectionView_UI<T>.VisibleOnHoverOnly : null);

			// A fixed 30-pixel column. VisibleIndex 100 puts it after the data columns of lists
			// with fewer columns than that. It cannot be focused, resized, sorted, grouped or
			// filtered.
			var deleteColumn = new GridColumn { Width = 30, Name = namesuffix, VisibleIndex = 100 };
			deleteColumn.MaxWidth = deleteColumn.MinWidth = deleteColumn.Width;
			deleteColumn.OptionsColumn.ReadOnly = true;
			deleteColumn.OptionsColumn.AllowFocus = deleteColumn.OptionsColumn.AllowSize = false;
			deleteColumn.OptionsColumn.AllowSort = deleteColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
			deleteColumn.OptionsFilter.AllowFilter = false;
			this.GridView.Columns.Add(deleteColumn);

			// Only the on-hover variant needs the draw handler; the edit handlers serve both
			// variants.
			if (visible_only_onhover)
			{
				GridView.CustomDrawCell -= View_onHoverButton_CustomDrawCell;
				GridView.CustomDrawCell += View_onHoverButton_CustomDrawCell;
			}
			GridView.CustomRowCellEdit -= View_DeleteButton_CustomRowCellEdit;
			GridView.CustomRowCellEdit += View_DeleteButton_CustomRowCellEdit;
			GridView.ShownEditor -= View_DeleteButton_ShownEditor;
			GridView.ShownEditor += View_DeleteButton_ShownEditor;
		}

		public void SetupCommonGrid(CommonGridStyle style)
		{
			// Applies one of three presets. Default keeps the indicator, standard lines, collapsed
			// groups and no group footers. Summarized hides the indicator and vertical lines,
			// auto-expands and fixes groups, and shows footers of expanded groups. Minimal is
			// Summarized with vertical lines. Any other style only turns on HTML group text.
			if (this.GridView != null)
			{
				this.GridView.OptionsView.AllowHtmlDrawGroups = true;

				if (style == CommonGridStyle.Default)
				{
					this.GridView.OptionsBehavior.AllowSortAnimation = DevExpress.Utils.DefaultBoolean.Default;
					this.GridView.OptionsView.ShowIndicator = true;
					this.GridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.Default;
					this.GridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.Default;
					this.GridView.OptionsBehavior.AutoExpandAllGroups = false;
					this.GridView.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.Default;
					this.GridView.OptionsView.ShowGroupedColumns = false;
					this.GridView.OptionsView.ShowGroupExpandCollapseButtons = true;
					this.GridView.OptionsView.GroupFooterShowMode = GroupFooterShowMode.Hidden;
				}
				else if (style == CommonGridStyle.Summarized)
				{
					this.GridView.OptionsBehavior.AllowSortAnimation = DevExpress.Utils.DefaultBoolean.True;
					this.GridView.OptionsView.ShowIndicator = false;
					this.GridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
					this.GridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
					this.GridView.OptionsBehavior.AutoExpandAllGroups = true;
					this.GridView.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.True;
					this.GridView.OptionsView.ShowGroupedColumns = false;
					this.GridView.OptionsView.ShowGroupExpandCollapseButtons = true;
					this.GridView.OptionsView.GroupFooterShowMode = GroupFooterShowMode.VisibleIfExpanded;
				}
				else if (style == CommonGridStyle.Minimal)
				{
					this.GridView.OptionsBehavior.AllowSortAnimation = DevExpress.Utils.DefaultBoolean.True;
					this.GridView.OptionsView.ShowIndicator = false;
					this.GridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
					this.GridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
					this.GridView.OptionsBehavior.AutoExpandAllGroups = true;
					this.GridView.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.True;
					this.GridView.OptionsView.ShowGroupedColumns = false;
					this.GridView.OptionsView.ShowGroupExpandCollapseButtons = true;
					this.GridView.OptionsView.GroupFooterShowMode = GroupFooterShowMode.VisibleIfExpanded;
				}
			}
		}

		protected virtual void Save() { }

		private void CollectionView_UI_DragDrop(object sender, DragEventArgs e)
		{
			// Dropped files arrive as an array of paths. ValidateDropFiles checks them again here,
			// as DragEnter did, before DoDropFiles runs.
			string[] file = (string[])e.Data.GetData(DataFormats.FileDrop);

			if (ValidateDropFiles(file))
            {
				DoDropFiles(file);
			}
		}

		internal virtual void SetupTableGrid(ListPresenter<T>  lp, ListView listview, DateTime? dFrom, DateTime? dTo, Dictionary<string, FieldView> fields)
		{
			// The presenter's core view replaces gridView1 and is made active, so everything below
			// configures that view.
			gridView1 = lp.gridViewCore;
			lp.SetGridViewActive();

			if (listview != null)
			{
				// A list passed in replaces the stored one, and its custom events are attached to
				// the grid.
				if (this.Listview != listview) this.Listview = listview;
				(Listview as DaltaVio.DX.Modules.Reports.IListView_UI)?.LoadCustomEvents(this.gridControl1, null);
			}

			// Data comes from the overridable GetData for the date range. The view is resolved
			// after the swap above so it is the new one.
			IEnumerable<ITimeValue> data = this.GetData(dFrom, dTo);
			var view = GetColumnView();
			GridView gridview = view as GridView;
			TileView tileview = view as TileView;

			this.SetupTableGrid_Custom(lp);

			// The presenter's own empty-area painter is removed, leaving this class's overridable
			// painter as the only handler.
			view.CustomDrawEmptyForeground -= this.ListPresenter.gridViewCore_CustomDrawEmptyForeground;
			view.CustomDrawEmptyForeground -= gridControl_CustomDrawEmptyForeground;
			view.CustomDrawEmptyForeground += gridControl_CustomDrawEmptyForeground;

			// Loading Data
			this.gridControl1.BeginUpdate();
			try
			{
				// Columns are cleared so the rebind creates them again from the new data. The
				// DataSourceChanged handler stays detached while the source is swapped.
				if (gridview != null) gridview.Columns.Clear();
				this.gridControl1.DataSourceChanged -= gridControl1_DataSourceChanged;
				this.gridControl1.DataSource = null;

				// Without data, or without a list, the grid stays unbound.
				if (data != null && listview != null) this.gridControl1.DataSource = listview.CreateBindingList(data);

				// Editability is decided here, before SetupViewEvents and SetupViewColumns read
				// it. Both the list and the data source must allow editing.
				IsEditableAllowed = listview.IsEditable() && CheckDatasourceEditability(this.gridControl1.DataSource);
				this.gridControl1.DataSourceChanged += gridControl1_DataSourceChanged;
			}
			finally
			{
			}
			// Forces the grid to build its columns from the new source now, so the column setup
			// below has columns to work on.
			this.gridControl1.ForceInitialize();
			view.KeyDown -= GridView1_KeyDown;
			view.KeyDown += GridView1_KeyDown;

			//Events
			if (tileview != null)
			{
				tileview.ItemClick -= Tileview_ItemClick;
				tileview.ItemClick += Tileview_ItemClick;
				tileview.ItemDoubleClick -= Tileview_ItemDoubleClick;
				tileview.ItemDoubleClick += Tileview_ItemDoubleClick;
				tileview.ContextButtonClick -= Tileview_ContextButtonClick;
				tileview.ContextButtonClick += Tileview_ContextButtonClick;
			}
			else if (gridview != null)
			{
				// Each handler is removed and then added, so repeated reloads keep a single
				// subscription per handler.
				gridview.RowClick -= View_RowClick;
				gridview.RowClick += View_RowClick;

				gridview.CalcPreviewText -= view_CalcPreviewText;
				gridview.CalcPreviewText += view_CalcPreviewText;

				gridview.RowCellClick -= view_RowCellClick;
				gridview.RowCellClick += view_RowCellClick;

				gridview.RowCellStyle -= view_RowCellStyle;
				gridview.RowCellStyle += view_RowCellStyle;

				gridview.CustomDrawCell -= view_CustomDrawCell;
				gridview.CustomDrawCell += view_CustomDrawCell;

				gridview.RowStyle -= view_RowStyle;
				gridview.RowStyle += view_RowStyle;

				//SubTableView
				gridview.MasterRowExpanding -= view_MasterRowExpanding;
				gridview.MasterRowExpanding += view_MasterRowExpanding;

				gridview.MasterRowExpanded -= view_MasterRowExpanded;
				gridview.MasterRowExpanded += view_MasterRowExpanded;

				gridview.MasterRowGetRelationDisplayCaption -= view_MasterRowGetRelationDisplayCaption;
				gridview.MasterRowGetRelationDisplayCaption += view_MasterRowGetRelationDisplayCaption;
			}

			this.SetupViewEvents(view, gridview);
			
			// Existing grouping and group summaries are removed so SetupViewColumns can regroup
			// from the field views without leftovers.
			view.GroupedColumns.Cast<GridColumn>().ToList().ForEach(p => p.UnGroup());
			if (gridview != null)
			{
				gridview.GroupSummary.Clear();
				gridview.OptionsView.GroupFooterShowMode = GroupFooterShowMode.Hidden;
			}

			// Custom fields are loaded before the columns are configured because they extend
			// gridcolumns.
			var customfields = this.GetCustomFieldsForView();

			this.SetupViewColumns(view, customfields);

			//Delete visuals
			if (listview?.AddDeleteState ?? false) AddDeleteButtonColumn(true, false);
			// The button columns are added after the data columns are set up, because
			// SetupViewColumns hides every column that is not listed. A list can get both the
			// delete column and the hide column.
			if (listview?.HideButtonOnHover ?? false) AddDeleteButtonColumn(false, true);

			if (tileview != null)
			{
				if (listview != null)
				{
					// Tile views support only the edit form, so any editing mode from the list
					// turns it on.
					if (GetGridEditingMode(listview.EditabilityState) != null)
					{
						EnablePopupEditForm(tileview);
					}
				}
			}
			else if (gridview != null)
			{
				if (listview != null)
				{
					this.SetupCommonGrid(listview.GridStyle);
					gridview.Appearance.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
					gridview.OptionsView.ShowGroupedColumns = listview.ShowGroupedColumns;
					gridview.OptionsView.ShowColumnHeaders = !listview.HideColumnHeaders;
					// The auto-filter row menu item is offered unless filtering is marked Unused,
					// in which case the filter row is also hidden.
					gridview.OptionsMenu.ShowAutoFilterRowItem = (listview.DisableGridFilteringDefault != DisableEnum.Unused);
					if (!gridview.OptionsMenu.ShowAutoFilterRowItem) gridview.OptionsView.ShowAutoFilterRow = false;
                    gridview.OptionsCustomization.AllowGroup = !listview.DisableGridGrouping;
					gridview.OptionsCustomization.AllowSort = !listview.DisableGridSorting;
					// The group format "{1}" shows only the group value. The longer format also
					// shows the column caption, an image and the summary.
					if (listview.GroupFormatOnlyDisplayText)
						gridview.GroupFormat = "{1}";
					else
						gridview.GroupFormat = "{0}: [#image]{1} {2}";

					if (listview.ShowFindPanel)
					{
						gridview.OptionsFind.AlwaysVisible = listview.ShowFindPanel;
						gridview.OptionsFind.FindPanelLocation = DevExpress.XtraGrid.Views.Grid.GridFindPanelLocation.GroupPanel;
						gridview.OptionsFind.AlwaysVisible = true;
						gridview.OptionsFind.ShowFindButton = false;
						gridview.OptionsFind.FindMode = FindMode.Always;
					}

					gridview.OptionsSelection.EnableAppearanceFocusedCell = !listview.DisableCellHightlight;
					// With single selection the whole focused row is highlighted, while the focus
					// rectangle is drawn on the cell.
					if (Listview.IsSingleRowSelection)gridview.OptionsSelection.EnableAppearanceFocusedRow = true;
					gridview.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;

					//Activate popup-window editing
					if (GetGridEditingMode(listview.EditabilityState) != null)
					{
						EnablePopupEditForm(gridview, GetGridEditingMode(listview.EditabilityState).Value);
					}
				}
				else
				{
					gridview.OptionsView.ShowGroupedColumns = false;
				}

				// Lists that hide the group panel, or mark filtering Unused, get no group panel.
				// Otherwise groups are expanded at once.
				if (listview.HideGroupPanel || listview.DisableGridFilteringDefault == DisableEnum.Unused)
				{
					gridview.OptionsView.ShowGroupPanel = false;
				}
				else
				{
					gridview.OptionsView.ShowGroupPanel = true;
					gridview.OptionsView.ShowGroupExpandCollapseButtons = true;
					gridview.ExpandAllGroups();
				}
			}

            // On the selected ribbon page, groups whose names start with "report_" are shown only
            // if the list names them. Groups with other names are left as they are.
            if (listview != null && listview.RibbonGroups != null && _Program.mainFormNew != null && _Program.mainFormNew.Ribbon.SelectedPage != null)
			{
				var ribbongroups = _Program.mainFormNew.Ribbon.SelectedPage.Groups.Cast<DevExpress.XtraBars.Ribbon.RibbonPageGroup>().Where(x => x.Name.StartsWith("report_"));
				foreach (var rg in ribbongroups)
				{
                    //Only show some ribbon-groups
					rg.Visible = listview.RibbonGroups.Contains(rg.Name);
				}
			}

			// The post hook runs after the defaults, so derived classes can change them before the
			// presenter restores a saved layout.
			this.SetupPostTableGrid_Custom(lp);

            if (gridview != null)
			{
                MetaData.PrepareGridView(gridview, GridOptions.All, false, true);
            }

			this.ListPresenter.UpdateHiddenColumnsCaption();
			// The flavour string, for example "_table_Template", names the stored layout. Only the
			// grouped and template data types listed restore a saved layout.
			this.ListPresenter.Flavour = "_table_" + this.DataType;
			if ((this.DataType == DataEntityEnum.ProjectActualsMonthlyGroup)
				|| (this.DataType == DataEntityEnum.ProjectActualsWeeklyGroup)
				|| (this.DataType == DataEntityEnum.ProjectForecastsMonthlyGroup)
				|| (this.DataType == DataEntityEnum.ProjectForecastsWeeklyGroup)
				|| (this.DataType == DataEntityEnum.ProjectPlannedMonthlyGroup)
				|| (this.DataType == DataEntityEnum.ProjectPlannedWeeklyGroup)
				|| (this.DataType == DataEntityEnum.Template)
				|| (this.DataType == DataEntityEnum.TimesheetlineMonthlyGroup)
				|| (this.DataType == DataEntityEnum.TimesheetlineWeeklyGroup)
				|| (this.DataType == DataEntityEnum.TimesheetlineDailyGroup)) this.ListPresenter.RestoreLayout(false);

			this.ListPresenter.UpdateHiddenColumnsCaption();

			if (gridview != null) gridview.BestFitColumns();
			// ShowInfo receives null for tile views.
			ShowInfo(gridview);

			gridControl1.EndUpdate();
		}

		private void SetupViewEvents(ColumnView view, GridView gridview)
        {
            // Display-text and unbound-data handlers are always attached. The editing handlers are
            // attached only when IsEditableAllowed is true, so that flag must be set first.
            view.CustomColumnDisplayText -= view_CustomColumnDisplayText;
			view.CustomColumnDisplayText += view_CustomColumnDisplayText;

			// Unbound Column Data
			view.CustomUnboundColumnData -= View_CustomUnboundColumnData;
			view.CustomUnboundColumnData += View_CustomUnboundColumnData;

			//Grid Edit events
			if ((IsEditableAllowed))
			{
				// When editing is not allowed, this method leaves Editable as it was.
				view.OptionsBehavior.Editable = true;

				view.ValidatingEditor -= view_ValidatingEditor;
				view.ValidatingEditor += view_ValidatingEditor;
				
				view.ShowingEditor -= view_ShowingEditor;
				view.ShowingEditor += view_ShowingEditor;

				view.CellValueChanged -= view_CellValueChanged;
				view.CellValueChanged += view_CellValueChanged;

				view.InvalidRowException -= view_InvalidRowException;
				view.InvalidRowException += view_InvalidRowException;

				// CellValueChanged handlers run in the order attached: first the overridable
				// view_CellValueChanged, then the apply-to-all-rows prompt, then the favourite
				// handler when present.
				view.CellValueChanged -= View_UpdateAllRows_CellValueChanged;
				view.CellValueChanged += View_UpdateAllRows_CellValueChanged;

				var uf = typeof(T);
				// The favourite handler and the disabled-cell behaviour are added only when T
				// implements IUserFavourite and some field view is a Common_UserFavourite.
				if (uf.ImplementsInterface<IUserFavourite>() && fields.Any(x => x.Value is Common_UserFavourite))
				{
					view.CellValueChanged -= View_UserFavourite_CellValueChanged;
					view.CellValueChanged += View_UserFavourite_CellValueChanged;

					if (gridview != null)
					{
						// DisabledCellBehavior asks Action_UserFavourite_Behavior about each cell,
						// and disabled cells keep a transparent background.
						this.Behaviours.Attach<DisabledCellBehavior>(gridview, b =>
						{
							b.Properties.Appearance.BackColor = Color.Transparent;
							b.ProcessingCell += Action_UserFavourite_Behavior;
						});
					}

				}

				if (gridview != null)
				{
					gridview.CustomRowCellEdit -= view_CustomRowCellEdit;
					gridview.CustomRowCellEdit += view_CustomRowCellEdit;

					gridview.CustomRowCellEditForEditing -= view_CustomRowCellEditForEditing;
					gridview.CustomRowCellEditForEditing += view_CustomRowCellEditForEditing;
				}
		
				// Up to three unbound-data handlers can serve the same column; the two added here
				// are overridable hooks.
				view.CustomUnboundColumnData -= View_UnboundColumnData;
				view.CustomUnboundColumnData += View_UnboundColumnData;

				view.CustomUnboundColumnData -= View_UnboundHtmlPattern;
				view.CustomUnboundColumnData += View_UnboundHtmlPattern;

			}
		}

        private bool AllowEvent<Tdelegate>() where Tdelegate : Delegate
        {
            // Lets the list veto handlers by delegate type. Lists that are not IListView_UI allow
            // every event.
            if (ToListView_UI != null) return ToListView_UI.AllowEvent<Tdelegate>();
            return true;
        }

        protected virtual void View_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
		{
            if (!AllowEvent<CustomColumnDataEventHandler>()) return;

			// After SetupViewColumns prefixes unbound columns with "#", each keeps its plain field
			// name in Tag, so the field view is found through Tag. A missing entry gives a default
			// pair whose Value is null.
			var field = this.fields.ToList().FirstOrDefault(x => x.Key == e.Column.Tag as string);
			if (field.Value == null) return;
			if (field.Value.RunningTotal?.Item1 ?? false)
				CustomUnboundColumnData_RunningTotals(sender as GridView, e, field);
		}

		/// <summary>
		/// Generic Implementation of adding running totals up to this serial -- but careful about wandering too deeply over the time
		/// </summary>
		/// <param name="view"></param>
		/// <param name="e"></param>
		/// <param name="field"></param>
		public static void CustomUnboundColumnData_RunningTotals(GridView view, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e, KeyValuePair<string, FieldView> field)
		{
			if (field.Value == null) return;
			// Running totals are computed only for views with fewer than 1000 data rows, because
			// each cell walks back over the preceding rows. Larger views leave these cells empty.
			// Only reads (IsGetData) are served.
			if ((field.Value.RunningTotal?.Item1 ?? false) && (view.DataRowCount < 1000))
			{
				if (e.IsGetData)
				{
					var calc = CalculateRunningTotal(view, view.GetRowHandle(e.ListSourceRowIndex), field.Key, field.Value);
					e.Value = calc;
				}
			}
		}


        public static decimal? CalculateRunningTotal(GridView view, int rowhandle, string fieldname, FieldView fieldview)
        {
            // Sums the column over data rows 0 to rowhandle that share the target row's parent
            // group row, so totals start again in each group. Example with no reset delegate:
            // values 5, 3 and 2 in one group give 10 for the third row, which post then turns into
            // the value shown.
            if ((rowhandle > 100) && (view.DataRowCount > 2000)) return null;
            decimal result = 0;

            var parenthandle = view.GetParentRowHandle(rowhandle);
            // When set, the second item compares each earlier row with the target and returns
            // AddValue, Reset or Restart. The third item turns the sum into the value shown.
            var reset = fieldview.RunningTotal?.Item2;
            var post = fieldview.RunningTotal?.Item3;

            // If GroupBy is used, par. def. should be visible.
            // Sort DESC https://supportcenter.devexpress.com/ticket/details/t128026/cumulative-sum-with-respect-to-grouping-in-gridview-row
            var compareto = view.GetRow(rowhandle);
            int counter = 0;
            for (int y = 0; y <= rowhandle; y++)
            {
                var row = y;
                var rowparenthande = view.GetParentRowHandle(row);
                if (rowparenthande != parenthandle) continue; // Cumulative sums must be calculated only for rows belonging to the same subgroup.
                var st = RunningTotalCalc.AddValue;
                if (reset != null)
                {
                    var comparewith = view.GetRow(y);
                    st = reset(comparewith, compareto);
                }
                // Restart counts as AddValue while counter is 0; otherwise the row is skipped.
                if (st == RunningTotalCalc.Restart) if (counter == 0) st = RunningTotalCalc.AddValue; else continue;
                // Null cells count as 0.
                var rowvalue = (decimal?)view.GetRowCellValue(y, fieldname);
                var value = rowvalue ?? 0;

                if (st == RunningTotalCalc.AddValue)
                {
                    result += value;
                }
                else if (st == RunningTotalCalc.Reset)
                {
                    // Reset discards the earlier sum. With values 5, 3 and 2 and Reset on the
                    // second row, the third row gets 3 + 2 = 5.
                    result = value;
                }

            }
            return post(result, compareto);
        }

		private GridEditingMode? GetGridEditingMode(EditabilityState editabilityState)
		{
			// Maps list editability to an edit form mode. Null means no popup form, either because
			// the list is read-only or because editing happens in the cells.
			switch (editabilityState)
			{
				case EditabilityState.Immutable:
					return null;
				case EditabilityState.EditableInplace:
					return null;
				case EditabilityState.EditableEditFormInplaceHideCurrentRow:
					return GridEditingMode.EditFormInplaceHideCurrentRow;
				case EditabilityState.EditableEditFormInplace:
					return GridEditingMode.EditFormInplace;
				case EditabilityState.EditableEditFormModal:
					return GridEditingMode.EditForm;
				default:
					return null;
			}
		}

		protected virtual void SetEditableCellColors(AppearanceObject appearance)
		{
			DaltaVio.DX.Modules.Reports.ListView_UI.SetEditableCellColors(appearance);
		}

		protected virtual void SetDisabledCellColors(AppearanceObject appearance)
		{
			DaltaVio.DX.Modules.Reports.ListView_UI.SetDisabledCellColors(appearance);
		}

		protected CustomField[] GetCustomFieldsForView()
		{
			// Only the project actuals groups use custom fields, taken from the invoices entity.
			// Their slot names are merged into gridcolumns without duplicates so those columns can
			// be shown. Other data types return null.
			CustomField[] customfields = null;
			if ((this.DataType == DataEntityEnum.ProjectActualsWeeklyGroup) || (this.DataType == DataEntityEnum.ProjectActualsMonthlyGroup))
			{
				customfields = ORMObject.GetSortedcustomfields_ForEntity("invoices") ?? new CustomField[0];
				var slotnames = ORMObject.GetCustomFieldSlotNames(typeof(ReportDataObject), customfields.Length);
				this.gridcolumns = this.gridcolumns.Union(slotnames).ToArray();
			}
			return customfields;
		}

		private GridGroupSummaryItem SetGroupSummary(GridColumn p, (DevExpress.Data.SummaryItemType SummaryType, string DisplayFormat)? groupsum)
		{
			// Sets the column's footer summary and returns a matching group summary item. Without
			// an explicit format, the text after the first '=' in the default format is kept, so a
			// default of "SUM={0}" becomes "{0}".
			if (!groupsum.HasValue) return null;
			var grid = p.View as GridView;
			var (st, df) = groupsum.Value;
			p.SummaryItem.SummaryType = st;
			string defaultDisplayFormat = p.SummaryItem.GetDefaultDisplayFormat();
			p.SummaryItem.DisplayFormat = df ?? defaultDisplayFormat.Substring(defaultDisplayFormat.IndexOf(@"=") + 1);

			var gsi = new GridGroupSummaryItem();
			gsi.FieldName = p.FieldName;
			gsi.SummaryType = st;
			gsi.DisplayFormat = df ?? defaultDisplayFormat.Substring(defaultDisplayFormat.IndexOf(@"=") + 1);

			// Custom summaries carry the field name in Tag so view_CustomSummaryCalculate can
			// recognise them.
			if (st == DevExpress.Data.SummaryItemType.Custom)
			{
				p.SummaryItem.Tag = p.FieldName;
				gsi.Tag = p.FieldName;
				grid.CustomSummaryCalculate -= view_CustomSummaryCalculate;
				grid.CustomSummaryCalculate += view_CustomSummaryCalculate;
			}

			return gsi;
		}
		private void SetupViewColumns(ColumnView view, CustomField[] customfields)
		{		
			// Row auto height is reset here and turned back on only if a multiline column is found
			// below.
			if (view is GridView) (view as GridView).OptionsView.RowAutoHeight = false;
			
			// Commits each edit as soon as the editor value changes, so the row sees the new value
			// without leaving the cell.
			void postedit_editvaluechanged(object sender, EventArgs e)
			{
				view.PostEditor();
				view.UpdateCurrentRow();
			}
			// gc holds the columns to show, in gridcolumns order, minus fields marked
			// GridInvisible. For example, [Code, Name, Notes] with Notes marked GridInvisible
			// gives [Code, Name].
			var gc = gridcolumns.ToArray().Where(p => !fields.ContainsKey(p) || !fields[p].GridInvisible).ToList();
			// Fields with an HTML pattern get a column even without a matching data property, and
			// that column is filled as an unbound string.
			fields.Where(x => x.Value.UnboundHtmlPattern != null).ForEach(x => view.Columns.AddField(x.Key));
			view.Columns.Cast<GridColumn>().ToList().ForEach(p =>
			{
				p.Visible = gc.Contains(p.FieldName); // field level setting
				// The edit form shows a column only when it is in gridcolumns, has a field view,
				// and is not marked EditFormInvisible.
				p.OptionsEditForm.Visible = (!gridcolumns.Contains(p.FieldName) || !fields.ContainsKey(p.FieldName) || fields[p.FieldName].EditFormInvisible) ? DefaultBoolean.False : DefaultBoolean.True;

				if (p.Visible)
				{
					if (p.IsCustomField())
					{
						var slot = p.GetCustomFieldNumber();
						// A custom field column whose slot has no defined custom field is left
						// unconfigured. The return ends only this column's step of the loop.
						if (customfields.Length <= slot) return;
						var cf = customfields[p.GetCustomFieldNumber()];
						var g = cf.Code;
						var fieldview = FieldView_UI.ConfigCommonGridCustomField(g.ToString(), customfields);

						p.Name = g.ToString(); // used for cf concurrency checks in for widget or excel modules
                        if (fields.ContainsKey(p.FieldName)) fields.Remove(p.FieldName);
                        // The column's field view is replaced with one built for this custom
                        // field.
                        fields.Add(p.FieldName, fieldview);
					}
					else
                    {
						// The caption key joins the list name, the activity and the field name. If
						// the translation returns the key unchanged, no translation exists and the
						// key is logged.
						var columncaption = 
							(this.Listview != null && this.Listview.UseFullNameForColumnCaptions 
								? this.Listview.Name
								: this.Listview.NameForColumnCaptions) + this.Activity.ToString() + p.FieldName;
                        p.Caption = Translations.S(columncaption);
                        if (p.Caption == columncaption)
                        {
                            Log.WriteLine(columncaption, true);
                        }
                    }
				}

				if (p.Visible)
				{
					// Editing is off by default. It is turned on only for editable field views
					// when the whole list allows editing, so columns without a field view stay
					// read-only.
					p.OptionsColumn.AllowEdit = false;
					if (fields.ContainsKey(p.FieldName))
					{
						var fieldview = fields[p.FieldName];

						p.OptionsColumn.AllowEdit = IsEditableAllowed && fieldview.Editable;
						if (fieldview.Editable && IsEditableAllowed)
						{
							SetEditableCellColors(p.AppearanceCell);
						}
						// Filtering follows the list default unless the field view's DisableFilter
						// says otherwise, as DeriveToBool resolves.
						p.OptionsFilter.AllowAutoFilter = p.OptionsFilter.AllowFilter = !FieldView_UI.DeriveToBool(Listview.DisableGridFilteringDefault, fieldview.DisableFilter);
						p.AppearanceCell.TextOptions.HAlignment = (HorzAlignment)fieldview.HAligh;
						p.AppearanceCell.Options.UseTextOptions = true;
						
						if (fieldview.BestFit) p.BestFit();

						if ((fieldview.FormatInfo != null)
							&& (fieldview.FormatInfo.FormatType != FormatType.None))
						{
							p.DisplayFormat.FormatType = fieldview.FormatInfo.FormatType;
							p.DisplayFormat.FormatString = fieldview.FormatInfo.FormatString;
						}
						// The shared column setup receives the custom field code, held in Name,
						// for custom fields, and the field name for all others.
						FieldView_UI.ConfigCommonGridFields(p, p.IsCustomField() ? p.Name : p.FieldName, p.IsCustomField(), fieldview, customfields, this.Listview);

						//MEMO EDITOR
						if (fieldview.Multiline && p.View is GridView)
						{
							// Multiline fields use the memo editor and turn on row auto height for
							// the whole grid.
							p.ColumnEdit = FieldView_UI.RI_MultilineEdit;
							p.AppearanceCell.TextOptions.WordWrap = WordWrap.NoWrap;
							p.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
							p.AppearanceCell.Options.UseTextOptions = true;
							(p.View as GridView).OptionsView.RowAutoHeight = true;
						}
						else if (fieldview?.RepositoryItem is RepositoryItem ri)
						{
							p.ColumnEdit = ri;
							p.OptionsColumn.AllowEdit = IsEditableAllowed && fieldview.Editable;
						}

						// The field view's own setup callback runs after the standard settings, so
						// it can override them.
						fieldview.SetupColumn?.Invoke(view, p.FieldName, fieldview);

						if (fieldview.AllowHtml)
						{
							// HTML drawing needs an editor, so a hypertext label is assigned if
							// none was set.
							if (p.ColumnEdit == null) p.ColumnEdit = FieldView_UI.RI_HypertextLabel;
							p.ColumnEdit.AllowHtmlDraw = DefaultBoolean.True;
						}

						if (fieldview.UnboundHtmlPattern != null)
						{
							p.UnboundDataType = typeof(string);
						}

						// An unbound expression from UnboundData overrides the string type set for
						// HTML patterns.
						if (fieldview.UnboundData.HasValue)
						{
							p.UnboundExpression = fieldview.UnboundData.Value.Item2;
							p.UnboundDataType = fieldview.UnboundData.Value.Item1;
						}

						//Fixed Width Columns
						if (fieldview.FixedWidth > 0)
						{
							// A fixed width sets the minimum and maximum to the same value.
							p.MinWidth = p.MaxWidth = fieldview.FixedWidth;
						}

						if (fieldview.SetMaxWidth)
						{
							// The maximum length comes from the database field length for the
							// list's ORM type. A text editor is created if the column has none.
							var lw = this.Listview as ListView<T>;
							if (lw != null)
							{
								if (lw.ORMObjectType != null)
								{
									var md = ORMObject.GetDBMetadata(lw.ORMObjectType);
									if (p.ColumnEdit == null) p.ColumnEdit = new RepositoryItemTextEdit();
									var te = p.ColumnEdit as RepositoryItemTextEdit;
									if (te != null)
									{
										var max = Configuration.conn.GetMaxFieldLength(md.Table, md.GetField(p.FieldName, null).FieldAttributes.Field);
										te.MaxLength = (int)max;
									}
								}
							}
						}

						// ColumnEdit is the editor assigned explicitly and RealColumnEdit is the
						// one the grid would use, so editable columns get the immediate-post
						// handler either way.
						RepositoryItem repoitem = p.ColumnEdit ?? p.RealColumnEdit;

						if (fieldview.Editable && repoitem != null)
						{
							repoitem.EditValueChanged -= postedit_editvaluechanged;
							repoitem.EditValueChanged += postedit_editvaluechanged;
						}

						if (fieldview.Sort)
						{
							// Sorted fields sort ascending, and the Custom sort mode leaves the
							// comparison to a CustomColumnSort handler.
							p.SortOrder = ColumnSortOrder.Ascending;
							p.SortMode = ColumnSortMode.Custom;
						}

						if (fieldview.RunningTotal?.Item1 ?? false)
						{
							// Running-total columns become unbound decimal columns. They are later
							// renamed with "#" and filled by View_CustomUnboundColumnData.
							p.UnboundType = UnboundColumnType.Decimal; //Calculated
						}
						if (fieldview.GridGroup)
						{
							// Grouped fields sort by favourite rank through View_CustomColumnSort.
							// GridGroupIndex sets the nesting order and is 0 when unset.
							p.Group();
							p.GroupIndex = fieldview.GridGroupIndex.GetValueOrDefault();
							p.SortMode = ColumnSortMode.Custom;
							var sgrid = p.View as GridView;
							sgrid.CustomColumnSort -= View_CustomColumnSort;
							sgrid.CustomColumnSort += View_CustomColumnSort;
						}
						// A GroupFooter summary is shown under its own column in the group
						// footers. A GroupRow summary appears in the group row text.
						if (fieldview.GroupFooter != null)
						{
							var smap = SetGroupSummary(p, fieldview.GroupFooter);
							if (smap != null)
							{
								smap.ShowInGroupColumnFooter = p;
								(p.View as GridView).GroupSummary.Add(smap);
							}
						}
						if (fieldview.GroupRow != null)
						{
							var smap = SetGroupSummary(p, fieldview.GroupRow);
							(p.View as GridView).GroupSummary.Add(smap);
						}
					}
					else
					{
						if (this.Listview != null)
						{
                            // We enable Sorting and Filtering for all other columns which are not in FieldViews Collection
                            p.OptionsColumn.AllowSort = this.Listview.DisableGridSorting ? DefaultBoolean.False : DefaultBoolean.True;
							// Columns without a field view follow only the list-wide switches for
							// sorting, filtering and grouping.
							p.OptionsFilter.AllowAutoFilter = p.OptionsFilter.AllowFilter = !FieldView_UI.DeriveToBool(Listview.DisableGridFilteringDefault, new DisableEnum[] { });
							p.OptionsColumn.AllowGroup = this.Listview.DisableGridGrouping ? DefaultBoolean.False : DefaultBoolean.True; 
						}
					}
				}
			});

			// When GroupRowMergeColumns is set and several sort columns exist, the sort is applied
			// again as one combined list of columns and orders.
			if (Listview.GroupRowMergeColumns)
			{
				var sortcolumns = view.SortInfo.Cast<GridColumnSortInfo>().Select(x => x.Column).ToArray();
				var sortorders = view.SortInfo.Cast<GridColumnSortInfo>().Select(x => x.SortOrder).ToArray();
				if (sortcolumns.Length > 1)
				{
					view.SortInfo.Clear();
					view.SortInfo.Add(sortcolumns, sortorders);
				}
			}

			var columns = view.Columns;
			// Walks gc in order so that VisibleIndex follows gridcolumns. Custom field columns,
			// HideColumn fields and the list's hidden columns are made invisible instead.
			for (int i = 0; i < gc.Count; i++)
			{
				var fieldname = gc[i];
				if (columns.ColumnByFieldName(fieldname) != null)
				{
					var column = columns[fieldname];
					var hide = column.IsCustomField()
						|| (fields.ContainsKey(fieldname) && fields[fieldname].HideColumn)
						|| (this.Listview != null && this.Listview.HiddenCollumns != null && this.Listview.HiddenCollumns.Contains(fieldname));
					if (hide) column.Visible = false;
					else columns[fieldname].VisibleIndex = i;
				}
			}

			var invisible_columnchooser = this.fields.Where(p => p.Value.ColumnChooserInvisible).Select(p => p.Key).ToList();
			view.Columns.ToList().ForEach(p =>
			{
				var fieldname = p.FieldName;
				// The column chooser offers only columns that are listed in gridcolumns and not
				// marked ColumnChooserInvisible.
				if ((!gridcolumns.Contains(fieldname)) || invisible_columnchooser.Contains(fieldname)) p.OptionsColumn.ShowInCustomizationForm = false;
				else p.OptionsColumn.ShowInCustomizationForm = true;
			});

			// Every unbound column gets "#" before its field name and keeps the plain name in Tag
			// for the unbound-data handlers. For example, Total becomes #Total with Tag Total.
			var unbounds = view.Columns.Where(x => x.UnboundType != DevExpress.Data.UnboundColumnType.Bound);
			unbounds.ToList().ForEach(x =>
			{
				x.Tag = x.FieldName;
				x.FieldName = "#" + x.FieldName; 
			});
		}

		protected virtual void View_CustomColumnSort(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e)
		{
            // Ranks rows by UserFavourite, highest first: 1, then 0, then -1. Equal values, or
            // rows without IUserFavourite, fall back to the grid's own comparison.
            if (!AllowEvent<CustomColumnSortEventHandler>()) return;

            var a = e.RowObject1 as IUserFavourite;
			var b = e.RowObject2 as IUserFavourite;
			if ((a == null) || (b == null)) return;
			//Value_1 is lower than Value_2: -1
			if (a.UserFavourite > b.UserFavourite)
			{
				e.Result = -1;
				e.Handled = true;
			}
			else if (b.UserFavourite > a.UserFavourite)
			{
				e.Result = 1;
				e.Handled = true;
			}
		}

		public string ParseUnboundExpression(string expression, T obj)
		{
			// Splits the expression at both brackets. Each piece made only of letters or digits is
			// replaced by that property's value on obj, with null giving nothing. Other pieces are
			// copied as they are. For example, "No [Code] units" with Code 7 gives "No 7 units".
			var resulst = "";
			var components = expression.Split(new Char[] { '[', ']' });
			for (int i = 0; i < components.Count(); i++)
			{
				string component = components[i];
				if (IsFieldName(components[i])) resulst = resulst + (obj.GetPropValue(component)?.Object ?? "").ToString();
				else resulst = resulst + component;
			}
			return resulst;
		}

		private bool IsFieldName(string text)
		{
			for (int i = 0; i < text.Length; i++) if (!char.IsLetterOrDigit(text[i])) return false;
			return true;
		}

		protected virtual void View_UnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
		{

		}

		private void View_UpdateAllRows_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
            if (!AllowEvent<CellValueChangedEventHandler>()) return;

            // Looks up the edited column's field view; only fields with ApplyValueAllRows may copy
            // a value to the other rows.
            var fieldview = GetFieldByName(e.Column.FieldName);
			if (fieldview != null)
			{
				if (fieldview.ApplyValueAllRows != null)
				{
					var columnview = sender as ColumnView;
					if (columnview.RowCount > 1)
					{
						// AnyRow offers to copy from any edited row; ALL_EXCEEDING_FIRST offers it
						// only when the edited row is the first visible one. The user is asked
						// before anything changes.
						if ((fieldview.ApplyValueAllRows == RowPositionEnum.AnyRow) ||
							((fieldview.ApplyValueAllRows == RowPositionEnum.ALL_EXCEEDING_FIRST) && (columnview.GetVisibleIndex(e.RowHandle) == 0)))
						{
							if (Configuration.Out.ShowWarning(Resource1.Common_ApplyColumnValueOnAllRows, OutChoices.YesNo) == OutResult.Yes)
							{
								// The handler is detached during the bulk update, so each
								// SetRowCellValue does not prompt again, and attached again
								// afterwards.
								columnview.CellValueChanged -= View_UpdateAllRows_CellValueChanged;
								UpdateValueAllRows(columnview, e.Column, e.Value);
								columnview.CellValueChanged += View_UpdateAllRows_CellValueChanged;
							}
						}
					}
				}
			}

		}

		private void UpdateValueAllRows(DevExpress.XtraGrid.Views.Base.ColumnView view, DevExpress.XtraGrid.Columns.GridColumn col, object newvalue)
		{
			if (col == null) return;
			// BeginUpdate and BeginSort hold back repainting and re-sorting until every row is
			// written, so row positions stay fixed during the loop. The finally block ends both.
			view.BeginUpdate();
			view.BeginSort();
			try
			{
				for (int i = 0, n = view.DataRowCount; i < n; i++)
				{
					// A row is written only when UpdateValueAllRowsCheck allows it, and the base
					// check allows every row.
					var dataSource = view.DataSource as IEnumerable;
					if ((dataSource != null) && UpdateValueAllRowsCheck(dataSource, col, newvalue))
						view.SetRowCellValue(i, col, newvalue);
				}
			}
			finally
			{
				view.EndSort();
				view.EndUpdate();
			}
		}

		public virtual bool UpdateValueAllRowsCheck(IEnumerable dataSource, GridColumn col, object newvalue)
		{
			return true;
		}

		#region TableGrid-Handlers

		private DevExpress.XtraGrid.Views.Base.ColumnView GetColumnView()
		{
			DevExpress.XtraGrid.Views.Base.ColumnView view = null;
			// Tile lists use tileView1. Everything else uses gridView1, including the case where
			// Listview is null.
			if ((this.Listview != null) && (Listview.DefaultGridType == GridTypeEnum.Tiles)) view = tileView1;
			else view = gridView1;
			return view;
		}

		internal virtual void EnablePopupEditForm(GridView gv, GridEditingMode mode)
		{
			gv.OptionsBehavior.EditingMode = mode;
			gv.EditFormPrepared -= GridView1_EditFormPrepared;
			gv.EditFormPrepared += GridView1_EditFormPrepared;

			gv.ShowingPopupEditForm -= GridView1_ShowingPopupEditForm;
			gv.ShowingPopupEditForm += GridView1_ShowingPopupEditForm;

			gv.OptionsEditForm.FormCaptionFormat = "{Title}";
		}

		internal virtual void EnablePopupEditForm(TileView tileview)
		{
			tileview.OptionsBehavior.EditingMode = TileViewEditingMode.EditForm;
			tileview.EditFormPrepared -= GridView1_EditFormPrepared;
			tileview.EditFormPrepared += GridView1_EditFormPrepared;

			tileview.ShowingPopupEditForm -= GridView1_ShowingPopupEditForm;
			tileview.ShowingPopupEditForm += GridView1_ShowingPopupEditForm;

			tileview.OptionsEditForm.FormCaptionFormat = "{Title}";
		}

		private void Tileview_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
		{
		}

		private void GridView1_KeyDown(object sender, KeyEventArgs e)
		{
			// Pressing Enter raises RowSelected with the current record, so a form bound to the
			// selection reloads its data.
			if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Enter)) //Update Form when Enter is hit - means old data remain still in form
			{
				if (RowSelected != null)
				{
					var c = GetCurrentRecord();
					OnRowSelected(c);
				}
			}
		}

		protected virtual void SaveRecordChanges(T record)
		{
			// Records that implement ORMObjectSave save through SaveChanges; all others use Save.
			if (record is ORMObjectSave os) os.SaveChanges();
			else record.Save();
		}

        protected virtual void SelectDataRow(int rowhandle, bool? isDoubleClick = null)
        {
            // Nothing happens without a RowSelected subscriber. A row counts as selected only if
            // it is a data row whose record has a Code above 0 and passes
            // AllowEnabledRowSelection.
            if (RowSelected != null)
            {
                T rec;
				rec = null;
				if (View.IsDataRow(rowhandle))
                {
					var rec1 = GetCurrentRecord(rowhandle);
					if ((rec1 != null) 
						&& (rec1.Code > 0)
						&& (Listview.AllowEnabledRowSelection(rec1)?.Finished ?? false)) rec = rec1;
                }
                // SelectedObjectCodes is created when needed and rewritten to hold at most one
                // code.
                if (Listview.SelectedObjectCodes == null) Listview.SelectedObjectCodes = new ObservableCollection<int>();
                Listview.SelectedObjectCodes.Clear();
                if (rec != null) Listview.SelectedObjectCodes.Add(rec.Code);
                // RowSelected fires even when no record qualifies, and passes null in that case.
                OnRowSelected(rec, isDoubleClick);
            }
        }
        protected virtual void View_RowClick(object sender, RowClickEventArgs e)
		{
            if (!AllowEvent<RowClickEventHandler>()) return;

            // A double click always selects. A single click selects only in single-selection
            // lists.
            if (View.IsDataRow(e.RowHandle) && ((e.Clicks > 1) || ((e.Clicks == 1) && Listview.IsSingleRowSelection)))
			{
				SelectDataRow(e.RowHandle, e.Clicks > 1);
			}
		}

		private void Tileview_ItemClick(object sender, TileViewItemClickEventArgs e)
		{
            if (!AllowEvent<TileViewItemClickEventHandler>()) return;

            // Negative handles are not tile rows, so they are ignored. A click raises RowSelected
            // without the checks SelectDataRow applies.
            if (e.Item.RowHandle > -1)
				if (e.Item.RowHandle > -1)
				{
					var rec = GetCurrentRecord(e.Item.RowHandle);
					OnRowSelected(rec);
				}
		}

		protected virtual void Tileview_ItemDoubleClick(object sender, TileViewItemClickEventArgs e)
		{
            if (!AllowEvent<TileViewItemClickEventHandler>()) return;

            // A double click on a tile opens its record through RowOpen.
            if (e.Item.RowHandle > -1)
			{
				var record = GetCurrentRecord(e.Item.RowHandle);
				OnRowOpen(record);
			}

		}

		private void Tileview_ContextButtonClick(object sender, DevExpress.Utils.ContextItemClickEventArgs e)
		{
            if (!AllowEvent<ContextItemClickEventHandler>()) return;

            // The context button's Tag chooses the action: "edit" opens the edit form, and
            // "remove" asks for confirmation before deleting.
            if (e.Item.Tag as string == "edit")
			{
				tileView1.ShowEditForm();
			}
			else if (e.Item.Tag as string == "remove")
			{
				var ti = e.DataItem as TileViewItem;
				if ((ti != null) && (ti.RowHandle > -1))
					if (Configuration.Out.ShowWarning(Resource1.CONFIRM_DELETE, OutChoices.YesNo) == OutResult.Yes)
					{
						var fv = GetCurrentRecord(ti.RowHandle);
						// The row is removed from the view first, then the record is deleted.
						tileView1.DeleteRow(ti.RowHandle);
						fv.Delete();
					}
			}
		}


		private void view_MasterRowExpanding(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowCanExpandEventArgs e)
		{
			// Shows the loading indicator; view_MasterRowExpanded restores the application
			// afterwards.
			Configuration.Out.LoadingApp(null);
		}

		private void view_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            if (!AllowEvent<CustomMasterRowEventHandler>()) return;

            var gridview = (((this.View as GridView).GetDetailView(e.RowHandle, e.RelationIndex))) as GridView;
			try
			{
				gridview.BeginUpdate();
				// The list fills this detail view's data for the master row and relation before
				// the columns are set up without custom fields.
				Listview.DetailViewDatasource(e.RowHandle, e.RelationIndex);
				this.SetupViewColumns(gridview, null);
				gridview.CellValueChanged -= view_CellValueChanged;
				gridview.CellValueChanged += view_CellValueChanged;
				
				if (gridview != null)
				{
                    MetaData.PrepareGridView(gridview, GridOptions.All, false, true);
                }
				// Detail views allow only single selection.
				gridview.OptionsSelection.MultiSelect = false;
			}		
			finally
			{
				gridview.EndUpdate();
				Configuration.Out.RestoreApp();
			}
			Configuration.Out.RestoreApp();
		}

		private void view_MasterRowGetRelationDisplayCaption(object sender, MasterRowGetRelationNameEventArgs e)
        {
            if (!AllowEvent<MasterRowGetRelationNameEventHandler>()) return;

            // The relation caption uses the same translation key scheme as column captions, with
            // spaces removed from the relation name, so "Order Lines" becomes "OrderLines".
            var fullname = (Listview != null && Listview.UseFullNameForColumnCaptions ? Listview.Name : Listview.NameForColumnCaptions) + this.Activity.ToString() + 
				e.RelationName.Replace(" ", "");
			e.RelationName = Translations.S(fullname);
		}

		private void gridControl1_DataSourceChanged(object sender, EventArgs e)
		{
		}
		internal virtual void SetupTableGrid_Custom(ListPresenter<T> lp)
		{
			
		}
		internal virtual void SetupPostTableGrid_Custom(ListPresenter<T> lp)
		{

		}
		internal virtual void gridControl_CustomDrawEmptyForeground(object sender, DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs e)
		{
			
		}
		internal virtual bool CheckDatasourceEditability(object p)
		{
			return true;
		}

		internal virtual void view_CalcPreviewText(object sender, CalcPreviewTextEventArgs e)
		{
			
		}
		internal virtual void view_RowCellClick(object sender, RowCellClickEventArgs e)
		{
			
		}
		internal virtual void view_RowCellStyle(object sender, RowCellStyleEventArgs e)
		{
			
		}

		private FieldView GetFieldByName(string fieldName) => this.fields.FirstOrDefault(x => x.Key == fieldName).Value;
		internal virtual void view_RowStyle(object sender, RowStyleEventArgs e)
		{
			
		}
		internal virtual void view_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			
		}

		internal virtual void view_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
		{
			
		}

		internal virtual void view_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
		{
			
		}

		internal virtual void view_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
            if (!AllowEvent<System.ComponentModel.CancelEventHandler>()) return;
            // Only columns with a field view are judged. ListView_UI decides from the field view
            // whether to cancel opening the editor.
            var column = this.GridView.FocusedColumn.FieldName;
			if (!fields.ContainsKey(column)) return;
			var fieldview = fields[column];
			e.Cancel = DaltaVio.DX.Modules.Reports.ListView_UI<T>.CancelShowingEditor(GridView, fieldview);
		}

		internal tornevo.Core.API.Result<State> GetStateCondition(string fieldname, int rowhandle)
		{
			if (this.fields.ContainsKey(fieldname))
			{
				var fieldview = this.fields[fieldname];
				// Returns null when the field has no field view.
				return DaltaVio.DX.Modules.Reports.ListView_UI.GetStateCondition(this.GridView, fieldview, rowhandle);
			}
			else return null;
		}

		public RenderContext GetRenderContext(int? rowhandle)
		{
			return DaltaVio.DX.Modules.Reports.ListView_UI.GetRenderContext(this.GridView, rowhandle);
		}
		public RenderRowType GetRowType(T record, int rowhandle)
		{
			return DaltaVio.DX.Modules.Reports.ListView_UI.GetRowType(this.GridView, record, rowhandle);
		}

		internal void view_DisableMultiSelectionCheckBox(object sender, CustomRowCellEditEventArgs e)
		{
            if (!AllowEvent<CustomRowCellEditEventHandler>()) return;

            // Only the column with AbsoluteIndex -1 is affected. Rows the list refuses to select
            // get the disabled check editor, InvoicesDocDataObject rows are skipped, and a null
            // answer counts as allowed.
            if (e.Column.AbsoluteIndex == -1)
			{
				var record = this.GridView.GetRow(e.RowHandle) as ORMObject;
				if (!(record is tornevo.Core.ORM.Model.myDATA.InvoicesDocDataObject))
				if (!(Listview.AllowEnabledRowSelection(record, false)?.Finished ?? true))
				{
					e.RepositoryItem = disabledcheckboxedit;
				}
			}
		}

		internal virtual void view_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
            if (!AllowEvent<RowCellCustomDrawEventHandler>()) return;

            var view = sender as GridView;
			// Cell colours show editability. The editable colours are used only when the list
			// allows editing and ListView_UI judges this cell editable; every other cell gets the
			// disabled colours.
			var isediteditable = IsEditableAllowed && DaltaVio.DX.Modules.Reports.ListView_UI.GetCellEditability(view, e.RowHandle, GetFieldByName(e.Column.FieldName));

			if (isediteditable) SetEditableCellColors(e.Appearance);
			else SetDisabledCellColors(e.Appearance);
		}

	

		internal virtual void view_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{

		}
		internal virtual void view_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{

		}

		internal virtual void view_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
		{
			// NoAction suppresses the grid's own error message for invalid rows.
			e.ExceptionMode = ExceptionMode.NoAction;
		}

		internal virtual void view_CustomSummaryCalculate(object sender, CustomSummaryEventArgs e)
		{
			
		}

		protected virtual void DoDropFiles(string[] files) { }

		protected virtual bool ValidateDropFiles(string[] files)
		{
			return true;
		}

		
		private void CollectionView_UI_DragEnter(object sender, DragEventArgs e)
		{
			// The copy cursor appears only for file drops that ValidateDropFiles accepts; anything
			// else keeps the default effect.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] file = (string[])e.Data.GetData(DataFormats.FileDrop);
				if (ValidateDropFiles(file)) e.Effect = DragDropEffects.Copy;
			}
		}
		#endregion

        public static RepositoryItem emptyEditor = new RepositoryItem();
    }
	#endregion
}
