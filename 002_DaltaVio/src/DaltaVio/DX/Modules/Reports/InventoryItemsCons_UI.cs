/*
 * Sets up a grid-only inventory items list for the reports module, with sorting and grouping off
 * and filtering disabled for all rows. Extra field views add a centered tag column, money formats
 * and a two-decimal quantity format. Init keeps the grid control and binds a ribbon button that
 * exports all items through the item import format. An event filter starts as null and becomes an
 * empty list once LoadCustomEvents sees a GridView.
 */
using DevExpress.XtraGrid.Views.Grid;
using tornevo.Core;
using tornevo.Core.API.Admin;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using tornevo.Core.Utils;
using System;
using System.Collections.Generic;

namespace DaltaVio.DX.Modules.Reports;

public class InventoryItemsCons_UI : InventoryItemsConsView, IListView_UI
{
    private DevExpress.XtraGrid.GridControl GridControl = null;

    /// <summary>All items (the reports list of the pivot module).</summary>
    public InventoryItemsCons_UI() : this(null)
    {
    }

    /// <summary>
    /// Passes item_code_sales to the base view; null means all items, as in the parameterless
    /// constructor.
    /// </summary>
    public InventoryItemsCons_UI(int? item_code_sales)
        : base(item_code_sales)
    {
        this.GridEnabled = true;
        this.PivotEnabled = false;
        this.DisableGridSorting = true;
        DisableGridFilteringDefault = DisableEnum.AllRows;
        this.DisableGridGrouping = true;
        GridStyle = CommonGridStyle.Regular;
        this.RibbonGroups = new string[] { "report_rpgInventory" };
        SetupFields();
    }

    /// <summary>
    /// Called from the constructor after the base has built its fields.
    /// </summary>
    private void SetupFields()
    {
        if (Fields == null) Fields = new System.Collections.Generic.Dictionary<string, tornevo.Core.ORM.ListViews.FieldView>();
        System.Collections.Generic.Dictionary<string, tornevo.Core.ORM.ListViews.FieldView> dict = new System.Collections.Generic.Dictionary<string, tornevo.Core.ORM.ListViews.FieldView>()
        {
            { "InventoryItemSummary" , new tornevo.Core.ORM.ListViews.FieldView(){ DisableFilter = DisableEnum.Always}},

            {"ItemSalesTagsCaption",new FieldView() { HAligh=HAlign.Center,DisableFilter=DisableEnum.Always,SetupColumn = new System.Action<object, string, FieldView>((view, fieldname, fieldview) =>
            {
                // Renders the tag caption column with the item tag list as its source.
                FieldView_UI.SetupTagColumn(view, fieldname, fieldview, ObjectLists.ItemTags);
            })}},

            {"PeriodPrevAmountPurchases",new FieldView(){ FormatInfo=Field.fimoney}},
            {"PeriodPrevAmount",new FieldView(){ FormatInfo=Field.fimoney}},
            {"PeriodPrevUnitCost",new FieldView(){ FormatInfo=Field.fimoney}},
            {"PeriodAmountSales",new FieldView(){ FormatInfo=Field.fimoney}},
            {"PeriodAmountPurchases",new FieldView(){ FormatInfo=Field.fimoney}},
            {"CurrentAmount",new FieldView(){ FormatInfo=Field.fimoney}},
            {"PeriodPrevQuantity",new FieldView(){ FormatInfo=Field.decimalzero_two}},
        };
        // Dictionary.Add throws ArgumentException if a key here is already in Fields, so these
        // names must not be defined by the base view.
        foreach (var setup in dict) { this.Fields.Add(setup.Key, setup.Value); }
    }


    protected FormButton fv_invexport = null;

    public event System.Action OnReload;

    public void Init(MetaData metadata, DevExpress.XtraGrid.GridControl gc, DevExpress.XtraPivotGrid.PivotGridControl pc)
    {
        GridControl = gc;
        // The export button is enabled at all times; the handler ignores the clicked item.
        fv_invexport = metadata.BindRibbonButton("report_exportitems_inapp", (item) => ButtonExportInApp(item), (item) => true, true, false);
    }

    private void ButtonExportInApp(DevExpress.XtraBars.BarButtonItem item)
    {
        var import_format = SupportImport_Items.ImportXlsXFileInfoForItems;
        // Exports every item to the import format's default file name, so the file can be brought
        // back in through the same format.
        SupportImport_Items.ExportFileAllItems(import_format, import_format.DefaultExportFilename);
    }

    public void InvokeOnReload()
    {
        // Raises OnReload directly, so a handler must be subscribed before this is called.
        OnReload();
    }

    private System.Collections.Generic.List<System.Type> skipevents = null;

    /// <summary>
    /// Returns true only when skipevents exists and lacks T. While skipevents is still null, the
    /// comparison is null == false, so every event is refused.
    /// </summary>
    public bool AllowEvent<T>() => skipevents?.Contains(typeof(T)) == false;
    public void LoadCustomEvents(DevExpress.XtraGrid.GridControl gc, DevExpress.XtraPivotGrid.PivotGridControl pc)
    {
        var view = gc?.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
        if (view != null)
        {
            // An empty list allows every event type; this runs only when the main view is a
            // GridView.
            skipevents = new System.Collections.Generic.List<System.Type>();
        }
    }
}
