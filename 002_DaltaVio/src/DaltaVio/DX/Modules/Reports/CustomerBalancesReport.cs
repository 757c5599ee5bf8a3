/*
 * Lists customers with previous and current balance amounts, filtered to sales or purchases
 * customers. GetData fills the shared Customer.Queries.CustomersList query with an activity switch
 * and a date range, and CreateDataObject wraps each row as a CustomerBalancesDataObject.
 * CreateBindingList hides zero balances unless the ZeroBalances toggle is down, then sorts by
 * name. Init resets both toggle buttons to up; each click stores the button's state in its flag
 * and reloads the report.
 */
using DevExpress.XtraBars;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.PersistentData;
using alneria.Connectivity;
using tornevo.Core.API.Reports;
using tornevo.Core;

namespace DaltaVio.DX.Modules.Reports
{
  class CustomerBalancesReport : ListView_UI<CustomerBalancesDataObject>
  {
    internal CustomerBalancesReport()
    {
      DefaultGridType = GridTypeEnum.Grid;
      DataEntity = DataEntityEnum.CustomerBalances;
      GridEnabled = true;
      PivotEnabled = false;
      Name = "CustomerBalancesReport";
      IsGlobal = true;
      // IsIndividualStr is given as a string literal rather than through nameof, so a rename will
      // not be caught here.
      Columns = new[] {
        nameof(CustomerBalancesDataObject.FullName),
        nameof(CustomerBalancesDataObject.AFM),
        "IsIndividualStr",
        nameof(CustomerBalancesDataObject.CommercialTitle),
        nameof(CustomerBalancesDataObject.TaxAuthorityCode),
        nameof(CustomerBalancesDataObject.Address),
        nameof(CustomerBalancesDataObject.Area),
        nameof(CustomerBalancesDataObject.Phones),
        nameof(CustomerBalancesDataObject.CustomerBalancesAmountPrevious),
        nameof(CustomerBalancesDataObject.CustomerBalancesAmount),
      };
      HiddenCollumns = new[] {
        nameof(CustomerBalancesDataObject.FirstName),
        nameof(CustomerBalancesDataObject.LastName),
        nameof(CustomerBalancesDataObject.Occupation),
        nameof(CustomerBalancesDataObject.Name),
        nameof(CustomerBalancesDataObject.TaxType),
        nameof(CustomerBalancesDataObject.PostalCode),
        nameof(CustomerBalancesDataObject.CountryName),
        "DigitalAgree",
        nameof(CustomerBalancesDataObject.Email),
        nameof(CustomerBalancesDataObject.Notes),
        nameof(CustomerBalancesDataObject.ShippingAddress),
        nameof(CustomerBalancesDataObject.ShippingArea),
        nameof(CustomerBalancesDataObject.ShippingPostalCode),
        nameof(CustomerBalancesDataObject.ShippingCountry),
        nameof(CustomerBalancesDataObject.Activity),
        nameof(CustomerBalancesDataObject.Website),
        nameof(CustomerBalancesDataObject.Fax),
        nameof(CustomerBalancesDataObject.AMKA),
        nameof(CustomerBalancesDataObject.ATNumber),
      };
      DisableGridFiltering = DisableGridSorting = false;
      // Both balance columns get a money format and a summed footer.
      Fields = new()
      {
        {nameof(CustomerBalancesDataObject.CustomerBalancesAmountPrevious), new FieldView { FormatInfo = Field.fimoney, GroupFooter = new(DevExpress.Data.SummaryItemType.Sum, null) }},
        {nameof(CustomerBalancesDataObject.CustomerBalancesAmount), new FieldView { FormatInfo = Field.fimoney, GroupFooter = new(DevExpress.Data.SummaryItemType.Sum, null) }},
        {nameof(CustomerBalancesDataObject.Address), new FieldView { HideColumn = true}},
      };
      DefaultProperties = new[] { new Tuple<string, bool>("PivotRowGrandTotals", true), new Tuple<string, bool>("PivotRowTotals", false) };
      RibbonGroups = new[] { "report_rpgCustomerBalances" };
      HideTotalsRibbonGroups = true;
      UserConfirm = UserConfirmEnum.None;
      ShowGroupedColumns = true;
    }

    MetaData metadata { get; set; }
    public bool EkMetaforas { get; set; }
    public bool ZeroBalances { get; set; }

