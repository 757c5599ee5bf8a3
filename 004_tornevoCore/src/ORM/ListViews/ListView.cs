/*
 * Describes a configurable report grid: column lists, grid, pivot and selection switches, plus
 * virtual hooks that derived views override to supply and shape data. Refresh passes GetData's
 * output to PrepareResult. PrepareResult accepts either DataRow[] or Dict[], writes voucher
 * display names into DataRow rows, batch-loads invoice custom fields for Item and Invoice views,
 * and turns each row into an ITimeValue through CreateDataObject. CreateBindingList then runs that
 * output through FilterData and wraps it for binding. The constructor calls the virtual
 * ValidateInit, so a derived override runs before the derived constructor body.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Data;
using tornevo.Core.ORM.Model;
using System.Collections.Generic;
using tornevo.Core.API;
using System.Collections.ObjectModel;
using static tornevo.Core.ORM.Model.ReportDataObject;

namespace tornevo.Core.ORM.ListViews
{
    public class ListView
    {
        public DataEntityEnum DataEntity { get; set; }
        public string Name { get; set; }
        public Func<ResultItem> ModuleAccessCheck {get;set;}
        public bool IsGlobal {get;set;}
        /// <summary>
        /// Only prefixes the current Name, so Name "Totals" gives "SalesTotals"; a null Name gives
        /// just "Sales".
        /// </summary>
        public string SalesName { get { return "Sales" + Name; } }
        public string PurchasesNames { get { return "Purchases" + Name; } }
        public string[] Columns { get; set; }
        public string[] HiddenCollumns { get; set; }
        public string[] SalesColumns { get; set; }
        public string[] PurchasesColumns { get; set; }

        public bool UseFullNameForColumnCaptions { get; set; }
        public Dictionary<string, FieldView> Fields { get; set; }

        public GridTypeEnum DefaultGridType { get; set; }
        public bool GridEnabled { get; set; }
        public bool PivotEnabled { get; set; }
        public OptItems[] OptionItemsFilters { get; set; }
        public bool IncludeDispatchDocuments { get; set; }
        public bool CanBeSaved { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool HideGroupPanel { get; set; }
        public bool GroupRowMergeColumns { get; set; }
        public bool GroupFormatOnlyDisplayText { get; set; }
        public bool HideColumnHeaders { get; set; }
        public UserConfirmEnum UserConfirm { get; set; }
        public bool DisableGridSorting { get; set; }
        /// <summary>
        /// Stored only through DisableGridFilteringDefault: setting true stores Yes and false
        /// stores No, and reading is true only for Yes.
        /// </summary>
        public bool DisableGridFiltering { private get { return DisableGridFilteringDefault == DisableEnum.Yes; } set { DisableGridFilteringDefault = value ? DisableEnum.Yes : DisableEnum.No; } }
        public bool DisableGridGrouping { get; set; }
        public DisableEnum DisableGridFilteringDefault { get; set; }
        public bool DisableCellHightlight { get; set; }
        public bool ShowFindPanel { get; set; }
        public bool EnableMasterDetail { get; set; }

        public CommonGridStyle GridStyle { get; set; }
        public RowSelectionKind EnableRowSelection { get; set; }

        public bool IsMultiRowSelection => EnableRowSelection == RowSelectionKind.MultiRow;
        public bool IsSingleRowSelection => EnableRowSelection == RowSelectionKind.SingleRow;
        public ObservableCollection<int> SelectedObjectCodes { get; set; }
        public EditabilityState EditabilityState { get; set; }
        public bool AddDeleteState {get;set;}
        public bool HideButtonOnHover { get; set; }
        public virtual Tuple<string, bool>[] DefaultProperties { get; set; }
        /// <summary>
        /// Static, so one array is shared by every ListView; changing an element affects all views.
        /// </summary>
        public static Tuple<string, bool>[] DefaultGridProperties = new Tuple<string, bool>[]
        {
            new Tuple<string,bool>("PivotRowGrandTotals",true),
            new Tuple<string, bool>("PivotRowTotals",true)
        };
        public bool HideTotalsRibbonGroups { get; set; }
        /// <summary>
        /// Starts as an empty array rather than null, so callers can enumerate it without a null
        /// check.
        /// </summary>
        public string[] RibbonGroups = new string[] { };
        public ListView()
        {
            // Virtual call from the constructor: an override runs before derived constructors have
            // set their own state.
            InitResult = ValidateInit();
            // Assigned after ValidateInit, so an override of ValidateInit still sees null here.
            NameForColumnCaptions = "Report";
        }
        public Result InitResult
        {
            get; private set;
        }
        public string NameForColumnCaptions { get; set; }

        /// <summary>
        /// Scans the pairs instead of using the key lookup; a missing name yields null, and a null
        /// Fields throws.
        /// </summary>
        protected FieldView GetFieldByName(string fieldName) => Fields.FirstOrDefault(x => x.Key == fieldName).Value;

        protected virtual Result ValidateInit()
        {
            Result r = new Result();
            return r;
        }
        public virtual string GetReportTitle()
        {
            return Name;
        }
        public virtual bool ChecksBeforeLoading()
        {
            return true;
        }
        /// <summary>
        /// The base version ignores the dict argument and builds a ReportDataObject from the row
        /// and joined custom values only.
        /// </summary>
        public virtual ITimeValue CreateDataObject(DataRow d, Dict[] custom, Dict dict) => new ReportDataObject(d, custom);
        /// <summary>
        /// The base returns null rather than a Result, so callers must allow for a null result.
        /// </summary>
        public virtual Result<int[]> CheckAllRowsForSelection((int, ORMObject)[] selectedrows)
        {
            return null;
        }
        public virtual Result AllowEnabledRowSelection(ORMObject obj,bool issingeselection = true,bool askifnotrequired = false,bool allowifnotrequired = false,bool forTooltip = false)
        {
            return null;
        }
        protected IEnumerable<T> FilterData<T>(IEnumerable<ITimeValue> data) where T: ORMObject
        {
            IEnumerable<T> result = null;
            // A null OptionItemsFilters counts as the option being absent, so data passes through
            // unchanged by FilterCancelled.
            if (OptionItemsFilters?.Contains(OptItems.Reports_IncludeCancelledInvoices) ?? false)
            {
                result = FilterCancelled(data).Cast<T>();
            }
            else
            {
                 // Cast is deferred: an element that is not a T throws only when the sequence is
                 // enumerated.
                 result = data.Cast<T>();
            }
            // Only Item views get the dispatch-document pass, driven by IncludeDispatchDocuments;
            // the sequence is cast back to ITimeValue for it and then to T.
            if(DataEntity==DataEntityEnum.Item) result = FilterDispatchDocuments(result.Cast<ITimeValue>(), IncludeDispatchDocuments).Cast<T>();
            return result;
        }
        public virtual object CreateBindingList(IEnumerable<ITimeValue> data)
        {
            var transformed = FilterData<ReportDataObject>(data);
            // ToList is where the deferred filters and casts actually run.
            return new BindingList<ReportDataObject>(transformed.ToList());
        }
        public virtual object DetailViewDatasource(int rowHandle, int relationIndex)
        {
            return null;
        }
        public virtual dynamic GetData(DateTime? from, DateTime? to, Nullable<ActivityEnum> activity)
        {
            return null;
        }
        /// <summary>
        /// Passes this as the report, so PrepareResult uses this view's DataEntity and its
        /// CreateDataObject override.
        /// </summary>
        public IEnumerable<ITimeValue> Refresh(DateTime? from, DateTime? to, ActivityEnum activity)
        {
            return PrepareResult(GetData(from, to, activity), this, activity);
        }

        public static IEnumerable<ITimeValue> PrepareResult(dynamic tbl, ListView report, ActivityEnum activity, DataEntityEnum? datatype=default)
        {
            List<ITimeValue> result = new List<ITimeValue>();
            // A non-null report's DataEntity takes precedence; datatype is used only when report
            // is null.
            var dataentity = report != null ? report.DataEntity as DataEntityEnum? : datatype;
            int invi_type; // Label invoice_type with name
            // Rewrites the passed rows in place: each row's invi_type, when present and a boxed
            // int, sets vouchertype, or InvoiceVouchertypeForCustomer when vouchertype is missing;
            // null or DBNull values are skipped.
            if (tbl is DataRow[] && (tbl as DataRow[]).Count() != 0)
            {
                foreach (DataRow r in tbl as DataRow[])
                {
                    if (r.Table.Columns.Contains("invi_type") && r["invi_type"] is int)
                    {
                        invi_type = (int)r["invi_type"];
                        if (r.Table.Columns.Contains("vouchertype"))
                        {
                            r["vouchertype"]=VoucherType.GetDisplayName(invi_type,false);
                        }
                        else if (r.Table.Columns.Contains("InvoiceVouchertypeForCustomer"))
                        {
                            r["InvoiceVouchertypeForCustomer"] = VoucherType.GetDisplayName(invi_type, false);
                        }
                    }                        
                }
            }
            // A null table returns the empty list.
            if (tbl != null)
            {
                CustomFieldValues[] customvalues = null;
                string custom_join_pcode = null;
                // Item and Invoice views both load Invoice custom fields joined on invi_code; any
                // other entity leaves customvalues null and no join happens.
                if (dataentity == DataEntityEnum.Item)
                {
                    customvalues = CustomFields.BatchLoad<Invoice>(tbl);
                    custom_join_pcode = "invi_code";
                }
                else if(dataentity == DataEntityEnum.Invoice)
                {
                    customvalues = CustomFields.BatchLoad<Invoice>(tbl);
                    custom_join_pcode = "invi_code";
                }
                // With no report, nothing is converted and the empty list is returned.
                if (report != null)
                {
                    Dict[] customvaluesDict = customvalues?.SelectToArray(x => x.ToDict());
                    // When custom values were loaded, every row must hold an int invi_code or the
                    // cast throws; DataRow input passes a null dict, Dict input passes a null
                    // DataRow.
                    if (tbl is DataRow[]) result = (tbl as DataRow[]).Select(p => report.CreateDataObject(p, customvaluesDict == null ? null : ORMObject.JoinCustomFields(customvaluesDict, (int)p[custom_join_pcode]), null)).ToList();
                    else if (tbl is Dict[]) result = (tbl as Dict[]).Select(p => report.CreateDataObject(null, customvaluesDict == null ? null : ORMObject.JoinCustomFields(customvaluesDict, (int)(p as Dictionary<string, object>)[custom_join_pcode]), p)).ToList();
                    else if (dataentity == DataEntityEnum.GeneralAccounts) result.ForEach(p => (p as GeneralAccountsDataObject).SetAccountCode());
                    else return tbl;
                }
            }
            else return result;
            return result;
        }
        public bool IsEditable()
        {            
            // Every state except Immutable counts as editable.
            return EditabilityState != EditabilityState.Immutable;
        }
        
    }
}
