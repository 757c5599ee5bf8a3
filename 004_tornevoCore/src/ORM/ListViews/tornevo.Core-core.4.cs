/*
 * Builds the list views behind the invoice report and the VAT-by-country report from one shared
 * SQL template. Each view's GetData fills that template's placeholders with its own values, and
 * InvoiceVATView also appends a country condition. Each CreateBindingList drops cancelled invoices
 * with ReportDataObject.FilterCancelled, and InvoiceVATView also merges the remaining lines into
 * summed rows. The generic ListView<T> supplies the default row-to-object creation, casting into a
 * binding list, selection filtering, an editability check and column registration.
 */
namespace tornevo.Core.ORM.ListViews;

using System.ComponentModel;
using DevExpress.Data;

/// <summary>
/// Invoice-level report shown both as a grid and as a pivot, with the cancelled-invoice option
/// offered as a filter.
/// </summary>
public class InvoicesView : ListView<ReportDataObject>
{
    public InvoicesView()
    {
        Name = "Report";
        DataEntity = DataEntityEnum.Invoice;

        GridEnabled = true;
        PivotEnabled = true;
        Columns = [nameof(ReportDataObject.FullDatetime), nameof(ReportDataObject.Year), nameof(ReportDataObject.Month),
            nameof(ReportDataObject.Quarter), nameof(ReportDataObject.InvoiceShortName), nameof(ReportDataObject.InvoiceManual),
            nameof(ReportDataObject.InvoiceVouchertype), nameof(ReportDataObject.SeriesName), nameof(ReportDataObject.InvoiceCode),
            nameof(ReportDataObject.CustomerForInvoices), nameof(ReportDataObject.CustomerAFM), nameof(ReportDataObject.CustomerArea),
            nameof(ReportDataObject.InvoiceSalesPerson), nameof(ReportDataObject.ShippingPurpose), nameof(ReportDataObject.InvoiceNet),
            nameof(ReportDataObject.InvoiceTotalDiscount), nameof(ReportDataObject.InvoiceNetTotalTax),
            nameof(ReportDataObject.InvoiceExtraVatAmount), nameof(ReportDataObject.CountryForVat), nameof(ReportDataObject.InvoiceTotalTax),
            nameof(ReportDataObject.InvoiceValueAfterFPA), nameof(ReportDataObject.InvoiceWithheldAmount), nameof(ReportDataObject.InvoiceFeesAmount),
            nameof(ReportDataObject.InvoiceOtherTaxesAmount), nameof(ReportDataObject.InvoiceStampDutyAmount), nameof(ReportDataObject.InvoiceDeductionsAmount),
            nameof(ReportDataObject.InvoiceTotal), nameof(ReportDataObject.RelativeInitInvoiceShortName),
            nameof(ReportDataObject.RelativeOtherInvoiceShortName),
            nameof(ReportDataObject.UidmyData), nameof(ReportDataObject.MarkmyData), nameof(ReportDataObject.CancellationMark),
            nameof(ReportDataObject.InvoiceMyDATAProvider), nameof(ReportDataObject.InvoiceProviderUrl)];
        OptionItemsFilters = [OptItems.Reports_IncludeCancelledInvoices];
        // Every name here also appears in Columns, so these columns exist in the view but start
        // hidden.
        HiddenCollumns = [nameof(ReportDataObject.InvoiceExtraVatAmount), nameof(ReportDataObject.InvoiceTotalTax),
            nameof(ReportDataObject.InvoiceSalesPerson), nameof(ReportDataObject.ShippingPurpose),
            nameof(ReportDataObject.UidmyData), nameof(ReportDataObject.MarkmyData), nameof(ReportDataObject.CancellationMark),
            nameof(ReportDataObject.InvoiceMyDATAProvider), nameof(ReportDataObject.InvoiceProviderUrl)];
    }

    public override object CreateBindingList(IEnumerable<ITimeValue> data)
    {
        // Drops cancelled invoices before binding; the result is copied into a list so the
        // BindingList holds a fixed snapshot.
        var filteredData = ReportDataObject.FilterCancelled(data);
        return new BindingList<ReportDataObject>(filteredData.ToList());
    }