    public override void Init(MetaData metadata, DevExpress.XtraGrid.GridControl gc, DevExpress.XtraPivotGrid.PivotGridControl pc)
    {
      base.Init(metadata, gc, pc);
      this.metadata = metadata;
      metadata.FormButtons.Add(new(nameof(BarButtonItem_tag.exportedcolumns), BarButtonItem_tag.exportedcolumns, true, true, btnExport_Click, metadata.AlwaysTrue, typeof(ucPivotGrid)) { DisableIfInReadOnly = false });
      metadata.FormButtons.Add(new(nameof(BarButtonItem_tag.bbiCustomerBalancesEkMetaforas), BarButtonItem_tag.bbiCustomerBalancesEkMetaforas, true, true, btn_EkmetaforasClick, metadata.AlwaysTrue, typeof(ucPivotGrid)) { DisableIfInReadOnly = false });
      metadata.FormButtons.Add(new(nameof(BarButtonItem_tag.bbiZeroBalances), BarButtonItem_tag.bbiZeroBalances, true, true, btn_ZeroBalancesClick, metadata.AlwaysTrue, typeof(ucPivotGrid)) { DisableIfInReadOnly = false });
      // Once PrepareBarItems has run, the buttons can be looked up. Both are then forced up and
      // both flags cleared, so every Init starts with zero balances hidden.
      metadata.PrepareBarItems();
      ((BarButtonItem)metadata.GetFormButton(BarButtonItem_tag.bbiCustomerBalancesEkMetaforas)).Down = EkMetaforas = false;
      ((BarButtonItem)metadata.GetFormButton(BarButtonItem_tag.bbiZeroBalances)).Down = ZeroBalances = false;
    }

    void btn_EkmetaforasClick(object sender, ItemClickEventArgs e)
    {
      if (e.Item.Tag.ToString() == BarButtonItem_tag.bbiCustomerBalancesEkMetaforas) {
        EkMetaforas = ((BarButtonItem)metadata.GetFormButton(BarButtonItem_tag.bbiCustomerBalancesEkMetaforas)).Down;
        InvokeOnReload();
      }
    }
    void btn_ZeroBalancesClick(object sender, ItemClickEventArgs e)
    {
      // Follows the same pattern as the other toggle: copy the Down state into the flag, then
      // reload so CreateBindingList reapplies the zero-balance filter.
      if (e.Item.Tag.ToString() == BarButtonItem_tag.bbiZeroBalances) {
        ZeroBalances = ((BarButtonItem)metadata.GetFormButton(BarButtonItem_tag.bbiZeroBalances)).Down;
        InvokeOnReload();
      }
    }

    void btnExport_Click(object sender, EventArgs e)
    {
    }

    // Data a row as Customer balances from DB
    public override ITimeValue CreateDataObject(DataRow d, Dict[] custom, Dict dict)
    {
      CustomerBalancesDataObject p = new(d);
      return p;
    }

    public override object CreateBindingList(System.Collections.Generic.IEnumerable<ITimeValue> data)
    {
      // Rows whose CustomerBalancesAmount is exactly 0 are dropped unless ZeroBalances is set. The
      // previous-period amount plays no part in this test.
      List<CustomerBalancesDataObject> res = (from p in data.Cast<CustomerBalancesDataObject>() where (ZeroBalances || p.CustomerBalancesAmount != 0) orderby p.FullName select p).ToList();
      return res;
    }

    protected virtual bool CreateReport()
    {
      return true;
    }

    // GetData for Customer Balances
    public override object GetData(DateTime? from, DateTime? to, ActivityEnum? activity)
    {
      string query = Customer.Queries.CustomersList;
      // Missing bounds widen to the SQL date range. The upper bound stops one day short of
      // SqlDateTime.MaxValue because the format call adds a day, and adding one to the maximum
      // itself would go past DateTime.MaxValue and throw.
      from = from ?? System.Data.SqlTypes.SqlDateTime.MinValue.Value;
      to = to ?? System.Data.SqlTypes.SqlDateTime.MaxValue.Value.AddDays(-1);

      // Placeholders 0 and 1 switch the sales and purchases conditions in the shared query. Only
      // the one matching activity is enabled, and with no activity both stay commented out. The
      // end date is passed as the midnight after the last chosen day.
      return Configuration.conn.QueryScriptToDataRows(string.Format(query,
        activity == ActivityEnum.Sales ? "" : "-- ",// 0 (cust_issales = 1)
        activity == ActivityEnum.Purchases ? "" : "-- ",// 1 (cust_issales = 0)
        "",
        from.Value.ToString("yyyy-MM-dd 00:00:00"),// 3
        to.Value.AddDays(1).ToString("yyyy-MM-dd 00:00:00"),// 4
        "",
        "-- "),
        null);
    }
  }
}
