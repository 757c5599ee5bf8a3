/*
 * Hosts the inventory items grid under a date range picker. The constructor sets the activity on
 * both itself and the grid, records the selected item code in metadata, prepares the date range
 * and then configures the view. SetupView removes all grid grouping, disables default filtering,
 * initialises the grid and hides its new-item row. When the dates change, they are widened to
 * whole days, copied to the grid's DateFrom and DateTo, and the grid reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Spreadsheet;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.CalendarControl;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DaltaVio.DX.Controls;
using DaltaVio.DX.Modules.Reports;
using tornevo.Core;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Modules
{
	public partial class InventoryItemsUC : MyUserControl
	{
    public InventoryItemsUC(ActivityEnum activity, int code) : this(activity, code, null)
    {

    }
    public InventoryItemsUC(ActivityEnum activity, int code, Form parentform)
    {
      InitializeComponent();
      this.Activity = activity;
      this.uc_invitem.Activity = activity;
      Metadata = new MetaData(this, parentform);
      Metadata.SelectedCode = code;
      HasFixedSize = false;
      Metadata.EditForm = typeof(InventoryItemsUC);
      // Dates are set before SetupView so DateFrom and DateTo are already assigned when Init runs
      // its first Reload.
      SetupDateRange();
      SetupView(uc_invitem, code);
    }

    public static void SetupView(InventoryItemsColView_UI colview, int itemcode)
    {
      var view = new InventoryItems_UI(itemcode);

      // Only fields with a group index of 0 or more match; a null index compares false, so
      // ungrouped fields stay visible.
      view.Fields.Where(x => x.Value.GridGroupIndex >= 0).ToList().ForEach(x =>
      {
        x.Value.GridGroupIndex = null;
        x.Value.HideColumn = true;
      });

      view.DisableGridFilteringDefault = DisableEnum.ByParameterAndCodedValues;

      colview.Init(itemcode, view);
      colview.GridView.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
    }

    private ucDateRange Dates
    {
      get { return this.ucDateRange1; }
    }

    private void SetupDateRange()
    {
      Dates.DateEditorsVisible = true;
      Dates.Module = this;

      Dates.UpdateData(new List<ITimeValue>());
      Dates.Start = Dates.GetDateTimeValueStart;
      // End is capped: if the picker's end lies after now, it becomes LastSecOfDate of tomorrow's
      // date instead.
      Dates.End = Dates.GetDateTimeValueEnd <= Configuration.Now ? Dates.GetDateTimeValueEnd : tornevo.Core.API.Utils.Time.LastSecOfDate(Configuration.Now.Date.AddDays(1));
      if (Dates.Start != null)
        Dates.DateEditStart = Dates.Start.Value;
      if (Dates.End != null)
        Dates.DateEditEnd = Dates.End.Value;

      Dates.Enabled = true;

      uc_invitem.DateFrom = Dates.Start;
      uc_invitem.DateTo = Dates.End;

      // Removing first keeps exactly one handler if this setup runs again.
      Dates.DatesChanged -= Dates_DatesChanged;
      Dates.DatesChanged += Dates_DatesChanged;
    }

    void Dates_DatesChanged(object sender, DatesRangeArgs arg)
    {

      // Start moves to its day's start and End to its day's last second, so picking the 3rd to the
      // 5th covers three full days; null stays null.
      uc_invitem.DateFrom = arg.Start == null ? (DateTime?)null : tornevo.Core.API.Utils.Time.StartOfDate(arg.Start.Value);
      uc_invitem.DateTo = arg.End == null ? (DateTime?)null : tornevo.Core.API.Utils.Time.LastSecOfDate(arg.End.Value);
      ReloadData();
    }

    public override void ReloadData()
    {
      uc_invitem.Reload();
    }
	}

}