    public override object GetData(DateTime? from, DateTime? to, ActivityEnum? activity)
    {
        var c = Configuration.conn;

        // Placeholders passed "-- " turn their template line into an SQL comment, and those passed
        // "" leave it active. The first pair is "", "-- " here and swapped in InvoiceVATView,
        // which picks the other query variant. Any activity other than Sales, null included, gives
        // "0". Dates are formatted to midnight, and the upper bound is the day after `to`, so all
        // of the `to` day is included. The last value is the comma-joined codes of vouchers with
        // items whose type makes a customer transaction.
        return c.QueryScriptToDataRows(
            string.Format(InvoiceItem.Queries.DataForPivot(conn: Configuration.conn),
            "", "-- ",
            activity == ActivityEnum.Sales ? "1" : "0",
            activity == ActivityEnum.Sales ? "1" : "0",
            Data.InternalCustomer.FullName,
            !from.HasValue ? "-- " : "", from.HasValue ? from.Value.ToString("yyyy-MM-dd 00:00:00") : "",
            !to.HasValue ? "-- " : "", to.HasValue ? to.Value.AddDays(1).ToString("yyyy-MM-dd 00:00:00") : "",
            Configuration2.data.FlowSteps.GetKeyFromValue("STEP_INVOICES_FINAL"),
            string.Join(",", (from p in Configuration2.data.AllVouchersWithItems
                              select p.Code).Intersect(from p in PersistentData.ObjectLists.VoucherTypes
                                                       where p.MakesCustomerTransaction select p.Code).ToArray()), "-- ", ""
            ));
    }
}

/// <summary>
/// Per-line VAT report grouped by the VAT country, limited by GetData to rows whose VAT country
/// code is set and not 1.
/// </summary>
public class InvoiceVATView : ListView<InvoiceVATObject>
{
    /// <summary>
    /// When true, GetData's country condition always holds and every voucher with items passes the
    /// voucher-type check.
    /// </summary>
    static bool DEBUG_INCLUDE_ALL = false;

    /// <summary>
    /// With this false, the voucher-type check in GetData lets every voucher with items through.
    /// </summary>
    bool IncludeOnlyLianikes = false; // false,           // ONLY LIANIKES
    bool IncludeIfOtherDispatchCountry = false; // also if dispatch in other countries (the whole sequence is taxed with first dispatch country vat)

    public InvoiceVATView()
    {
        Name = "InvoiceVATReport";
        DataEntity = DataEntityEnum.InvoiceVAT;
        Columns = [nameof(InvoiceVATObject.FullDatetime), nameof(InvoiceVATObject.CountryForVat_ISO3166_2), nameof(InvoiceVATObject.InvoiceShortNameForGrid),
                    nameof(InvoiceVATObject.Customer),
                    nameof(InvoiceVATObject.ItemValueBeforeFPA), nameof(InvoiceVATObject.ItemFPA), nameof(InvoiceVATObject.ItemTotalTax), nameof(InvoiceVATObject.ItemValueAfterFPA),
                    nameof(InvoiceVATObject.InvoiceVATTotalAmount),
                    nameof(InvoiceVATObject.CustomerAFMWithVatin), nameof(InvoiceVATObject.CustomerCountry), nameof(InvoiceVATObject.CountryForVat), nameof(InvoiceVATObject.DispatchCountry),
                    nameof(InvoiceVATObject.InvoiceVouchertype), nameof(InvoiceVATObject.SeriesName), nameof(InvoiceVATObject.InvoiceCode),
                    nameof(InvoiceVATObject.ItemTotalExtraAmount), nameof(InvoiceVATObject.ItemTotalExtraVatAmount), nameof(InvoiceVATObject.ItemTotalDeductionsAmount)
                    ];
        GridEnabled = true;

        // Also hides relative-invoice columns that are not in Columns, and lists
        // InvoiceVouchertype twice.
        HiddenCollumns = [nameof(InvoiceVATObject.InvoiceVouchertype), nameof(InvoiceVATObject.CustomerAFMWithVatin),
            nameof(InvoiceVATObject.RelativeInitInvoiceShortName), nameof(InvoiceVATObject.RelativeOtherInvoiceShortName), // relativ invoices
            nameof(InvoiceVATObject.ItemTotalDeductionsAmount), // eidos 10.4.4
            nameof(InvoiceVATObject.ItemTotalExtraAmount), nameof(InvoiceVATObject.ItemTotalExtraVatAmount), // ekfores-apliresies
            nameof(InvoiceVATObject.InvoiceVouchertype), nameof(InvoiceVATObject.SeriesName), nameof(InvoiceVATObject.InvoiceCode),
            nameof(InvoiceVATObject.CustomerCountry), nameof(InvoiceVATObject.CountryForVat), nameof(InvoiceVATObject.DispatchCountry)
            ];

        OptionItemsFilters = [OptItems.Reports_IncludeCancelledInvoices];

        // Money columns are summed in group footers, and the ISO country column is the first grid
        // grouping level.
        Fields = new()
        {
            [nameof(InvoiceVATObject.InvoiceShortNameForGrid)] = new() { HideColumn = false },
            [nameof(InvoiceVATObject.ItemTotalExtraAmount)] = new() { FormatInfo = Field.fimoney, GroupFooter = (Value: SummaryItemType.Sum, null) },
            [nameof(InvoiceVATObject.ItemTotalExtraVatAmount)] = new() { FormatInfo = Field.fimoney, GroupFooter = (Value: SummaryItemType.Sum, null) },
            [nameof(InvoiceVATObject.ItemTotalDeductionsAmount)] = new() { FormatInfo = Field.fimoney, GroupFooter = (Value: SummaryItemType.Sum, null) },
            [nameof(InvoiceVATObject.InvoiceVATTotalAmount)] = new() { FormatInfo = Field.fimoney, GroupFooter = (Value: SummaryItemType.Sum, null) },
            [nameof(InvoiceVATObject.CountryForVat_ISO3166_2)] = new() { GridGroupIndex = 0 },
        };

        // The grouped country column shows only in group rows, not as a separate column.
        ShowGroupedColumns = false;
    }

