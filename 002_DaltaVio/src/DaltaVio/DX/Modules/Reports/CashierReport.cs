/*
 * Builds a grid report of invoice payments split into collections and payments, grouped by payment
 * type with a sum for each group. GetData formats one or two SQL scripts into a UNION ALL query
 * over the chosen dates. CreateDataObject wraps each returned row as a CashierDataObject, and
 * CreateBindingList drops cancelled entries and sorts the rest. When the EkMetaforas toggle is
 * down, an extra script adds one aggregated row per payment type covering everything before the
 * start date. The display-text handler labels those rows using the start date that GetData stores
 * in datefrom. The toggle starts down in Init, and each click reloads the report.
 */
using DevExpress.XtraBars;
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.ORM.Model;
using DevExpress.XtraGrid.Views.Base;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.PersistentData;
using alneria.Connectivity;
using tornevo.Core.API.Reports;
using tornevo.Core.API;
using tornevo.Core;

namespace DaltaVio.DX.Modules.Reports
{
  class CashierReport : ListView_UI<CashierDataObject>
  {
    internal CashierReport()
    {
      DefaultGridType = GridTypeEnum.Grid;
      DataEntity = DataEntityEnum.Cashier;
      GridEnabled = true;
      PivotEnabled = false;
      Name = "CashierReport";
      IsGlobal = true;
      // Column names come from nameof, so renaming a CashierDataObject property keeps this list in
      // step at compile time.
      Columns = new[] {
        nameof(CashierDataObject.FullDatetime),
        nameof(CashierDataObject.Invoice),
        nameof(CashierDataObject.CustomerAFM),
        nameof(CashierDataObject.CustomerCashierReport),
        nameof(CashierDataObject.PaymentTypeName),
        nameof(CashierDataObject.PaymentBank),
        nameof(CashierDataObject.PaymentDueDate),
        nameof(CashierDataObject.Number),
        nameof(CashierDataObject.PaymentPOSRefNum),
        nameof(CashierDataObject.Collections),
        nameof(CashierDataObject.Payments),
        nameof(CashierDataObject.CashierAmount),
      };
      DisableGridFiltering = false;
      DisableGridSorting = false;
      OptionItemsFilters = new[] { OptItems.DoNotUsePayers };
      // Money columns get a money format and a summed group footer. Because PaymentTypeName has
      // GridGroupIndex 0, rows are grouped by payment type, and each group shows its own totals of
      // Collections, Payments and CashierAmount.
      Fields = new Dictionary<string, FieldView>
      {
        {nameof(CashierDataObject.Collections), new FieldView { FormatInfo = Field.fimoney, GroupFooter = new(DevExpress.Data.SummaryItemType.Sum, null) }},
        {nameof(CashierDataObject.Payments), new FieldView { FormatInfo = Field.fimoney, GroupFooter = new(DevExpress.Data.SummaryItemType.Sum, null) }},
        {nameof(CashierDataObject.CashierAmount), new FieldView { FormatInfo = Field.fimoney, GroupFooter = new(DevExpress.Data.SummaryItemType.Sum, null) }},
        {nameof(CashierDataObject.FullDatetime), new FieldView { FormatInfo = Field.dateonly }},
        {nameof(CashierDataObject.PaymentDueDate), new FieldView { FormatInfo = Field.dateonly }},
        {nameof(CashierDataObject.PaymentTypeName), new FieldView { GridGroupIndex = 0 }},
        {nameof(CashierDataObject.CustomerCashierReport), new FieldView { }},
        {nameof(CashierDataObject.CustomerAFM), new FieldView { HAligh = tornevo.Core.API.Utils.HAlign.Center }},
      };
      DefaultProperties = new[] { new Tuple<string, bool>("PivotRowGrandTotals", true), new Tuple<string, bool>("PivotRowTotals", true) };
      RibbonGroups = new[] { "report_rpgCashierReport" };
      UserConfirm = UserConfirmEnum.OK;
      ShowGroupedColumns = true;
    }

