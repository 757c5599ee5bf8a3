/*
 * Shows inventory item records in a grid built on the shared collection view, with deletion turned
 * off. Saving goes through the base save and then resets the voucher type lists. Reload brackets
 * the base reload between the LoadingApp and RestoreApp calls. Init binds a list view for the
 * Sales activity, loads it and sets group states. GetData turns raw list-view rows into data
 * objects, and the tooltip hook shows why a row cannot be selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core;
using tornevo.Core.ORM.ListViews;
using ListView = tornevo.Core.ORM.ListViews.ListView;
using tornevo.Core.ORM.Model;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using tornevo.Core.PersistentData;
using DaltaVio.DX.Modules.Reports;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;

namespace DaltaVio.DX.Modules
{
  public class InventoryItemsColView_UI : CollectionView_UI<ItemsInventoryDataObject>, IListView_UITooltips
  {
    public InventoryItemsColView_UI()
    {

    }

    internal override void DeleteRecord()
    {
      //NONE
    }

    protected override void SaveRecordChanges(ItemsInventoryDataObject record)
    {
      base.SaveRecordChanges(record);
      // Runs only after the base save has returned, so the reset sees the saved record.
      ObjectLists.ResetVoucherTypes();
    }

    public override void Reload(bool preservestate = false)
    {
      Configuration.Out.LoadingApp();
      base.Reload(preservestate);
      Configuration.Out.RestoreApp();
    }

    internal void Init(int? item_code_sales, ListView view)
    {
      // The activity is fixed to Sales whatever the caller's context.
      Init(view, ActivityEnum.Sales);
      Reload();
      SetGroupStates();
      Configuration.Out.RestoreApp();
    }

    internal override IEnumerable<ITimeValue> GetData(DateTime? from, DateTime? to, DataEntityEnum? datatype = null)
    {
      dynamic value = Listview.GetData(from, to, null);
      var list = new List<ItemsInventoryDataObject>();
      foreach (dynamic o in value)
      {
        // Each raw row becomes a data object; the dynamic result is added to a typed list, so a
        // wrong type fails at runtime here.
        dynamic record = Listview.CreateDataObject(o, null, null);
        list.Add(record);
      }
      return list;
    }

    public bool GetToolTip(GridView view, int rowHandle, DevExpress.XtraGrid.Columns.GridColumn column, ToolTipControlInfo info)
    {

      if (view.IsDataRow(rowHandle))
      {
        var rec = GetCurrentRecord(rowHandle);
        // A tooltip appears only for data rows whose selection check returns an unfinished result;
        // its first error becomes the text, else false means no tooltip.
        var exp = Listview.AllowEnabledRowSelection(rec);
        if (exp != null && !exp.Finished)
        {
          info.Text = exp.GetFirstError.Message;
          return true;
        }
      }
      return false;
    }
  }

}