    /// <summary>
    /// Builds the object from the row alone, so custom and dict are ignored, unlike the base
    /// Activator path.
    /// </summary>
    public override ITimeValue CreateDataObject(DataRow d, Dict[] custom, Dict dict)
    {
        var z = new InvoiceVATObject(d);

        return z;
    }

    public override object CreateBindingList(IEnumerable<ITimeValue> data)
    {
        // The Cast throws if any item is not an InvoiceVATObject. Lines sharing every key field
        // are merged into one row with summed amounts, and properties outside the key and the sums
        // keep their defaults. For example, two retail lines with the same key and net values 10
        // and 5 become one row with ItemValueBeforeFPA 15.
        var filteredData = ReportDataObject.FilterCancelled(data).Cast<InvoiceVATObject>();

        // retail items can reapeat on one line
        var combinedData =
            filteredData.GroupBy(x => new {
                x.FullDatetime, x.CountryCodeForVat, x.invi_type, x.Customer, x.ItemFPA,
                x.CustomerAFM,  x.CustomerCountryCode, x.DispatchCountryCode,
                x.InvoiceVouchertype, x.SeriesName, x.InvoiceCode, x.Visible
            })
            .Select(x =>
            new InvoiceVATObject()
            {
                FullDatetime = x.Key.FullDatetime,
                CountryCodeForVat = x.Key.CountryCodeForVat,
                invi_type = x.Key.invi_type,
                Customer = x.Key.Customer,
                ItemFPA = x.Key.ItemFPA,
                CustomerAFM = x.Key.CustomerAFM,
                CustomerCountryCode = x.Key.CustomerCountryCode,
                DispatchCountryCode = x.Key.DispatchCountryCode,
                InvoiceVouchertype = x.Key.InvoiceVouchertype,
                SeriesName = x.Key.SeriesName,
                InvoiceCode = x.Key.InvoiceCode,
                Visible = x.Key.Visible,

                ItemValueBeforeFPA = x.Sum(i => i.ItemValueBeforeFPA),
                ItemTotalTax = x.Sum(i => i.ItemTotalTax),
                ItemValueAfterFPA = x.Sum(i => i.ItemValueAfterFPA),

                ItemFeesAmount = x.Sum(i => i.ItemFeesAmount),
                ItemOtherTaxesAmount = x.Sum(i => i.ItemOtherTaxesAmount),
                ItemStampDutyAmount = x.Sum(i => i.ItemStampDutyAmount),

                ItemFeesVatAmount = x.Sum(i => i.ItemFeesVatAmount),
                ItemOtherTaxesVatAmount = x.Sum(i => i.ItemOtherTaxesVatAmount),

                ItemWithheldAmount = x.Sum(i => i.ItemWithheldAmount),
                ItemDeductionsAmount = x.Sum(i => i.ItemDeductionsAmount),

            });

        // Returns a plain List sorted by FullDatetime, not a BindingList.
        return combinedData.OrderBy(p => p.FullDatetime).ToList();
    }