    /// <summary>
    /// Decides whether GetData includes the first script. It is kept in step with the
    /// bbiEkMetaforas button's Down state.
    /// </summary>
    public bool EkMetaforas { get; set; }
    MetaData metadata { get; set; }
    /// <summary>
    /// Holds the start date passed to the last GetData call, before any defaulting. The
    /// display-text handler reads it; null means no start date was chosen.
    /// </summary>
    DateTime? datefrom { get; set; }

    public override void Init(MetaData metadata, DevExpress.XtraGrid.GridControl gc, DevExpress.XtraPivotGrid.PivotGridControl pc)
    {
      base.Init(metadata, gc, pc);

      this.metadata = metadata;
      // The buttons are registered first, and PrepareBarItems runs before GetFormButton looks one
      // of them up.
      metadata.FormButtons.Add(new(nameof(BarButtonItem_tag.exportedcolumns), BarButtonItem_tag.exportedcolumns, true, true, btnExport_Click, metadata.AlwaysTrue, typeof(ucPivotGrid)) { DisableIfInReadOnly = false });
      metadata.FormButtons.Add(new(nameof(BarButtonItem_tag.bbiEkMetaforas), BarButtonItem_tag.bbiEkMetaforas, true, true, btn_Click, metadata.AlwaysTrue, typeof(ucPivotGrid)) { DisableIfInReadOnly = false });
      metadata.PrepareBarItems();
      // The chained assignment presses the button and turns the flag on together, so the report
      // opens with the EkMetaforas rows included.
      EkMetaforas = ((BarButtonItem)metadata.GetFormButton(BarButtonItem_tag.bbiEkMetaforas)).Down = true;

    }

    void btn_Click(object sender, ItemClickEventArgs e)
    {
      // The tag check limits the handler to this button. The new Down state is copied into
      // EkMetaforas before the reload, because GetData reads that flag to pick its scripts.
      if (e.Item.Tag.ToString() == BarButtonItem_tag.bbiEkMetaforas) {
        EkMetaforas = ((BarButtonItem)metadata.GetFormButton(BarButtonItem_tag.bbiEkMetaforas)).Down;
        InvokeOnReload();
      }
    }
    public override void LoadCustomEvents(DevExpress.XtraGrid.GridControl gc, DevExpress.XtraPivotGrid.PivotGridControl pc)
    {
      // Removing the handler before adding it keeps exactly one subscription even if
      // LoadCustomEvents runs more than once for the same view. Views that are not a GridView are
      // left untouched.
      if (gc != null && gc.MainView is DevExpress.XtraGrid.Views.Grid.GridView) {
        (gc.MainView as DevExpress.XtraGrid.Views.Grid.GridView).CustomColumnDisplayText -= CashierReport_CustomColumnDisplayText;
        (gc.MainView as DevExpress.XtraGrid.Views.Grid.GridView).CustomColumnDisplayText += CashierReport_CustomColumnDisplayText;
      }
    }

    void CashierReport_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
    {
      if (e.Column.FieldName == (nameof(CashierDataObject.FullDatetime))) {
        // Only FullDatetime cells equal to DateTime.MinValue are relabelled; every other value
        // keeps its default text.
        if (e.Value is DateTime dt && dt == DateTime.MinValue) {
          string res = Resource1.EKMETAFORAS;
          if (datefrom.HasValue) {
            // Subtracting one second from midnight of the start day gives the last moment of the
            // previous day, and date-only formatting shows that day. A start day D therefore
            // labels the row as ending on D-1, which matches the first script's invi_date < start
            // cut-off.
            string dateTo = datefrom.Value.Date.AddSeconds(-1).ToString(Field.dateonly.FormatString);
            res += " (" + Resource1.DateEnd + " " + dateTo + ")";
          }
          e.DisplayText = res;
        }
      }
    }

    void btnExport_Click(object sender, EventArgs e)
    {
    }

    // Data a row as Cashier from DB
    public override ITimeValue CreateDataObject(System.Data.DataRow d, Dict[] custom, Dict dict)
    {
      CashierDataObject p = new(d);
      return p;
    }

    public override object CreateBindingList(System.Collections.Generic.IEnumerable<ITimeValue> data)
    {
      // FilterCancelled returns ReportDataObject items, so the next line casts them back. Any
      // element that is not a CashierDataObject makes Cast throw when ToList runs. Rows are
      // ordered by FullDatetime, then by Invoice within the same time.
      IEnumerable<ReportDataObject> logs = ReportDataObject.FilterCancelled(data);
      List<CashierDataObject> res = (from p in logs.Cast<CashierDataObject>() orderby p.FullDatetime, p.Invoice select p).ToList();
      return res;
    }

    protected virtual bool CreateReport()
    {
      return true;
    }

    /// <summary>
    /// Supplies the database's concatenation operator and cast type to the interpolated scripts
    /// below.
    /// </summary>
    static ConnBase c => Configuration.conn;
    /// <summary>
    /// The array is built once, when the static fields initialize. Single-brace holes are filled
    /// from c at that moment, while doubled braces survive as {0} to {6} placeholders for
    /// string.Format in GetData. The first script sums every matching payment before the start date
    /// into one row per ipay_type, padding the invoice columns with NULL or empty values so they
    /// line up for UNION ALL. The second returns one row per visible invoice payment in the range.
    /// In both, Collections and Payments take +ipay_amount or -ipay_amount by sales flag,
    /// transaction type and vtyp_incl_payments, and 0 otherwise.
    /// </summary>
    static string[] DataForCashierReport =
    {
      //Εκμεταφορές
      $@"
select
NULL as invi_issales,
NULL as fulldatetime,
NULL as invi_type,
'' as vouchertypeshort,
'' as invoicename,
NULL as vtyp_relative,
NULL as relative_code,
NULL as invi_code,
''  as seriesname,
'' as invoicecode,
NULL as vtyp_retailtype,
'' as customerafm,
'' as customer,
'' as ipay_number,
'' as ipay_pos_refnum,
ipay_type as paymenttype,
NULL as ipay_cache_date,
NULL as paymentbank,

SUM(
case 
  -- apod.eispraxhs pwlhsevn(501) OR axeiaka pwlhsen me eispraxh
  when I.invi_issales = 1 AND ((1 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 2) OR (0 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 1)) then IP.ipay_amount
  when I.invi_issales = 1 AND ((3 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 2) OR (2 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 1)) then -1 * IP.ipay_amount -- akyrwtiko/pistotiko
  
  -- apod.eispraxhs agorwn(523) OR axeiaka pwlhsen me eispraxh
  when I.invi_issales = 0 AND ((1 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 2) OR (0 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 1)) then IP.ipay_amount
  when I.invi_issales = 0 AND ((3 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 2) OR (2 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 1)) then -1 * IP.ipay_amount -- akyrwtiko/pistotiko
  else 0
end) as Collections,

SUM(
case
 -- apod. pliromhs polisewn or axeiaka pwlhsevn me plhrvmh (pistotiko mh sysxetizomeno)
  when I.invi_issales = 1 AND (0 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 2 OR 1 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 1) then IP.ipay_amount
  when I.invi_issales = 1 AND (2 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 2 OR 3 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 1) then -1 * IP.ipay_amount -- akyrwtiko/pistotiko
 -- axeiaka agorwn me plirwmh or apod.plhrwmhs agorwn(522)
  when I.invi_issales = 0 AND (vtyp_transactiontype = 0 AND vtyp_incl_payments = 2 OR vtyp_transactiontype = 1 AND vtyp_incl_payments = 1) then IP.ipay_amount
  when I.invi_issales = 0 AND (vtyp_transactiontype = 2 AND vtyp_incl_payments = 2 OR vtyp_transactiontype = 3 AND vtyp_incl_payments = 1) then -1 * IP.ipay_amount -- akyrwtiko/pistotiko
  else 0
end) as Payments

from [Invoices] as I
join [InvoicePayments] as IP on I.invi_code = IP.invi_code and IP.ipay_visible = 1
join [ListOfValues] as L on invi_type = L.lval_code
left join [Messages] as Mshort on Mshort.mess_name = L.lval_name {c.ConcatOp} 'Short' and Mshort.mess_lang is null
left join [RelativeInvoices] as RI on RI.invi_code = I.invi_code and RI.invr_visible = 1 and RI.invr_type <= 3
left join [RelativeInvoices] as RI2 on RI2.invi_code = RI.invi_code2 and RI2.invr_visible = 1 and RI2.invr_type <= 3
join [VoucherTypes] as VT on VT.vtyp_code = I.invi_type
left join [Customers] as C on I.cust_code = C.cust_code and cust_visible = 1
left join [Countries] as Cntr on C.cntr_code = Cntr.cntr_code and cntr_visible = 1

where 
invi_visible = 1
{{1}}and I.invi_date < '{{2}}'
and (i.flst_code = 2 or i.invi_manual = 1)
and i.invi_type in ({{6}})
group by ipay_type
",
//Προβολή στοιχείων τιμολογίων
$@"
select
I.invi_issales,
I.invi_date as fulldatetime,
I.invi_type,
cast(Mshort.mess_descr as {c.CastType("nvarchar", 100)}) as vouchertypeshort,
L.lval_name as invoicename,
VT.vtyp_relative,
RI.invi_code2 as relative_code,
I.invi_code as invi_code,
VTS.vtse_name as seriesname,
i.invi_intcode as invoicecode,
VT.vtyp_retailtype,

case when C.cust_intcode = 0 then '' else C.cust_afm end as customerafm,

case when C.cust_intcode = 0 then '{{0}}' when C.cust_isindividual > 0 then 
  C.cust_lastname {c.ConcatOp} ' ' {c.ConcatOp} C.cust_firstname else C.cust_name end as customer,
ipay_number,
ipay_pos_refnum,
ipay_type as paymenttype,
ipay_cache_date,
ipay_cache_bank as paymentbank,

case 
  -- apod.eispraxhs pwlhsevn(501) OR axeiaka pwlhsen me eispraxh
  when I.invi_issales = 1 AND ((1 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 2) OR (0 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 1)) then IP.ipay_amount
  when I.invi_issales = 1 AND ((3 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 2) OR (2 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 1)) then -1 * IP.ipay_amount -- akyrwtiko/pistotiko
  
  -- apod.eispraxhs agorwn(523) OR axeiaka pwlhsen me eispraxh
  when I.invi_issales = 0 AND ((vtyp_transactiontype = 1 AND vtyp_incl_payments = 2) OR (vtyp_transactiontype = 0 AND vtyp_incl_payments = 1)) then IP.ipay_amount
  when I.invi_issales = 0 AND ((vtyp_transactiontype = 3 AND vtyp_incl_payments = 2) OR (vtyp_transactiontype = 2 AND vtyp_incl_payments = 1)) then -1 * IP.ipay_amount -- akyrwtiko/pistotiko
  else 0
end as Collections,

case
 -- apod. pliromhs polisewn or axeiaka pwlhsevn me plhrvmh (pistotiko mh sysxetizomeno)
  when I.invi_issales = 1 AND (0 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 2 OR 1 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 1) then IP.ipay_amount
  when I.invi_issales = 1 AND (2 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 2 OR 3 in (vtyp_transactiontype, vtyp_transactiontype_other) AND vtyp_incl_payments = 1) then -1 * IP.ipay_amount -- akyrwtiko/pistotiko
 -- axeiaka agorwn me plirwmh or apod.plhrwmhs agorwn(522)
  when I.invi_issales = 0 AND (vtyp_transactiontype = 0 AND vtyp_incl_payments = 2 OR vtyp_transactiontype = 1 AND vtyp_incl_payments = 1) then IP.ipay_amount
  when I.invi_issales = 0 AND (vtyp_transactiontype = 2 AND vtyp_incl_payments = 2 OR vtyp_transactiontype = 3 AND vtyp_incl_payments = 1) then -1 * IP.ipay_amount -- akyrwtiko/pistotiko
  else 0
end as Payments

from [Invoices] as I
left join [VoucherTypeSeries] as VTS on VTS.vtse_code = I.vtse_code
join [InvoicePayments] as IP on I.invi_code = IP.invi_code and IP.ipay_visible = 1
join [ListOfValues] as L on invi_type = L.lval_code
left join [Messages] as Mshort on Mshort.mess_name = L.lval_name {c.ConcatOp} 'Short' and Mshort.mess_lang is null
left join [RelativeInvoices] as RI on RI.invi_code = I.invi_code and RI.invr_visible = 1 and RI.invr_type <= 3
left join [RelativeInvoices] as RI2 on RI2.invi_code = RI.invi_code2 and RI2.invr_visible = 1 and RI2.invr_type <= 3
join [VoucherTypes] as VT on VT.vtyp_code = I.invi_type
left join [Customers] as C on I.cust_code = C.cust_code and cust_visible = 1
left join [Countries] as Cntr on C.cntr_code = Cntr.cntr_code and cntr_visible = 1

where 
invi_visible = 1
{{1}} and I.invi_date >= '{{2}}'
{{3}} and I.invi_date < '{{4}}'
and (i.flst_code = 2 or i.invi_manual = 1)
and i.invi_type in ({{6}})
",
    };