    public override object GetData(DateTime? from, DateTime? to, ActivityEnum? activity)
    {
        var conn = Configuration.conn;

        // The voucher list is built from types that make a customer transaction or a tax-only one.
        // The text appended after the formatted script opens with AND, so it attaches to whatever
        // clause the script ends with. "1 = 2 OR" is a neutral first term that lets optional "…
        // OR" pieces be concatenated in front of the final test. COALESCE maps a null
        // cntr_code_vat to 1, so rows with a null code or code 1 are excluded.
        var result = conn.QueryScriptToDataRows(
                        string.Format(InvoiceItem.Queries.DataForPivot(conn: Configuration.conn),
                        "-- ", "",
                        activity == ActivityEnum.Sales ? "1" : "0",
                        activity == ActivityEnum.Sales ? "1" : "0",
                        Data.InternalCustomer.FullName,
                        !from.HasValue ? "-- " : "", from.HasValue ? from.Value.ToString("yyyy-MM-dd 00:00:00") : "",
                        !to.HasValue ? "-- " : "",   to.HasValue ? to.Value.AddDays(1).ToString("yyyy-MM-dd 00:00:00") : "",
                        Configuration2.data.FlowSteps.GetKeyFromValue("STEP_INVOICES_FINAL"),
                        string.Join(",", (from p in Configuration2.data.AllVouchersWithItems
                                          where !IncludeOnlyLianikes || OtherCountryVAT_IsEligibleInvoiceType(p)
                                          select p.Code).Intersect(from p in PersistentData.ObjectLists.VoucherTypes
                                                                   where p.MakesCustomerTransaction || p.MakesCustomerTransactionTaxOnly select p.Code).ToArray()),
                        "-- ", ""
                        ) +
                        "\nAND (" +
                        (DEBUG_INCLUDE_ALL ? " 1=1 OR " : "") +
                        "\n1 = 2 OR\n" +
                        (IncludeIfOtherDispatchCountry ? " COALESCE(I.cntr_code_dispatch, 1) <> 1 OR " : "") +
                        "\n    COALESCE(I.cntr_code_vat, 1) <> 1 \n)"
                        );

        return result;
    }

    /// <summary>
    /// A voucher qualifies when the API finds no other-country VAT invoice type for it, or when
    /// DEBUG_INCLUDE_ALL is set.
    /// </summary>
    bool OtherCountryVAT_IsEligibleInvoiceType(VoucherDetail x) =>
        DEBUG_INCLUDE_ALL || Core.API.Invoices.OtherCountryVAT_InvoiceType(x) == null;
}

/// <summary>
/// Base for views over ORM objects; the new() constraint and the ORMObject base make T usable with
/// Activator and give it a Code.
/// </summary>
public class ListView<T> : ListView where T : ORM.Model.ORMObject, new()
{
    /// <summary>
    /// Keeps only objects whose Code is in SelectedObjectCodes, preserving the input order.
    /// </summary>
    public List<T> SelectedORMObjects(IEnumerable<T> data)
    {
        return data.Where(x => SelectedObjectCodes.Contains(x.Code)).ToList();
    }

    /// <summary>
    /// Gives the editable or immutable state of a row in a render context.
    /// </summary>
    protected Core.API.Result<State> InternalRowImmutable(RenderContext context)
    {
        var z = context.GetData<T>();
        // A row can be editable only when it is a data row or the new row; any other row is
        // immutable.
        if (context.IsDataOrNewRow)
        {
            // Editable only if CheckInternalRecord reports nothing for the row's object, so an
            // internal record stays immutable.
            if (Core.API.CommonAPI.CheckInternalRecord(z) == null)
                return ConstantState.Editable;
        }

        return ConstantState.Immutable;

    }

    public override ITimeValue CreateDataObject(DataRow d, Dict[] custom, Dict dict)
    {
        // Requires T to have a public constructor taking (DataRow, Dict[]), otherwise Activator
        // throws; dict is not passed on.
        return (ITimeValue)Activator.CreateInstance(typeof(T), d, custom);
    }

    public override object CreateBindingList(IEnumerable<ITimeValue> data)
    {
        // Throws if any item is not a T.
        return new BindingList<T>(data.Cast<T>().ToList());
    }

    public Type ORMObjectType => typeof(T);

    /// <summary>
    /// Registers a field only in collections that are already populated; an empty Columns or Fields
    /// is left empty.
    /// </summary>
    protected void AddField(CommonFieldView fieldview)
    {
        // The new column goes first, and Union also drops any duplicate names already in Columns.
        if (Columns.Any() && !Columns.Contains(fieldview.ColumnName))
            Columns = new[] { fieldview.ColumnName }.Union(Columns).ToArray();

        // The cast throws if the view is not a FieldView.
        if (Fields.Any() && !Fields.ContainsKey(fieldview.ColumnName))
            Fields[fieldview.ColumnName] = (FieldView)fieldview;
    }
}