    // GetData
    public override object GetData(DateTime? from, DateTime? to, ActivityEnum? activity)
    {
      // Stored before the defaulting below, so the display handler sees null when no start date
      // was given.
      datefrom = from;
      // From here on, from always has a value. Placeholder 1 is therefore empty, and placeholder 2
      // holds either the start date or the SQL minimum date.
      from = from ?? System.Data.SqlTypes.SqlDateTime.MinValue.Value;

      // Skip(1) leaves out the first script when the toggle is up.
      IEnumerable<string> scripts = EkMetaforas ? DataForCashierReport : DataForCashierReport.Skip(1);
      // A placeholder that receives "-- " turns the rest of its SQL line into a comment, which is
      // why each date filter sits on its own line. The end date moves forward one day and is
      // compared with <, so an end day D covers all of D up to D+1 00:00:00. The order by applies
      // to the whole UNION ALL. Placeholder 0 doubles single quotes so the internal customer's
      // name stays a valid SQL literal. Placeholder 6 lists the voucher type codes whose
      // IncludesPayments is not No.
      return Configuration.conn.QueryScriptToDataRows(string.Format(string.Join("UNION ALL\n          ", scripts) + "\norder by invi_code",
        tornevo.Core.Data.InternalCustomer?.FullName?.Replace("'", "''"),//0
        !from.HasValue ? "-- " : "",//1
        !from.HasValue ? "" : from.Value.ToString("yyyy-MM-dd 00:00:00"),
        !to.HasValue ? "-- " : "",//3
        !to.HasValue ? "" : to.Value.AddDays(1).ToString("yyyy-MM-dd 00:00:00"),
        string.Join(",", Configuration2.data.AllVouchersWithItems.Select(p => p.Code)
          .Intersect(PersistentData.ObjectLists.VoucherTypes.Where(p => p.MakesCustomerTransaction || p.MakesCustomerTransactionTaxOnly).Select(p => p.Code)).ToArray()),//5
        string.Join(",", PersistentData.ObjectLists.VoucherTypes.Where(p => p.IncludesPayments != IncludesPaymentEnum.No).Select(p => p.Code))), null);
    }
  }
}
