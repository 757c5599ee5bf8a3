/*
 * Hosts the reports module, which shows report data either as a table grid or as a pivot grid,
 * switched through ribbon buttons. The constructor builds the report list views, keeps those whose
 * initialisation finished and merges their field settings into the shared fields dictionary. On
 * first show, ShowModule creates the ribbon buttons and the date bar editors, then opens the
 * selected navigation item through ShowData. ShowData picks a report or a hard-coded column set
 * from the item's key, sets Activity, DataType and gridcolumns, and calls ReloadGrid, which
 * rebuilds the active view through SetupTableGrid or SetupPivotColumns; both get their rows from
 * GetData. Book views use fixed column sets A, B or C and pivot display handlers that blank zeros,
 * drop empty total columns and relabel totals. Date edits reload through date_EditValueChanged,
 * which is detached while code changes the dates and reattached afterwards.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Docs.Model;
using DevExpress.MailClient.Win;
using DevExpress.Pdf;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Helpers;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraNavBar;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPivotGrid.Customization;
using alneria.Connectivity;
using DaltaVio;
using DaltaVio.DX.Controls;
using DaltaVio.DX.Forms;
using DaltaVio.DX.Modules;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.Monitoring;
using tornevo.Core.Model.Executor;
using tornevo.Core.ORM.Model;
using DaltaVio.Properties;
using tornevo.Core.ORM;
using DaltaVio.DX.Controls.DXGrid;
using tornevo.Core.ORM.ListViews;
using static tornevo.Core.Configuration2;
using ReportParameter = DevExpress.XtraReports.Parameters.Parameter;
using ListView = tornevo.Core.ORM.ListViews.ListView;
using DaltaVio.DX.Modules.Reports;
using DevExpress.Office.Model;
using System.Diagnostics;

using DevExpress.Utils.Behaviors;
using DevExpress.XtraEditors.Helpers;
using DevExpress.XtraEditors.Internal;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Internal;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Blending;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraScheduler;
using System.ComponentModel;
using DevExpress.XtraPrinting;
using DevExpress.Printing.Native;
using System.Net.Http;
using DevExpress.XtraEditors.Repository.Native;
using DevExpress.XtraPivotGrid.Data;
using DevExpress.XtraPivotGrid.ViewInfo;

#endregion

namespace DaltaVio.DX.Modules.Reports
{
    /// <summary>
    /// Report module control with one grid and one pivot control. State shared across its methods:
    /// gridtype (which view is active), DataType (which data entity is loaded), gridcolumns (which
    /// columns are built), Listview (the report whose Name, SalesName or PurchasesNames matched the
    /// key of the last navigation item) and the date editors dFrom and dTo.
    /// </summary>
    public class ucPivotGrid : CollectionView_UI<BaseDataObject>
    {
        public static bool ENABLEMYDATA { get; set; }
        /// <summary>
        /// Reports from availablereports whose InitResult.Finished is true. Lookups by DataEntity,
        /// Name, SalesName or PurchasesNames run against this array, and FirstOrDefault returns the
        /// earliest match.
        /// </summary>
        ListView[] reports
        {
            set;get;
        }
        /// <summary>
        /// Null when Listview is null or does not implement IListView_UI, so callers test it before
        /// use.
        /// </summary>
        IListView_UI IListview_UI => Listview as IListView_UI;

        public override string ModuleName
        {
            get { return Resources.ReportsName; }
        }

        /// <summary>
        /// Alias for the table grid control that the layout places in lciGridControl.
        /// </summary>
        DevExpress.XtraGrid.GridControl gridControl
        {
            get { return this.gridControl1; }
            
        }

        /// <summary>
        /// Every report list view the module knows of, built once in the constructor. The reports
        /// property holds the filtered subset.
        /// </summary>
        private ListView[] availablereports;
        /// <summary>
        /// Column set for the SalesItemsReport and PurchasesItemsReport navigation keys (FlatReport
        /// data). The constructor also sets it as the starting column set.
        /// </summary>
        private string[] gridcolumns_items = new[]{
            "FullDatetime", "Year","Quarter", "Month", "InvoiceShortName", "InvoiceVouchertype", "SeriesName", "InvoiceCode", "Customer", "CustomerAFM", "CountryForVat", "CustomerArea", "ShippingPurpose",
            "ItemLevel2","ItemLevel3","ItemCode", "Item", "Item_invoice",
            "ItemQuantity", "ItemUnitMeasurement","ItemUnitValue", "ItemValueBeforeFPA", "ItemDiscount", "ItemFPAWithCountry", "ItemTotalTax", "ItemValueAfterFPA",
            "ItemWithheldPercentCategoryValue", "ItemWithheldAmount",
            "ItemFeesPercentCategoryValue", "ItemFeesAmount", "ItemFeesVatAmount",
            "ItemOtherTaxesPercentCategoryValue", "ItemOtherTaxesAmount", "ItemOtherTaxesVatAmount",
            "ItemStampDutyPercentCategoryValue", "ItemStampDutyAmount", "ItemDeductionsAmount",
            "InvoiceSalesPerson", "RelativeInitInvoiceShortName", "RelativeOtherInvoiceShortName"

        };

        /// <summary>
        /// Passed as HiddenCollumns to the FlatReport list view in the constructor, so these item
        /// columns start hidden in that report's table grid.
        /// </summary>
        private static string[] gridcolumns_items_hidden = new[] { "CustomerArea", "ShippingPurpose", "ItemWithheldPercentCategoryValue",
            "ItemFeesPercentCategoryValue","ItemOtherTaxesPercentCategoryValue",
            "ItemStampDutyPercentCategoryValue","RelativeInitInvoiceShortName",
            "RelativeOtherInvoiceShortName",
            "InvoiceVouchertype","SeriesName","InvoiceCode" , "Customer", "CustomerAFM", "CountryForVat", "InvoiceSalesPerson",  "ItemFeesVatAmount", "ItemOtherTaxesVatAmount" };
        /// <summary>
        /// Sales book view C: the widest book layout. Next to the A and B fields it adds customer
        /// tax number, item level 3, fees, other taxes, stamp duty, withheld and deduction amounts.
        /// Selected when the pivotbookc button is down.
        /// </summary>
        private string[] gridcolumns_books_C_Sales = new[]{
            "MonthBook", "PeriodBook",  "FullDatetimePivot", "InvoiceCodeBookPivot", "CustomerBookPivot","CustomerAFMBookPivot", "ItemLevel2BookPivot", "ItemLevel3BookPivot", "RetailTypeBookPivot",
        "ItemCode", "ItemBook", "ItemValueBeforeFPABookPivot",
            "ItemFeesAmountBookPivot", "ItemFeesVatAmountBookPivot",
            "ItemOtherTaxesAmountBookPivot", "ItemOtherTaxesVatAmountBookPivot",
            "ItemStampDutyAmountBookPivot","ItemWithheldAmountBookPivot","ItemDeductionsAmountBookPivot",
            "ItemFPABookPivot","ItemTotalTaxBookPivot",
            "TaxOtherCountry",
            "TaxTotal0BookPivot", "TaxTotal1BookPivot", "TaxTotal1bBookPivot", "TaxTotal2BookPivot", "TaxTotal3BookPivot", "TaxTotal3bBookPivot",
            "TaxTotalR1BookPivot", "TaxTotalR1bBookPivot", "TaxTotalR2BookPivot", "TaxTotalR3BookPivot", "TaxTotalR3bBookPivot" };
        /// <summary>
        /// Purchases book view C. It matches the sales one, but has no retail type column and uses
        /// the purchases VAT-rate column ItemFPABookCPivotPurchases.
        /// </summary>
        private string[] gridcolumns_books_C_Purchases = new[]{
            "MonthBook", "PeriodBook",  "FullDatetimePivot", "InvoiceCodeBookPivot", "CustomerBookPivot","CustomerAFMBookPivot", "ItemLevel2BookPivot", "ItemLevel3BookPivot",
        "ItemCode", "ItemBook", "ItemValueBeforeFPABookPivot",
            "ItemFPABookCPivotPurchases",

            "ItemFeesAmountBookPivot", "ItemFeesVatAmountBookPivot",
            "ItemOtherTaxesAmountBookPivot", "ItemOtherTaxesVatAmountBookPivot",
            "ItemStampDutyAmountBookPivot","ItemWithheldAmountBookPivot","ItemDeductionsAmountBookPivot",
            "ItemTotalTaxBookPivot",
            "TaxTotal0BookPivot", "TaxTotal1BookPivot", "TaxTotal1bBookPivot", "TaxTotal2BookPivot", "TaxTotal3BookPivot", "TaxTotal3bBookPivot",
            "TaxTotalR1BookPivot", "TaxTotalR1bBookPivot", "TaxTotalR2BookPivot", "TaxTotalR3BookPivot", "TaxTotalR3bBookPivot" };
        /// <summary>
        /// Purchases book view A: compact item level, one tax total, and the total of tax not
        /// belonging to the owner. View A is the default, because ShowModule presses pivotbooka.
        /// </summary>
        private string[] gridcolumns_books_A_Purchases = new[]{
            "MonthBook", "PeriodBook",  "FullDatetimePivot", "InvoiceCodeBookPivot", "CustomerBookPivot","ItemLevel2BookPivotCompact",
        "ItemCode", "ItemBook", "ItemValueBeforeFPABookPivot","ItemFPABookPivotPurchases","TaxTotalBookPivot",
            "TaxTotalBookPivot_OtherThanOwner"
            };
        /// <summary>
        /// Sales book view A: the same shape as purchases A, plus the retail type column and the
        /// sales VAT-rate field.
        /// </summary>
        private string[] gridcolumns_books_A_Sales = new[]{
            "MonthBook", "PeriodBook",  "FullDatetimePivot", "InvoiceCodeBookPivot", "CustomerBookPivot","ItemLevel2BookPivot","RetailTypeBookPivot",
        "ItemCode", "ItemBook", "ItemValueBeforeFPABookPivot","ItemFPABookPivot",
            "TaxTotalBookPivot",
            "TaxTotalBookPivot_OtherThanOwner"};
        /// <summary>
        /// Purchases book view B: view A's columns with the single tax total replaced by one column
        /// per tax rate group.
        /// </summary>
        private string[] gridcolumns_books_B_Purchases = new[]{
            "MonthBook", "PeriodBook",  "FullDatetimePivot", "InvoiceCodeBookPivot", "CustomerBookPivot", "ItemLevel2BookPivotCompact",
        "ItemCode", "ItemBook", "ItemValueBeforeFPABookPivot","ItemFPABookPivotPurchases",
            "TaxTotal0BookPivot", "TaxTotal1BookPivot", "TaxTotal1bBookPivot", "TaxTotal2BookPivot", "TaxTotal3BookPivot", "TaxTotal3bBookPivot",
            "TaxTotalR1BookPivot", "TaxTotalR1bBookPivot", "TaxTotalR2BookPivot", "TaxTotalR3BookPivot", "TaxTotalR3bBookPivot" };
        /// <summary>
        /// Sales book view B: per-rate tax columns as in purchases B, plus retail type and
        /// TaxOtherCountry.
        /// </summary>
        private string[] gridcolumns_books_B_Sales = new[]{
            "MonthBook", "PeriodBook",  "FullDatetimePivot", "InvoiceCodeBookPivot", "CustomerBookPivot","ItemLevel2BookPivot","RetailTypeBookPivot",
        "ItemCode", "ItemBook", "ItemValueBeforeFPABookPivot","ItemFPABookPivot","TaxOtherCountry",
			"TaxTotal0BookPivot", "TaxTotal1BookPivot", "TaxTotal1bBookPivot", "TaxTotal2BookPivot", "TaxTotal3BookPivot", "TaxTotal3bBookPivot",
            "TaxTotalR1BookPivot", "TaxTotalR1bBookPivot", "TaxTotalR2BookPivot", "TaxTotalR3BookPivot", "TaxTotalR3bBookPivot" };

        /// <summary>
        /// Column names for a customer ledger layout: date parts, customer, voucher type, manual
        /// flag, debit, credit and invoice total.
        /// </summary>
        private string[] gridcolumns2 = new[]{
            "FullDatetime", "Year", "Month", "CustomerForCustomer", "InvoiceVouchertypeForCustomer", "InvoiceManual",
            "Debit", "Credit", "InvoiceTotal"

        };

        /// <summary>
        /// Numeric editor with currency mask "c". CreateRepositories configures it, and the
        /// cell-edit handlers assign it to fimoney-formatted fields.
        /// </summary>
        private RepositoryItemTextEdit ri_currency = new RepositoryItemTextEdit();
        /// <summary>
        /// Helper that links the dFrom and dTo bar editors with rangeControl. ShowModule sets its
        /// BarStart and BarEnd, and item_LinkClicked rebinds them again.
        /// </summary>
        private ucDateRange daterange;
        /// <summary>
        /// Date bar editors fetched on the first ShowModule. They stay null before that, and most
        /// methods below dereference them without a check, so they need ShowModule to have run.
        /// </summary>
        BarEditItem dFrom = null, dTo = null;
        /// <summary>
        /// Backing field of GridType. The toggle methods read it directly to decide whether the
        /// table grid or the pivot is affected.
        /// </summary>
        private GridTypeEnum gridtype = GridTypeEnum.Grid;

        private decimal customsum;
        
        /// <summary>
        /// Focused row handle per DataType. ReloadGrid writes the entry for the current DataType
        /// before rebuilding and reads it back afterwards, so the key always exists when read.
        /// </summary>
        private Dictionary<DataEntityEnum, int> LastRowHandle = new Dictionary<DataEntityEnum, int>();

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraCharts.ChartControl chartControl1;
        private DevExpress.XtraLayout.LayoutControlItem lciChart;
        private DevExpress.XtraLayout.LayoutControlItem lciGridControl;
        private DevExpress.XtraEditors.PanelControl customizationPanel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.RangeControl rangeControl;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;

        /// <summary>
        /// Builds the control, the report catalogue and the field settings, then sets
        /// FlatReport/Sales as the starting state. Nav items, ribbon buttons and the date editors
        /// are created later, in InitModule and ShowModule.
        /// </summary>
        public ucPivotGrid()
        {
            WithoutAnimation = true;
            InitializeComponent();

            // The order matters: later lookups by DataEntity use FirstOrDefault, so when two
            // entries share a DataEntity the earlier one wins. The two generic ListView_UI entries
            // serve FlatReport (grid and pivot) and Book (pivot only), and have no dedicated
            // class.
            this.availablereports = new ListView[]{ 
                new GeneralAccountsReport01(),
                new Modules.Reports.CashierReport(),
                new CustomerBalancesReport(),
                new AppointmentsReport_UI(),
                new InvoiceDocReport(DataEntityEnum.InventoryItemLifetimeReport),
                new InvoiceDocFromOtherReport(),
                new ListView_UI<ReportDataObject>(){DataEntity = DataEntityEnum.FlatReport, GridEnabled = true, PivotEnabled = true, HiddenCollumns = gridcolumns_items_hidden, OptionItemsFilters = new OptItems[]{OptItems.Reports_IncludeCancelledInvoices}},
                new InvoicesReport_UI(),
                new InvoiceVATReport_UI(),
                new ListView_UI<ReportDataObject>(){DataEntity = DataEntityEnum.Book, GridEnabled = false, PivotEnabled = true, OptionItemsFilters = new OptItems[]{OptItems.Reports_IncludeCancelledInvoices}},
                new InventoryItems_UI(),
                new InventoryItemsCons_UI(),
            };
            
            // Reports whose initialisation did not finish are left out, so their navigation keys
            // fall through to the hard-coded branches of ShowData or match nothing.
            reports = availablereports.Where(x => x.InitResult.Finished).ToArray();
            // Each IListView_UI report gets an OnReload subscription, so a reload raised by the
            // report rebuilds whichever view this module shows.
            reports.ToList().ForEach(p =>
            {
                if (p is IListView_UI) (p as IListView_UI).OnReload += delegate { ReloadGrid(); };
            });

            chartControl1.CrosshairOptions.ShowArgumentLine = false;

            // Per-field display settings keyed by field name. A PivotFieldView with a PivotArea
            // places the field in that pivot area. ExcludeColumn CellsOnly hides cell values but
            // keeps totals, and All hides totals but keeps values. A negative FixedWidth collapses
            // the field to zero width, LineCount sets header lines, and GroupFooter adds a sum
            // footer in the table grid. Fields absent from the dictionary are still built, as
            // hidden filter fields.
            fields = new()

            {
                ["InvoiceNet"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null), PivotArea = PivotArea.DataArea },
                ["InvoiceTotalTax"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },
                ["InvoiceNetTotalTax"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null), PivotArea = PivotArea.DataArea },
                ["InvoiceTotalDiscount"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },
                ["InvoiceValueAfterFPA"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null), PivotArea = PivotArea.DataArea },
                ["FullDatetime"] = new FieldView() { FormatInfo = tornevo.Core.Field.dateonly },
                ["InvoiceTotal"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },
                ["InvoiceWithheldAmount"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },
                ["InvoiceExtraAmount"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },
                ["InvoiceFeesAmount"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },
                ["InvoiceExtraVatAmount"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },
                ["InvoiceOtherTaxesAmount"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },
                ["InvoiceStampDutyAmount"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },
                ["InvoiceDeductionsAmount"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },

                ["PeriodBook"] = new RowPivotFieldView() { FixedWidth = -1 ,},
                ["MonthBook"] = new RowPivotFieldView() { FixedWidth = -1 },

                ["FullDatetimePivot"] = new RowPivotFieldView(){ BestFit=true,FormatInfo=tornevo.Core.Field.dateonly, ExcludeColumn = ExcludeColumnEnum.All },
                ["InvoiceVouchertypeShortBookPivot"] = new RowPivotFieldView(){ ExcludeColumn =  ExcludeColumnEnum.All},
                ["InvoiceCodeBookPivot"] = new RowPivotFieldView(){BestFit=true,HAligh = tornevo.Core.API.Utils.HAlign.Right,ExcludeColumn =  ExcludeColumnEnum.All},
                ["CustomerBookPivot"] = new RowPivotFieldView(){BestFit=true,ExcludeColumn =  ExcludeColumnEnum.All},
                ["CustomerAFMBookPivot"] = new RowPivotFieldView(){BestFit=true,HAligh = tornevo.Core.API.Utils.HAlign.Right,ExcludeColumn =  ExcludeColumnEnum.All},

                ["ItemValueBeforeFPABookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, ExcludeColumn = ExcludeColumnEnum.All,PivotArea = PivotArea.DataArea },

                ["TaxTotalBookPivot_OtherThanOwner"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },
                ["TaxTotalBookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },

                ["TaxOtherCountry"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },

                ["TaxTotal0BookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },
                ["TaxTotal1BookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },
                ["TaxTotal1bBookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },
                ["TaxTotal2BookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },
                ["TaxTotal3BookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },
                ["TaxTotal3bBookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },

                ["TaxTotalR1BookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },
                ["TaxTotalR1bBookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },
                ["TaxTotalR2BookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },
                ["TaxTotalR3BookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },
                ["TaxTotalR3bBookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },


                ["ItemWithheldAmountBookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },
                ["ItemFeesAmountBookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },
                ["ItemFeesVatAmountBookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },

                ["ItemOtherTaxesAmountBookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },
                ["ItemOtherTaxesVatAmountBookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },

                ["ItemStampDutyAmountBookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },
                ["ItemDeductionsAmountBookPivot"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, PivotArea = PivotArea.DataArea, GroupFooter = new(SummaryItemType.Sum, null), ExcludeColumn = ExcludeColumnEnum.CellsOnly },

                ["ItemLevel2BookPivot"] = new ColumnRowPivotFieldView() { LineCount = 2 },
                ["ItemLevel3BookPivot"] = new ColumnRowPivotFieldView() { LineCount = 2 },
                ["ItemLevel2BookPivotCompact"] = new ColumnRowPivotFieldView() { LineCount = 2 },
                ["ItemLevel3BookPivotCompact"] = new ColumnRowPivotFieldView() { LineCount = 2 },

                ["RetailTypeBookPivot"] = new ColumnRowPivotFieldView() { },

                ["ItemFPABookPivot"] = new ColumnRowPivotFieldView() { FormatInfo = tornevo.Core.Field.percentage1 },
                ["ItemFPABookPivotPurchases"] = new ColumnRowPivotFieldView() { LineCount = 2 },
                ["ItemFPABookCPivotPurchases"] = new ColumnRowPivotFieldView() { LineCount = 2 },

                ["CustomerForInvoices"] = new RowPivotFieldView() { },

                ["ItemFPA"] = new FieldView() { FormatInfo = tornevo.Core.Field.percentage1 },
                ["ItemValueBeforeFPA"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null), PivotArea = PivotArea.DataArea },
                ["ItemUnitValue"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.decimaltwo_five , PivotArea = PivotArea.FilterArea},
                ["ItemTotalTax"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },
                ["ItemValueAfterFPA"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },

                ["ItemDiscount"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.percentage2, PivotArea = PivotArea.FilterArea },
                ["ItemQuantity"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.decimalone_five, GroupFooter = new(SummaryItemType.Sum, null), PivotArea = PivotArea.DataArea },

                ["ItemWithheldPercentCategoryValue"] = new FieldView() { FormatInfo = tornevo.Core.Field.percentage1 },

                ["ItemFeesPercentCategoryValue"] = new FieldView() { FormatInfo = tornevo.Core.Field.percentage1 },
                ["ItemOtherTaxesPercentCategoryValue"] = new FieldView() { FormatInfo = tornevo.Core.Field.percentage1 },
                ["ItemStampDutyPercentCategoryValue"] = new FieldView() { FormatInfo = tornevo.Core.Field.percentage1 },
                ["ItemWithheldAmount"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },
                ["ItemFeesAmount"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },
                ["ItemFeesVatAmount"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },

                ["ItemOtherTaxesAmount"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },
                ["ItemOtherTaxesVatAmount"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },

                ["ItemStampDutyAmount"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },
                ["ItemDeductionsAmount"] = new FieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null) },

                ["Year"] = new ColumnRowPivotFieldView() { GridInvisible = true },
                ["Quarter"] = new ColumnRowPivotFieldView() { GridInvisible = true },
                ["Month"] = new ColumnRowPivotFieldView() { GridInvisible = true },

                ["Item"] = new RowPivotFieldView() { },
                ["Item_invoice"] = new RowPivotFieldView() { HideColumn=true },

                ["InvoiceShortName"] = new RowPivotFieldView() { HideColumn = true },

                ["RelativeInitInvoiceShortName"] = new FieldView() { HideColumn=true },
                ["RelativeOtherInvoiceShortName"] = new FieldView() { HideColumn=true},

                ["InvoiceVouchertype"] = new FieldView() { BestFit = false },

                ["CustomerForCustomer"] = new RowPivotFieldView() {GridGroupIndex=0 },
                ["CustomerAFM"] = new FieldView() { HAligh = tornevo.Core.API.Utils.HAlign.Right },
                ["CustomerArea"] = new FieldView() {  },
                ["ShippingPurpose"] = new FieldView() {  },

                ["Debit"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null), PivotArea = PivotArea.DataArea },
                ["Credit"] = new PivotFieldView() { FormatInfo = tornevo.Core.Field.fimoney, GroupFooter = new(SummaryItemType.Sum, null), PivotArea = PivotArea.DataArea }
            };


            // Report-specific settings override the defaults above. Because the indexer assigns, a
            // later report in the array replaces an earlier report's entry for the same key.
            reports.ToList().ForEach(p =>
            {
                if (p.Fields != null) foreach (var f in p.Fields) fields[f.Key] = f.Value;
            });





            // Starting state before any navigation item is opened. ShowData replaces all three
            // values.
            Activity = ActivityEnum.Sales;
            this.gridcolumns = gridcolumns_items;
            this.DataType = DataEntityEnum.FlatReport;
            // layoutControlItem3 hosts the pivot. It stays hidden until SetupPivotColumns makes it
            // visible.
            this.layoutControlItem3.Visibility = LayoutVisibility.Never;

            
            // Pivot printouts leave out every header area, so only field values and cells are
            // printed.
            pivotGridControl1.OptionsPrint.PrintColumnHeaders =
            pivotGridControl1.OptionsPrint.PrintRowHeaders =
            pivotGridControl1.OptionsPrint.PrintFilterHeaders =
            pivotGridControl1.OptionsPrint.PrintDataHeaders = DevExpress.Utils.DefaultBoolean.False;
            // Any move of a field between areas recomputes row-field widths through the handler
            // further down.
            pivotGridControl1.FieldAreaIndexChanged += new DevExpress.XtraPivotGrid.PivotFieldEventHandler(this.pivotGridControl1_FieldAreaIndexChanged);
            
            
            // Makes saved pivot layouts include every field option and appearance. SavePivot,
            // LoadPivot and the presenter's layout restore depend on that.
            pivotGridControl1.OptionsLayout.Columns.StoreAllOptions =
            pivotGridControl1.OptionsLayout.Columns.StoreAppearance =
            pivotGridControl1.OptionsLayout.StoreAllOptions =
            pivotGridControl1.OptionsLayout.StoreAppearance =
            pivotGridControl1.OptionsLayout.StoreLayoutOptions = true;


            // Applies the shared grid options to the main table view.
            MetaData.PrepareGridView(gridControl.MainView as GridView, GridOptions.All, false, true);
            // Module = this lets the date-range helper reach back to this module.
            daterange = new ucDateRange { Module = this };
            DisableHeaderAreaContextMenu();
            // Needs gridControl to exist, so it runs after InitializeComponent.
            CreateRepositories();

        }

        /// <summary>
        /// Hides the ribbon group named "rpgMYF". Called once, on the first ShowModule.
        /// </summary>
        void HidMYFButtons()
        {
            var group = _Program.mainFormNew.Ribbon.GetGroupByName("rpgMYF");
            group.Visible = false;
        }

        /// <summary>
        /// Recomputes reports with the same filter the constructor uses.
        /// </summary>
        private void AddAllowedReports()
        {
            reports = availablereports.Where(x => x.InitResult.Finished).ToArray();
        }

        /// <summary>
        /// Months are ordered by the MonthInt value of the underlying rows, not by the displayed
        /// Month value. For example, rows with MonthInt 2 and 11 compare as 2 before 11. Other
        /// fields leave Handled false and keep the default order. SetupPivotColumns sets SortMode
        /// Custom on column-area fields, so for those fields only Month gets an ordering from this
        /// handler.
        /// </summary>
        private void pivotGridControl1_CustomFieldSort(object sender, PivotGridCustomFieldSortEventArgs e)
        {
            if (e.Field.FieldName == "Month")
            {
                var month = e.GetListSourceColumnValue(e.ListSourceRowIndex1, "MonthInt");
                var monthB = e.GetListSourceColumnValue(e.ListSourceRowIndex2, "MonthInt");
                e.Result = System.Collections.Comparer.Default.Compare(month, monthB);
                e.Handled = true;
            }

        }

        /// <summary>
        /// The "c" mask is used as display format, so fimoney cells that use this editor show
        /// currency formatting even when not being edited.
        /// </summary>
        private void CreateRepositories()
        {
            ri_currency.Mask.EditMask = "c";
            ri_currency.Mask.MaskType = MaskType.Numeric;
            ri_currency.Mask.UseMaskAsDisplayFormat = true;
            gridControl.RepositoryItems.Add(ri_currency);
        }

        /// <summary>
        /// Builds the navigation entries only at run time, so the designer shows an empty group.
        /// </summary>
        internal override void InitModule(IDXMenuManager manager, object data)
        {
            base.InitModule(manager, data);
            NavBarGroup group = data as NavBarGroup;
            if (!DesignTimeTools.IsDesignMode)
                CreateNavBarItems(group);
        }

        public NavBarGroup CurrentNavBarGroup { get; set; }
        /// <summary>
        /// Fills the navigation group. Each item's Tag carries a ModuleData holding a string key
        /// and a sales flag. ShowData matches that key against report names, or against the
        /// hard-coded keys SalesItemsReport, PurchasesItemsReport, SalesBookReport and
        /// PurchasesBookReport. Separators split the list into related blocks.
        /// </summary>
        void CreateNavBarItems(NavBarGroup group)
        {
            NavBarItemLink currentitem = null;
            // The lifetime block is added only when the inventory lifetime report finished
            // initialising. Its companion "document from other" report is added only if it is also
            // present.
            var posminreports=reports.FirstOrDefault(x => x.DataEntity == DataEntityEnum.InventoryItemLifetimeReport);
            if (posminreports != null)
            {
                AddNavBarItem(group, posminreports.GetReportTitle(),false, null, posminreports.SalesName);
                var lifetimedocumentreport = GetListView(DataEntityEnum.InvoiceDocFromOtherReport);

                if (lifetimedocumentreport != null)
                {
                    var item = AddNavBarItem(group, lifetimedocumentreport.GetReportTitle(), false, null, lifetimedocumentreport.SalesName);
                    item.Item.Enabled = true;
                }
                group.ItemLinks.Add(new NavBarSeparatorItem());
            }
            // The SalesReport link becomes the selected link, because currentitem is still null
            // when it is checked two lines below.
            var salesbook = AddNavBarItem(group, Resource1.SalesReport, true, null, "SalesReport");
            AddNavBarItem(group, Resource1.PurchasesReport, false, null, "PurchasesReport");
            if (currentitem == null) currentitem = salesbook;
            group.ItemLinks.Add(new NavBarSeparatorItem());
            AddNavBarItem(group, Resource1.SalesItemsReport, true, null, "SalesItemsReport");
            AddNavBarItem(group, Resource1.PurchasesItemsReport, false, null, "PurchasesItemsReport");
            group.ItemLinks.Add(new NavBarSeparatorItem());
            AddNavBarItem(group, Resource1.SalesInvoiceVATReport, true, null, "SalesInvoiceVATReport");
            group.ItemLinks.Add(new NavBarSeparatorItem());
            AddNavBarItem(group, Resource1.SalesCustomerBalancesReport, true, null, "SalesCustomerBalancesReport");
            AddNavBarItem(group, Resource1.PurchasesCustomerBalancesReport, false, null, "PurchasesCustomerBalancesReport");
            group.ItemLinks.Add(new NavBarSeparatorItem());
            AddNavBarItem(group, Resource1.InventoryItemsReport, false, null, "SalesInventoryItemsReport");
            AddNavBarItem(group, Resource1.InventoryItemsConsReport, false, null, "SalesInventoryItemsConsReport");
            group.ItemLinks.Add(new NavBarSeparatorItem());
            AddNavBarItem(group, Resource1.AppointmentsReport, false, null, "SalesAppointmentsReport");
            group.ItemLinks.Add(new NavBarSeparatorItem());
            AddNavBarItem(group, Resource1.CashierReport, false, null, "SalesCashierReport");
            group.ItemLinks.Add(new NavBarSeparatorItem());
            AddNavBarItem(group, Resource1.SalesBookReport, true, null, "SalesBookReport");
            AddNavBarItem(group, Resource1.PurchasesBοοkReport, false, null, "PurchasesBookReport");
            group.ItemLinks.Add(new NavBarSeparatorItem());
            AddNavBarItem(group, Resource1.GeneralAccounts, false, null, "SalesGeneralAccountsReport");
            group.ItemLinks.Add(new NavBarSeparatorItem());


            // SelectedLink is read by ShowModule on first show and by date_EditValueChanged, so
            // the group has to be stored before either runs.
            group.SelectedLink = currentitem;
            CurrentNavBarGroup = group;
        }


        /// <summary>
        /// Returns the first finished report with the given DataEntity, or null.
        /// </summary>
        private ListView GetListView(DataEntityEnum dataentity)
        {
            return reports.FirstOrDefault(x => x.DataEntity == dataentity);
        }

        /// <summary>
        /// On first show it creates the metadata, the presenter and the ribbon buttons, initialises
        /// every report, sets the default dates to the current month and opens the selected item.
        /// On later shows it refreshes events and bar items and reloads with the current dates.
        /// Both paths end with exactly one date_EditValueChanged subscription per editor.
        /// SuspendLayout and ResumeLayout bracket the work to avoid repeated navigation-pane
        /// layouts.
        /// </summary>
        internal override void ShowModule(bool firstShow, NavBarGroup group)
        {
            group.NavBar.SuspendLayout();

            base.ShowModule(firstShow, group);
            group.NavBar.OptionsNavPane.NavPaneState = NavPaneState.Expanded;

            if (firstShow)
            {

                // The metadata object owns the ribbon buttons used throughout this class. It has
                // to exist before any GetButtonByName or GetFormButton call, and ReloadGrid does
                // nothing while it is null.
                metadata = new MetaData(new MyUserControl(), OwnerForm);
                metadata.DoGridControlSize(gridControl);

                // One presenter drives both the table grid and the pivot, and this module is its
                // owner.
                ListPresenter = new ListPresenter<BaseDataObject>(gridControl, pivotGridControl1, this);

                BindManualRefreshButton();

                // Buttons registered by name. GridType, GetBarItem, EnableBookRibbonItems and
                // GetSelectedBookView find them later by these names. The three pivotbook buttons
                // share one handler, which tells them apart by Tag.
                metadata.FormButtons.Add(new FormButton("gridbutton", "gridbutton", enabled: true, visible: true, handler: new ItemClickEventHandler(btnGrid_Click), enabledcallback: metadata.Neutral, module: this.GetType()) { DisableIfInReadOnly = false });
                metadata.FormButtons.Add(new FormButton("pivotbutton", "pivotbutton", enabled: true, visible: true, handler: new ItemClickEventHandler(btnPivot_Click), enabledcallback: metadata.Neutral, module: this.GetType()) { DisableIfInReadOnly = false });
                metadata.FormButtons.Add(new FormButton("datefrom", "datefrom", enabled: true, visible: true, handler: null, enabledcallback: DaterangeEnable, module: this.GetType()) { DisableIfInReadOnly = false });
                metadata.FormButtons.Add(new FormButton("dateto", "dateto", enabled: true, visible: true, handler: null, enabledcallback: DaterangeEnable, module: this.GetType()) { DisableIfInReadOnly = false });
                metadata.FormButtons.Add(new FormButton("pivotbooka", "pivotbooka", enabled: true, visible: true, handler: new ItemClickEventHandler(btnPivotBookView_Click), enabledcallback: metadata.AlwaysTrue, module: this.GetType()) { DisableIfInReadOnly = false });
                metadata.FormButtons.Add(new FormButton("pivotbookb", "pivotbookb", enabled: true, visible: true, handler: new ItemClickEventHandler(btnPivotBookView_Click), enabledcallback: metadata.AlwaysTrue, module: this.GetType()) { DisableIfInReadOnly = false });
                metadata.FormButtons.Add(new FormButton("pivotbookc", "pivotbookc", enabled: true, visible: true, handler: new ItemClickEventHandler(btnPivotBookView_Click), enabledcallback: metadata.AlwaysTrue, module: this.GetType()) { DisableIfInReadOnly = false });
                metadata.FormButtons.Add(new FormButton("reportpreview", "reportpreview", enabled: true, visible: true, handler: new ItemClickEventHandler(btnExport_Click), enabledcallback: metadata.AlwaysTrue, module: this.GetType()) { DisableIfInReadOnly = false });




                
                // Each report is initialised with the metadata and both controls. The cast result
                // is used directly, so every entry in reports has to implement IListView_UI.
                reports.ToList().ForEach(p => (p as IListView_UI).Init(metadata,gridControl,pivotGridControl1));

                HidMYFButtons();

                ListPresenter.SetEvents(metadata);
                metadata.PrepareBarItems();
                // Binds the includecancelled bar button to the IncludeCancelledInvoices option.
                ListPresenter.SetBarButtonState(metadata, "includecancelled", OptItems.Reports_IncludeCancelledInvoices);

                ((metadata.GetFormButton("pivotbooka") as BarButtonItem)).Down = true;

                // The date editors are taken from the metadata buttons registered above under
                // "datefrom" and "dateto".
                dFrom = (metadata.GetButtonByName("datefrom").control as BarEditItem);
                dTo = (metadata.GetButtonByName("dateto").control as BarEditItem);
                // The default range is the current month: dd is day 1 at 00:00:00, and d2 is one
                // month later minus one second, the month's last day at 23:59:59.
                DateTime dd= new DateTime(tornevo.Core.Configuration.Now.Year, tornevo.Core.Configuration.Now.Month, 1), d2 = new DateTime(tornevo.Core.Configuration.Now.Year, tornevo.Core.Configuration.Now.Month, 1).AddMonths(1).AddSeconds(-1);
                daterange.BarStart = dFrom; daterange.BarEnd = dTo;                
                daterange.BarStart.EditValue = dd;
                daterange.BarEnd.EditValue = d2;
                // Removing before the final += leaves exactly one subscription per editor.
                // Removing a handler that is not subscribed has no effect.
                dFrom.EditValueChanged -= this.date_EditValueChanged;
                dTo.EditValueChanged -= this.date_EditValueChanged;

                // Opens the SalesReport link chosen in CreateNavBarItems while date handlers are
                // detached, so setting the dates above triggers no extra reload.
                ShowData(CurrentNavBarGroup.SelectedLink.Item);
                daterange.RangeControl = rangeControl;
                // ucPivotGrid_Load hides rangeControl, so this only runs if the range control is
                // made visible again.
                if (rangeControl.Visible)  daterange.UpdateData(gridControl.DataSource as IEnumerable<ITimeValue>);
            }
            else
            {
                // Later shows re-attach presenter events and rebuild bar items, because another
                // module may have changed the shared ribbon.
                this.ListPresenter.SetEvents(metadata);
                metadata.PrepareBarItems();
                dFrom.EditValueChanged -= this.date_EditValueChanged;
                dTo.EditValueChanged -= this.date_EditValueChanged;
                daterange.SyncBarItems();
                // Reloads with the current editor dates. The handler returns early unless this
                // control is visible and is the current module.
                date_EditValueChanged(null, null);

                if (Listview is IListView_UI) IListview_UI.InvokeOnReload();
                
            }
            
            // Re-attaches the handlers for user edits after all code-driven date changes are done.
            dFrom.EditValueChanged += this.date_EditValueChanged;
            dTo.EditValueChanged += this.date_EditValueChanged;
            group.NavBar.ResumeLayout();
            Configuration.Out.RestoreCursor();
        }


        /// <summary>
        /// Routes pivot ribbon tags to the toggle methods. Calling a toggle with no argument
        /// inverts the current setting.
        /// </summary>
        protected internal override void ButtonClick(string tag)
        {
            switch (tag)
            {
                case "PivotHeaderArea": ToggleAllHeaderArea(); break;
                case "PivotColumnGrandTotals": ToggleColumnGrandTotals(); break;
                case "PivotColumnTotals": ToggleColumnTotals(); break;
                case "PivotRowGrandTotals": ToggleRowGrandTotals(); break;
                case "PivotRowTotals": ToggleRowTotals(); break;
                case "PivotSave": SavePivot(); break;
                case "PivotLoad": LoadPivot(); break;
            }
            
        }

        /// <summary>
        /// Saves the layout of whichever control gridtype marks as active, as XML. Cancelling the
        /// dialog does nothing.
        /// </summary>
        private void SavePivot()
        {
            var inputdialog = new SaveFileDialog { Filter = "XML files (*.xml)|*.xml", FilterIndex = 1 };
            if (inputdialog.ShowDialog() == DialogResult.OK)
            {
                if (gridtype==GridTypeEnum.Grid) gridView1.SaveLayoutToXml(inputdialog.FileName);
                else pivotGridControl1.SaveLayoutToXml(inputdialog.FileName); 
                
            }
        }


        /// <summary>
        /// Asks for an XML file and restores it into the active control through the overload below.
        /// </summary>
        private void LoadPivot()
        {
            var inputdialog = new OpenFileDialog { Filter = "XML files (*.xml)|*.xml", FilterIndex = 1 };
            if (inputdialog.ShowDialog() == DialogResult.OK)
            {
                LoadPivot(inputdialog.FileName);
            }
        }
        /// <summary>
        /// A path that does not exist is ignored without a message. Otherwise the layout goes into
        /// the table view or the pivot, by gridtype.
        /// </summary>
        private void LoadPivot(string filename)
        {
            if (System.IO.File.Exists(filename))
            {
                if (gridtype==GridTypeEnum.Grid) 
                    gridView1.RestoreLayoutFromXml(filename);
                else pivotGridControl1.RestoreLayoutFromXml(filename);
            }
        }

        /// <summary>
        /// Creates an HTML-enabled navigation item. Its ModuleData tag holds the key and the sales
        /// flag, and every item shares item_LinkClicked.
        /// </summary>
        private NavBarItemLink AddNavBarItem(NavBarGroup group, string caption, bool issales, Image image, object data)
        {
            NavBarItem item = new NavBarItem(caption);
            item.AllowHtmlString = DefaultBoolean.True;
            item.SmallImage = image;
            item.Tag = new ModuleData(data, issales);
            NavBarItemLink link = group.ItemLinks.Add(item);
            item.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.item_LinkClicked);
            return link;
        }

        #region ZIG ZAG
        /// <summary>
        /// Opens the clicked item, then rebinds the date editors. Around the range-control update
        /// it keeps the editor values the user had, with the date handlers detached so restoring
        /// them triggers no reload.
        /// </summary>
        protected override void item_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            bool usesexpiring = false;

            ShowData(e.Link.Item);
            if (!usesexpiring) { InitDateRanges();}

            dFrom.EditValueChanged -= this.date_EditValueChanged;
            dTo.EditValueChanged -= this.date_EditValueChanged;
            // Captured before UpdateData so the values can be written back if the range update
            // changes the editors.
            var fr = dFrom.EditValue;
            var to = dTo.EditValue;
            if (rangeControl.Visible) 
                if (gridtype == GridTypeEnum.Grid) daterange.UpdateData(gridControl.DataSource as IEnumerable<ITimeValue>);
                else daterange.UpdateData(pivotGridControl1.DataSource as IEnumerable<ITimeValue>);

            daterange.BarStart.EditValue = fr;
            daterange.BarEnd.EditValue = to;
            dFrom.EditValueChanged += this.date_EditValueChanged;
            dTo.EditValueChanged += this.date_EditValueChanged;

        }
        #endregion

        /// <summary>
        /// Main dispatch for a navigation item. It resolves a report or a hard-coded key, checks
        /// module access, sets Activity, configures ribbon groups and dates, then loads data. A
        /// denied item shows an error and returns after base.ShowData has run and partName has been
        /// updated, leaving the data view as it was.
        /// </summary>
        protected override void ShowData(NavBarItem item)
        {
            base.ShowData(item);
            this.partName = item.Caption;
            ModuleData data = item.Tag as ModuleData;
            this.ListPresenter.EnableMultiRowSelection(false);
            SetMasterDetail(false, true);
            
            // A report matches when it is global and its Name equals the key, or when its
            // SalesName or PurchasesNames equals the key. Keys such as "SalesItemsReport" only
            // reach the else branch when no report carries that name.
            var report = reports.FirstOrDefault(p=>(p.IsGlobal && p.Name==data.Data.ToString())||p.SalesName == data.Data.ToString() || p.PurchasesNames==data.Data.ToString());
            // Access is denied when the report's ModuleAccessCheck returns a non-null value. Book
            // and general-accounts keys also need particular module areas: the sales book needs
            // FPAReports or Fees, the purchases book needs FPAReports, and general accounts needs
            // Fees.
            if ((report!=null && report.ModuleAccessCheck!=null && report.ModuleAccessCheck()!=null) 
                || (data.Data.ToString() == "SalesBookReport" && !(ModulesAccess.CheckArea(ModulesEnum.FPAReports) || ModulesAccess.CheckArea(ModulesEnum.Fees))) 
                || (data.Data.ToString()=="PurchasesBookReport" && !ModulesAccess.CheckArea(ModulesEnum.FPAReports)) 
                || (data.Data.ToString()=="PurchasesBookReport" && !ModulesAccess.CheckArea(ModulesEnum.FPAReports)) 
                || (data.Data.ToString()=="SalesGeneralAccountsReport" && !ModulesAccess.CheckArea(ModulesEnum.Fees)))
            {
                Configuration.Out.ShowError($"{String.Format(tornevo.Core.API.Resource1.AreasAccess_FeatureIsNotEnabledInProductX, ModulesAccess.GetProductDescription())}{CommonAPI.NEWLINE}{Resource1.Support_ContactUsForModuleUpgrade}");
                return;
            }

            // Activity comes from the key's prefix. "SalesBookReport" gives Sales, and any key not
            // starting with "Sales", such as "PurchasesBookReport", gives Purchases.
            if (data.Data.ToString().StartsWith("Sales")) Activity = ActivityEnum.Sales;
            else Activity = ActivityEnum.Purchases;

            // The ribbon groups are looked up by name on the main form. All four listed are hidden
            // first, then each branch below shows the ones it needs.
            var groupreports = _Program.mainFormNew.Ribbon.GetGroupByName("rpgAreas");
            var grouptotals = _Program.mainFormNew.Ribbon.GetGroupByName("rpgTotals");
            var grouppivotbookview = _Program.mainFormNew.Ribbon.GetGroupByName("rpgPivotBookView");
            var groupfiles = _Program.mainFormNew.Ribbon.GetGroupByName("rbgFiles");
            var groupfilterdata = _Program.mainFormNew.Ribbon.GetGroupByName("rpgFilterData");

            grouppivotbookview.Visible = groupfiles.Visible = grouptotals.Visible = groupreports.Visible = false;

            (daterange.BarStart.Edit as RepositoryItemDateEdit).AllowNullInput = DefaultBoolean.True;
            (daterange.BarEnd.Edit as RepositoryItemDateEdit).AllowNullInput = DefaultBoolean.True;
            // Null is allowed in both date editors so a range can be open-ended. GetData and
            // ConfirmByUser treat a null start as no lower bound and a null end as now.
            daterange.BarEnd.Enabled
            = daterange.BarStart.Enabled = DaterangeEnable(null);

            // Copies the editor dates into DateFrom and DateTo before any loading reads them.
            SetDateRange();

            if (report != null)
            {
                // The report decides the starting view (grid or pivot), the columns and the
                // DataType.
                GridType = report.DefaultGridType;

                this.gridcolumns = report.Columns;
                DataType = report.DataEntity;
                this.Listview = report;
                groupreports.Visible = true;
                grouptotals.Visible = !report.HideTotalsRibbonGroups;

                // Reports implementing IListView_UI reload through InvokeOnReload, and the
                // constructor subscribed their OnReload to ReloadGrid. Any other report reloads
                // directly.
                Init(Listview, Activity, 0);
                if (IListview_UI != null) IListview_UI.InvokeOnReload(); else ReloadGrid(); 
            }
            else
            {
                // Item reports share the FlatReport data and the item columns, and keep whichever
                // view type was last active. Listview is cleared, but GetCurrentReport still finds
                // the FlatReport list view by DataType.
                if (data.Data.ToString() == "SalesItemsReport" || data.Data.ToString() == "PurchasesItemsReport")
                {
                    gridcolumns = gridcolumns_items;
                    DataType = DataEntityEnum.FlatReport;
                    grouptotals.Visible = groupreports.Visible = true;
                    this.Listview = null;
                }
                
                else if (data.Data.ToString() == "SalesBookReport" || data.Data.ToString() == "PurchasesBookReport")
                {
                    
                    // Book keys load the A columns first, then GetSelectedBookView replaces them
                    // with the set of whichever book button is down. The book is always shown as a
                    // pivot.
                    gridcolumns = Activity==ActivityEnum.Sales?gridcolumns_books_A_Sales:gridcolumns_books_A_Purchases;
                    DataType = DataEntityEnum.Book;
                    GridType = GridTypeEnum.Pivot;
                    grouppivotbookview.Visible = true;
                    this.Listview = null;
                    GetSelectedBookView();
                }

                // Rebuilds the view for the hard-coded keys. A key matching neither branch reloads
                // with the previous columns and DataType.
                ReloadGrid();
            }
            
            ShowInfo((GridView)gridView1);
        }

        /// <summary>
        /// Casts the editor values to DateTime?, so an empty editor gives a null date. Editors not
        /// yet created leave DateFrom and DateTo unchanged.
        /// </summary>
        void SetDateRange()
        {
            if (dFrom != null)
            {
                DateFrom = (DateTime?)dFrom.EditValue;
            }
            if (dTo != null) DateTo = (DateTime?)dTo.EditValue;

        }
        
        /// <summary>
        /// Setting the view type also enables only the button that switches to the other view. For
        /// example, Pivot enables "gridbutton" and disables "pivotbutton". Before metadata exists,
        /// only the field is stored.
        /// </summary>
        private GridTypeEnum GridType
        {
            get { return gridtype; }
            set
            {
                gridtype = value;
                if (this.metadata != null)
                {
                    metadata.GetButtonByName("gridbutton").control.Enabled = gridtype == GridTypeEnum.Pivot;
                    metadata.GetButtonByName("pivotbutton").control.Enabled = gridtype == GridTypeEnum.Grid;
                }
            }
        }
        /// <summary>
        /// Returns false only when a confirmation was shown and the user cancelled. A report with
        /// UserConfirm Always asks every time. Otherwise the prompt appears when the span exceeds
        /// 90 days: a null start becomes DateTime.MinValue, so an open start always prompts, while
        /// a range from day 1 to day 30 (29 days) does not. NotNeeded reports and a null report
        /// never prompt.
        /// </summary>
        private bool ConfirmByUser(ListView report,DateTime? from,DateTime? to)
        {
            DateTime usefrom = from.HasValue ? from.Value : DateTime.MinValue;
            DateTime useto = to.HasValue ? to.Value : tornevo.Core.Configuration.Now;
            if (report!=null && report.UserConfirm!=UserConfirmEnum.NotNeeded && ((report!=null && report.UserConfirm == UserConfirmEnum.Always) || useto.Subtract(usefrom).TotalDays > 90))
            {
                if (Configuration.Out.ShowWarning(String.Format(DaltaVio.Resource1.ConfirmReportCreation, from.HasValue ? from.Value.ToString(tornevo.Core.Field.dateonly.FormatString) : Resource1.DateRangeAlways, to.HasValue ? to.Value.ToString(tornevo.Core.Field.dateonly.FormatString) : Resource1.DateRangeNow)) == OutResult.CancelAbort)
                {
                    return false;
                }
            }
            return true;
        }

        void gridControl1_DataSourceChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Report rows are reported as editable for any input.
        /// </summary>
        internal override bool CheckDatasourceEditability(object p)
        {
            return true;
        }

        /// <summary>
        /// Empty grids show the reports placeholder text through the presenter helper.
        /// </summary>
        internal override void gridControl_CustomDrawEmptyForeground(object sender, CustomDrawEventArgs e)
        {
            string text = Resource1.EmptyGridArea;
            ListPresenter<ReportDataObject>.SetEmptyGridText(e, text);
        }

        /// <summary>
        /// Resolved by DataType, not by Listview, so the FlatReport and Book list views are found
        /// for the hard-coded item and book keys too.
        /// </summary>
        private ListView GetCurrentReport()
        {
            return reports.FirstOrDefault(p => p.DataEntity == this.DataType);
        }

        /// <summary>
        /// Only fields marked Editable with fimoney format get the currency editor for display.
        /// Unknown fields and other formats keep the view's default editor.
        /// </summary>
        internal override void view_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (fields.ContainsKey(e.Column.FieldName) && fields[e.Column.FieldName].Editable)
            {
                if (fields[e.Column.FieldName].FormatInfo == tornevo.Core.Field.fimoney)
                {
                    e.RepositoryItem = ri_currency;
                }

            }

        }

        /// <summary>
        /// While editing, every fimoney field in the dictionary gets the currency editor, whether
        /// or not it is marked Editable.
        /// </summary>
        internal override void view_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            if (fields.ContainsKey(e.Column.FieldName))
            {
                if (fields[e.Column.FieldName].FormatInfo == tornevo.Core.Field.fimoney)
                {
                    e.RepositoryItem = ri_currency;
                }

            }

        }


        /// <summary>
        /// The table grid's main view, or null if the main view is not a GridView.
        /// </summary>
        public GridView CurrentGridView
        {
            get
            {
                return gridControl.MainView as GridView;
            }

        }

        /// <summary>
        /// Enabled callback for the date buttons. It returns true for every argument, so the date
        /// editors stay enabled.
        /// </summary>
        bool DaterangeEnable(object item)
        {
            return true;
        }
        /// <summary>
        /// Detaching before attaching keeps one subscription per editor however often this runs,
        /// and then rebinds the date-range helper to the current editors.
        /// </summary>
        private void InitDateRanges()
        {
            dFrom.EditValueChanged -= this.date_EditValueChanged;
            dTo.EditValueChanged -= this.date_EditValueChanged;

            dFrom.EditValueChanged += this.date_EditValueChanged;
            dTo.EditValueChanged += this.date_EditValueChanged;
            daterange.BarStart = dFrom; daterange.BarEnd = dTo;
        }


        /// <summary>
        /// Looks in the module's metadata buttons first, then in the owner form's bar items. The
        /// result is null when neither has the name, and callers check for that.
        /// </summary>
        private BarItem GetBarItem(frmMain ownerform,string s)
        {
            BarItem bi;
            FormButton fb = metadata.GetButtonByName(s);
            if (fb == null) {
                bi = ownerform.Getbbi(s);
            }
            else
            {
                bi = fb.control;
            }
            return bi;
        }
        
        /// <summary>
        /// Makes every button of both lists visible. A button is enabled when it belongs to the
        /// list whose flag is true. For example, (false, true) enables "columnchooser" and disables
        /// "PivotHeaderArea", "includecancelled" sits in both lists so either flag enables it, and
        /// (false, false) disables them all.
        /// </summary>
        private void ToggleRibbonForPivot (bool enableforpivot,bool enableforgrid)
        {
            var pivotbuttons = new[] { "PivotHeaderArea", "PivotColumnGrandTotals", "PivotColumnTotals", "PivotRowGrandTotals", "PivotRowTotals", "includecancelled", "includedispatch" };
            var gridbuttons = new[] { "expandcollapsegroup", "invokefilter", "columnchooser", "includecancelled", "includedispatch", "PivotRowGrandTotals", "PivotRowTotals" };

            foreach (var s in pivotbuttons.Union(gridbuttons))
            {
                var bi = GetBarItem(OwnerForm,s);
                if (bi != null) bi.Visibility = BarItemVisibility.Always;

                if (bi != null)
                {
                    if ((enableforpivot && pivotbuttons.Contains(s)) || enableforgrid && gridbuttons.Contains(s)) bi.Enabled = true;
                    else bi.Enabled = false;
                }
            }
        }
        

        /// <summary>
        /// Shows the book buttons and the two filter toggles, and sets Enabled on each of them.
        /// Names with no registered form button are skipped.
        /// </summary>
        private void EnableBookRibbonItems(bool enable)
        {
            var controlstoenableanddisable = new List<string>{"pivotbooka", "pivotbookb", "pivotbookc", "reportpreview","includecancelled", "includedispatch" };
            controlstoenableanddisable.ForEach(s=>
                {
                    if (metadata.GetFormButton(s) != null)
                    {
                        metadata.GetFormButton(s).Visibility = BarItemVisibility.Always;

                        metadata.GetFormButton(s).Enabled = enable;
                    }
                });
        }





        /// <summary>
        /// Rebuilds the pivot from gridcolumns. It drops pivot-invisible columns, refreshes custom
        /// field views and loads data. Fields with a data, row or column area become visible
        /// fields, and the rest become hidden filter fields. Book data then gets a fixed, locked
        /// layout. Other types get the customization panel, ribbon-driven totals and a restored
        /// saved layout. isprinting adds printing preparation at the end.
        /// </summary>
        private void SetupPivotColumns(bool isprinting=false)
        {
            // The table grid is hidden here. The pivot item is shown once the fields are built.
            lciGridControl.Visibility = LayoutVisibility.Never;
            List<string> list = null;
            // BeginUpdate is matched by exactly one EndUpdate in each branch below, so no field
            // change repaints the pivot before the rebuild completes.
            pivotGridControl1.BeginUpdate();
            pivotGridControl1.Fields.Clear();
            // Copied into a new list so RemoveAll does not alter the shared column array.
            list = gridcolumns.ToArray().ToList();
            list.RemoveAll(p => fields.ContainsKey(p) && fields[p].PivotInvisible);

            // Entries keyed "_custom…" are rebuilt from the current custom fields. The number
            // parsed from the key indexes into customfields, and the field's Code becomes its
            // name.
            CustomField[] customfields = GetCustomFieldsForView();
            if (customfields != null && customfields.Any())
            {
                var customviews = fields.Where(x => x.Key.StartsWith("_custom")).ToList();
                foreach (var customview in customviews)
                {
                    var customfield = customfields[DaltaVio.DX.Controls.DXGrid.Extensions.GetCustomFieldNumber(customview.Key)];
                    fields[customview.Key] = FieldView_UI.ConfigCommonGridCustomField(((ORMObject)customfield).Code.ToString(), customfields);
                }
            }

            // The current report contributes its pivot event handlers and decides which filter
            // buttons are shown.
            var report = GetCurrentReport();
            if (report != null)
            {
                (report as IListView_UI).LoadCustomEvents(null, pivotGridControl1);
                SetupOptionFilters(report);
            }

            // The pivot is emptied before loading. It stays empty when GetData returns null, for
            // example after ChecksBeforeLoading fails, or when there is no report for DataType.
            var data = GetData((DateTime?)dFrom.EditValue, (DateTime?)dTo.EditValue);
            pivotGridControl1.DataSource = null;
            if (data != null && report != null) pivotGridControl1.DataSource = report.CreateBindingList(data);
            pivotGridControl1.ForceInitialize();

            // Deferred query, enumerated again at 894 and 950 against the same fields and list.
            // Filter-area PivotFieldViews are excluded here, so they end up among the hidden
            // fields.
            var pivotfields = fields.Where(p => list.Contains(p.Key) && p.Value is PivotFieldView pv && pv.PivotArea.HasValue && pv.PivotArea.Value != PivotArea.FilterArea);

            pivotGridControl1.OptionsView.ShowCustomTotalsForSingleValues =
            pivotGridControl1.OptionsView.ShowGrandTotalsForSingleValues = true;

            foreach (var pivotfield in pivotfields)
            {
                // Creates the field in its configured area for the current Activity, and tags it
                // with its view settings so later code can read BestFit and FixedWidth from Tag.
                PivotGridField ff = FieldView_UI.CreatePivotGridField(pivotfield.Key, (pivotfield.Value as PivotFieldView).PivotArea.Value, Activity, customfields);
                ff.Tag = pivotfield.Value;
                // CellsOnly fields show totals but no per-value cells, and All fields show values
                // but no totals. For example, TaxTotal1BookPivot gets ShowValues false and
                // ShowTotals true, while ItemValueBeforeFPABookPivot gets ShowValues true and no
                // totals.
                ff.Options.ShowValues = pivotfield.Value.ExcludeColumn != ExcludeColumnEnum.CellsOnly;
                ff.Options.ShowTotals = ff.Options.ShowGrandTotal = pivotfield.Value.ExcludeColumn != ExcludeColumnEnum.All;
                ff.Options.AllowExpand = pivotfield.Value.HideExpandButton ? DefaultBoolean.False : DefaultBoolean.True;

                // Field format is copied to both header values and cells. A missing format or
                // FormatType.None keeps the pivot defaults.
                if (pivotfield.Value != null && pivotfield.Value.FormatInfo != null && pivotfield.Value.FormatInfo.FormatType != FormatType.None)
                {
                    ff.ValueFormat.FormatType = ff.CellFormat.FormatType = pivotfield.Value.FormatInfo.FormatType;
                    ff.ValueFormat.FormatString = ff.CellFormat.FormatString = pivotfield.Value.FormatInfo.FormatString;
                }

                ff.Appearance.Value.Options.UseTextOptions = true;
                ff.Appearance.Value.TextOptions.WordWrap = WordWrap.NoWrap;
                ff.Appearance.Value.TextOptions.VAlignment = VertAlignment.Center;
                ff.Appearance.Value.TextOptions.HAlignment = HorzAlignment.Center;
                // Starting width. The area-specific rules below may collapse it to zero or adjust
                // it.
                ff.Width = 70;

                // Column headers use at least one line: LineCount 2 gives two lines, and 0 gives
                // 1. A negative FixedWidth collapses the column. Custom sort sends ordering to
                // CustomFieldSort, which only handles Month.
                if (ff.Area == PivotArea.ColumnArea)
                {
                    ff.ColumnValueLineCount = Math.Max(1, pivotfield.Value.LineCount);
                    ff.Appearance.Value.FontSizeDelta = -1;
                    ff.Appearance.Value.FontStyleDelta = FontStyle.Bold;
                    ff.Appearance.Value.Options.UseFont = true;
                    if (pivotfield.Value.FixedWidth < 0) ff.Width = ff.MinWidth = 0;
                    ff.SortMode = PivotSortMode.Custom;
                }
                else if (ff.Area == PivotArea.RowArea)
                {
                    // Row fields use two-line values with left alignment. Totals are bold, and
                    // grand totals are bold and two points larger.
                    ff.RowValueLineCount = 2;
                    ff.Appearance.Value.FontSizeDelta = -1;
                    ff.Appearance.Value.Options.UseFont = true;
                    ff.Appearance.Value.TextOptions.HAlignment = HorzAlignment.Near;
                    ff.Appearance.ValueTotal.FontSizeDelta = 0;
                    ff.Appearance.ValueTotal.FontStyleDelta = FontStyle.Bold;
                    ff.Appearance.ValueTotal.Options.UseFont = true;
                    ff.Appearance.ValueTotal.TextOptions.HAlignment = HorzAlignment.Near;
                    ff.Appearance.ValueGrandTotal.FontSizeDelta = 2;
                    ff.Appearance.ValueGrandTotal.FontStyleDelta = FontStyle.Bold;
                    ff.Appearance.ValueGrandTotal.Options.UseFont = true;
                    ff.Appearance.ValueGrandTotal.TextOptions.HAlignment = HorzAlignment.Near;
                    // A negative FixedWidth (MonthBook, PeriodBook) collapses the row field.
                    // Without BestFit only a 50 minimum is set. With BestFit the width starts at
                    // 50, and the book branch best-fits it later.
                    if (pivotfield.Value.FixedWidth < 0)
                    {
                        ff.MinWidth = 0;
                        ff.Width = 0;
                    }
                    else if (!pivotfield.Value.BestFit) ff.MinWidth = 50;
                    else ff.Width = 50;
                }
                // Book pivots turn expansion off on every field, and other data types turn it on.
                ff.Options.AllowExpand = DataType == DataEntityEnum.Book ? DefaultBoolean.False : DefaultBoolean.True;

                pivotGridControl1.Fields.Add(ff);
            }

            // Listed columns that are not visible pivot fields are added as invisible filter
            // fields. They stay available in the customization list, with only their cell format
            // applied.
            var hiddenfields = list.Except(pivotfields.Select(p => p.Key).ToList());
            foreach (var fieldname in hiddenfields)
            {
                FieldView fieldview = fields.ContainsKey(fieldname) ? fields[fieldname] : null;
                PivotGridField ff = FieldView_UI.CreatePivotGridField(fieldname, PivotArea.FilterArea, Activity, customfields);
                if (fieldview != null)
                {
                    ff.Tag = fieldview;
                    var formatinfo = fieldview.FormatInfo;
                    if (formatinfo != null && formatinfo.FormatType != FormatType.None)
                    {
                        ff.CellFormat.FormatType = formatinfo.FormatType;
                        ff.CellFormat.FormatString = formatinfo.FormatString;
                    }
                }
                ff.Visible = false;
                pivotGridControl1.Fields.Add(ff);
            }

            // Non-book pivots get row widths spread by the data-field count. Book pivots size
            // their rows through best fit instead.
            if (DataType != DataEntityEnum.Book)
            {
                pivotGridControl1_FieldAreaIndexChanged(null, null);
            }

            this.layoutControlItem3.Visibility = LayoutVisibility.Always;
            GridType = GridTypeEnum.Pivot;
            // Each handler is removed before it is added, so repeated rebuilds keep a single
            // subscription.
            pivotGridControl1.FieldValueDisplayText -= pivotGridControl1_FieldValueDisplayText;
            pivotGridControl1.FieldValueDisplayText += pivotGridControl1_FieldValueDisplayText;
            pivotGridControl1.CustomCellDisplayText -= pivotGridControl1_CustomCellDisplayText;
            pivotGridControl1.CustomCellDisplayText += pivotGridControl1_CustomCellDisplayText;
            pivotGridControl1.CustomFieldValueCells -= pivotGridControl1_CustomFieldValueCells;
            pivotGridControl1.CustomFieldValueCells += pivotGridControl1_CustomFieldValueCells;
            pivotGridControl1.CustomDrawFieldValue -= pivotGridControl1_CustomDrawFieldValue;
            pivotGridControl1.CustomDrawFieldValue += pivotGridControl1_CustomDrawFieldValue;
            pivotGridControl1.CustomFieldSort -= pivotGridControl1_CustomFieldSort;
            pivotGridControl1.CustomFieldSort += pivotGridControl1_CustomFieldSort;
            // Book layout: fixed field placement, no customization, preset totals and book-only
            // ribbon buttons.
            if (DataType == DataEntityEnum.Book)
            {
                this.layoutControlItem3.Visibility = LayoutVisibility.Always;
                GridType = GridTypeEnum.Pivot;

                // A report with GridEnabled false, such as the Book list view, keeps the grid
                // button disabled.
                if (report != null && !report.GridEnabled)
                {
                    metadata.GetButtonByName("gridbutton").control.Enabled = false;
                }

                // Ribbon groups whose names start with "report_" stay visible only when the report
                // lists them.
                if (report?.RibbonGroups != null) foreach (DevExpress.XtraBars.Ribbon.RibbonPageGroup rg in _Program.mainFormNew.Ribbon.SelectedPage.Groups.Cast<DevExpress.XtraBars.Ribbon.RibbonPageGroup>().Where(x => x.Name.StartsWith("report_")))
                {
                    rg.Visible = report.RibbonGroups.Contains(rg.Name);
                }
                
                // Books hide every header area and column subtotals, but show column grand totals
                // and row totals. These values override the ribbon toggle states.
                DisableCustomizationPanel();
                ToggleAllHeaderArea(false);
                ToggleColumnGrandTotals(true);
                ToggleColumnTotals(false);
                ToggleRowGrandTotals(true);
                ToggleRowTotals(true);
                
                ToggleRibbonForPivot(false, false);
                EnableBookRibbonItems(true);


                pivotGridControl1.OptionsView.ShowTotalsForSingleValues = true;
                pivotGridControl1.Appearance.FieldValueGrandTotal.Options.UseTextOptions = true;
                pivotGridControl1.Appearance.FieldValueGrandTotal.TextOptions.HAlignment = pivotGridControl1.Appearance.FieldValueTotal.TextOptions.HAlignment = HorzAlignment.Near;
                pivotGridControl1.Appearance.FieldValue.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
                pivotGridControl1.Appearance.FieldValue.TextOptions.WordWrap = WordWrap.NoWrap;

                // Collapses MonthBook and PeriodBook again after all fields are configured.
                ConfigureBookPivotFields();
                // Both queries are deferred and enumerated only in the loop after EndUpdate.
                // BestFit then works on the finished pivot. Fields with a negative FixedWidth are
                // excluded so they stay collapsed.
                var bestfittable = pivotGridControl1.Fields.Cast<PivotGridField>().Where(x => x.Tag is FieldView fv ? fv.BestFit : false);
                var ownfittable = pivotGridControl1.Fields.Cast<PivotGridField>().Where(x => x.Tag is FieldView fv ? fv.FixedWidth < 0 : false);
                pivotGridControl1.EndUpdate();
                foreach (var field in bestfittable.Except(ownfittable))
                {
                    if (field.Area == PivotArea.RowArea)
                    {
                        pivotGridControl1.BestFit(field);
                        // Caps best-fitted row widths: a best fit of 230 becomes 150, and 120
                        // stays 120.
                        field.Width = Math.Min(field.Width, 150);
                    }
                }

            }
            else
            {
                // Non-book pivots let the user rearrange fields through the side panel, and take
                // every total and header setting from the pressed state of its ribbon button.
                EnableCustomizationPanel();
                ToggleRibbonForPivot(true, false);
                EnableBookRibbonItems(false);
                ToggleAllHeaderArea((OwnerForm.Getbbi("PivotHeaderArea") as BarButtonItem).Down);
                ToggleColumnGrandTotals((OwnerForm.Getbbi("PivotColumnGrandTotals") as BarButtonItem).Down);
                ToggleColumnTotals((OwnerForm.Getbbi("PivotColumnTotals") as BarButtonItem).Down);
                ToggleRowGrandTotals((OwnerForm.Getbbi("PivotRowGrandTotals") as BarButtonItem).Down);
                ToggleRowTotals((OwnerForm.Getbbi("PivotRowTotals") as BarButtonItem).Down);
                // The layout storage key is per data type, for example "_pivot_FlatReport".
                ListPresenter.Flavour = "_pivot_" + DataType.ToString();


                ListPresenter.SetPivotControlActive();


                // The saved pivot layout is restored only for the data types listed. For
                // FlatReport it is restored, and for any type not listed the built layout stays.
                if (!(DataType != DataEntityEnum.Purchases && DataType != DataEntityEnum.FlatReport
                    && DataType != DataEntityEnum.Sales && DataType != DataEntityEnum.SalesByDay
                    && DataType != DataEntityEnum.SalesByMonth && DataType != DataEntityEnum.SalesByAnalysis
                    && DataType != DataEntityEnum.SalesByAnalysis2
                    && DataType != DataEntityEnum.InventoryItemLifetimeReport
                    && DataType != DataEntityEnum.PurchasesByDay
                    && DataType != DataEntityEnum.InvoiceDocFromOtherReport
                    ))
                    ListPresenter.RestorePivotLayout();




                // Closes the BeginUpdate from the start, then best-fits both header areas to the
                // loaded values.
                pivotGridControl1.EndUpdate();



                pivotGridControl1.BestFitRowArea();
                pivotGridControl1.BestFitColumnArea();
            }
            // Printing preparation runs after the layout and totals are final.
            if (isprinting)
            {
                DaltaVio.ReportFiles.ReportsHelper.PreparePivotGrid(pivotGridControl1);
            }
        }

        /// <summary>
        /// Gives the book's month and period grouping fields zero width. Their row values are also
        /// blanked in FieldValueDisplayText, so they group rows without visible text.
        /// </summary>
        private void ConfigureBookPivotFields()
        {
            foreach (var fieldname in new[] { "MonthBook", "PeriodBook" })
            {
                var pf = pivotGridControl1.Fields.OfType<PivotGridField>().FirstOrDefault(x => x.FieldName == fieldname);
                if (pf != null) { pf.MinWidth = pf.Width = 0; }
            }
        }

        /// <summary>
        /// Picks the column set from the first book button found down, checked in order a, b, c,
        /// using the current Activity. If none is down, gridcolumns keeps its value.
        /// </summary>
        private void GetSelectedBookView()
        {
            if ((metadata.GetFormButton("pivotbooka") as BarButtonItem).Down)
            {
                gridcolumns = Activity == ActivityEnum.Sales ? gridcolumns_books_A_Sales : gridcolumns_books_A_Purchases;
            }
            else if ((metadata.GetFormButton("pivotbookb") as BarButtonItem).Down)
            {
                gridcolumns = Activity == ActivityEnum.Sales ? gridcolumns_books_B_Sales : gridcolumns_books_B_Purchases;
            }
            else if ((metadata.GetFormButton("pivotbookc") as BarButtonItem).Down)
            {
                gridcolumns = Activity == ActivityEnum.Sales ? gridcolumns_books_C_Sales : gridcolumns_books_C_Purchases;
            }
        }

        

        /// <summary>
        /// Column grand-total headers are drawn centred, whether or not they belong to a field.
        /// </summary>
        private void pivotGridControl1_CustomDrawFieldValue(object sender, PivotCustomDrawFieldValueEventArgs e)
        {
            if (e.Area==PivotArea.ColumnArea && e.ValueType == PivotGridValueType.GrandTotal && e.Field==null )
            {
                e.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            }
            else if (e.Area==PivotArea.ColumnArea && e.ValueType == PivotGridValueType.GrandTotal && e.Field!=null)
            {
                e.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            }
            else if (e.Area == PivotArea.ColumnArea && e.ValueType == PivotGridValueType.GrandTotal && e.Field == null)
            {
                e.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            }
        }
        
        
        /// <summary>
        /// Book only. Drops total columns whose cells are all zero, then walks row cells from the
        /// end so removals do not shift the indexes still to visit. "00:PREVIOUS" cells survive
        /// only as totals, and the "PERIOD_0" total row is removed.
        /// </summary>
        private void pivotGridControl1_CustomFieldValueCells(object sender, PivotCustomFieldValueCellsEventArgs e)
        {
            if (DataType == DataEntityEnum.Book)
                {
                HideEmptyValuesInColumn(e);
                for (int i = e.GetCellCount(false) - 1; i >= 0; i--)
                {
                    FieldValueCell cell = e.GetCell(false, i);
                    if (cell == null) continue;
                    
                    if (Object.Equals(cell.Value, "00:PREVIOUS") && cell.ValueType != PivotGridValueType.Total) e.Remove(cell);
                    else if (Object.Equals(cell.Value, "PERIOD_0") && cell.ValueType == PivotGridValueType.Total) e.Remove(cell);
                }
            }
        }

        /// <summary>
        /// Walks the column cells from the end. A cell on the last column level that is not a plain
        /// value (a total or grand total) is removed when its column holds only zeros.
        /// </summary>
        private void HideEmptyValuesInColumn(PivotCustomFieldValueCellsEventArgs e)
        {
            for (int i = e.GetCellCount(true) - 1; i >= 0; i--)
            {
                FieldValueCell cell = e.GetCell(true, i);
                if (cell == null) continue;
                if (cell.EndLevel == e.GetLevelCount(true) - 1 && cell.ValueType != PivotGridValueType.Value)
                {
                    if (IsValueEmpty(cell.MaxIndex, e))
                    {
                        e.Remove(cell);
                    }
                }
            }
        }

        /// <summary>
        /// The value index passed in is the column's MaxIndex, used directly as the column index.
        /// </summary>
        bool IsValueEmpty(int valueIndex, PivotCustomFieldValueCellsEventArgs e)
        {
            return IsCollumnEmpty(valueIndex, e);
        }

        /// <summary>
        /// Returns true only when every row holds a value equal to zero. A null value ends the
        /// check as not empty, a row holding 0, 0, 5 returns false at the third value, and zero
        /// rows return true.
        /// </summary>
        bool IsCollumnEmpty(int columnIndex, PivotCustomFieldValueCellsEventArgs e)
        {
            for (int i = 0; i < e.RowCount; i++)
            {
                object cellValue = e.GetCellValue(columnIndex, i);
                if (cellValue == null)
                {
                    return false;
                }
                decimal decValue = Convert.ToDecimal(cellValue);
                if (decValue != 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Book tax, fee and deduction cells that are exactly zero display as blank. Only boxed
        /// decimal values are tested, and other fields keep their formatted text.
        /// </summary>
        private void pivotGridControl1_CustomCellDisplayText(object sender, PivotCellDisplayTextEventArgs e)
        {
            if (e.DataField != null && (e.DataField.FieldName == "TaxTotalBookPivot" || e.DataField.FieldName == "TaxTotalBookPivot_OtherThanOwner" || e.DataField.FieldName == "TaxOtherCountry" || e.DataField.FieldName == "TaxTotal0BookPivot" || e.DataField.FieldName == "TaxTotal1BookPivot" || e.DataField.FieldName == "TaxTotal1bBookPivot" || e.DataField.FieldName == "TaxTotal2BookPivot" || e.DataField.FieldName == "TaxTotal3BookPivot" || e.DataField.FieldName == "TaxTotal3bBookPivot" || e.DataField.FieldName == "TaxTotalR1BookPivot" || e.DataField.FieldName == "TaxTotalR1bBookPivot" || e.DataField.FieldName == "TaxTotalR2BookPivot" || e.DataField.FieldName == "TaxTotalR3BookPivot" || e.DataField.FieldName == "TaxTotalR3bBookPivot" || e.DataField.FieldName == "ItemWithheldAmountBookPivot" || e.DataField.FieldName == "ItemDeductionsAmountBookPivot" || e.DataField.FieldName == "ItemFeesAmountBookPivot" || e.DataField.FieldName == "ItemFeesVatAmountBookPivot" || e.DataField.FieldName == "ItemOtherTaxesVatAmountBookPivot" || e.DataField.FieldName == "ItemOtherTaxesAmountBookPivot" || e.DataField.FieldName == "ItemStampDutyAmountBookPivot") && (e.Value is decimal && (decimal)e.Value == 0))
            {
                e.DisplayText = string.Empty;
            }
        }
        
        
        /// <summary>
        /// Column values stored as "key:label" show only the part after the first colon, so "05:X"
        /// displays "X" and "a:b:c" displays "b". The chain below then sets captions for grand
        /// totals, totals and hidden grouping fields.
        /// </summary>
        private void pivotGridControl1_FieldValueDisplayText(object sender, PivotFieldDisplayTextEventArgs e)
        {
            if (e.IsColumn && e.ValueType == PivotGridValueType.Value && e.Value is string && e.Value.ToString().Contains(":")) 
            {
                e.DisplayText=e.Value.ToString().Split(':')[1];
            }
            if (e.IsColumn && e.ValueType == PivotGridValueType.GrandTotal && e.Field == null)
            {
                
                // In books, the column grand-total header without a field shows the FPA
                // grand-total caption over TaxTotalBookPivot and is blank over every other data
                // field.
                if (DataType==DataEntityEnum.Book)
                {
                    if (e.DataField != null && e.DataField.FieldName == "TaxTotalBookPivot")
                    {
                        e.DisplayText = tornevo.Core.Translations.S("PivotBookFPAGrandTotal");
                    }
                    else
                    {
                        e.DisplayText=string.Empty;
                    }

                }
            }

            else if (!e.IsColumn && e.ValueType == PivotGridValueType.GrandTotal)
            {
                // Row grand totals always show the translated book grand-total caption.
                e.DisplayText = tornevo.Core.Translations.S("PivotBookRowGrandTotal");
            }
            else if (e.ValueType == PivotGridValueType.Total)
            {

                // The period total caption is filled with the editor dates as dd/MM/yyyy. A null
                // editor gives an empty string in that place.
                if (e.Value != null && e.Value.ToString() == "PERIOD_1")
                {
                    e.DisplayText = string.Format(tornevo.Core.Translations.S("PivotBookRowPeriodTotal"),dFrom.EditValue is DateTime?((DateTime)dFrom.EditValue).ToString("dd/MM/yyyy"):"",dTo.EditValue is DateTime?((DateTime)dTo.EditValue).ToString("dd/MM/yyyy"):"");
                }
                else if (e.Value != null && e.Value.ToString() == "00:PREVIOUS") e.DisplayText = string.Format(tornevo.Core.Translations.S("PivotBookRowPreviousTotal"), e.Value); 
                else if (e.Value is string && e.Value.ToString().Contains(":")) {
                    // Month totals keyed "NN:label" show the translated month-total caption filled
                    // with the label part.
                    e.DisplayText = String.Format(tornevo.Core.Translations.S("PivotBookRowMonthTotal"), e.Value.ToString().Split(':')[1]); ;
                }
                
            }
            else if (!e.IsColumn && e.ValueType == PivotGridValueType.Value && e.Field != null && e.Field.FieldName == "MonthBook")
            {
                // MonthBook and PeriodBook row values are only for grouping, so their text is
                // blanked.
                e.DisplayText = string.Empty;
            }
            else if (!e.IsColumn && e.ValueType == PivotGridValueType.Value && e.Field != null && e.Field.FieldName == "PeriodBook")
            {
                e.DisplayText = string.Empty;
            }
            else if (e.IsColumn && e.ValueType == PivotGridValueType.GrandTotal && e.Field != null)
            {
                // Grand-total headers of the tax fields get a fixed label per field name. The
                // other-country and owner tax fields get translated captions instead.
                if (e.Field.FieldName == "TaxTotal1BookPivot")
                    e.DisplayText = "ΦΠΑ 23%";
                else if (e.Field.FieldName == "TaxTotal1bBookPivot")
                    e.DisplayText = "ΦΠΑ 24%";
                else if (e.Field.FieldName == "TaxTotal2BookPivot")
                    e.DisplayText = "ΦΠΑ 13%";
                else if (e.Field.FieldName == "TaxTotal3BookPivot")
                    e.DisplayText = "ΦΠΑ 6,5%";
                else if (e.Field.FieldName == "TaxTotal3bBookPivot")
                    e.DisplayText = "ΦΠΑ 6%";
                else if (e.Field.FieldName == "TaxTotal0BookPivot")
                    e.DisplayText = "ΦΠΑ 0%";
                else if (e.Field.FieldName == "TaxTotalR1BookPivot")
                    e.DisplayText = "ΦΠΑ 16%";
                else if (e.Field.FieldName == "TaxTotalR1bBookPivot")
                    e.DisplayText = "ΦΠΑ 17%";
                else if (e.Field.FieldName == "TaxTotalR2BookPivot")
                    e.DisplayText = "ΦΠΑ 9%";
                else if (e.Field.FieldName == "TaxTotalR3BookPivot")
                    e.DisplayText = "ΦΠΑ 5%";
                else if (e.Field.FieldName == "TaxTotalR3bBookPivot")
                    e.DisplayText = "ΦΠΑ 4%";
                else if (e.Field.FieldName == "TaxOtherCountry" || e.Field.FieldName == "TaxTotalBookPivot_OtherThanOwner")
                    e.DisplayText = tornevo.Core.Translations.S("PivotBookFPAOtherCountry");
                else if (e.Field.FieldName == "TaxTotalBookPivot")
                    e.DisplayText = tornevo.Core.Translations.S("PivotBookFPAGrandTotal");
            }
        }

        /// <summary>
        /// Row fields share 90 pixels per data field, with integer division. For example, 3 data
        /// and 2 row fields give 90*3/2 = 135 each, and 1 data and 4 row fields give 22. With no
        /// row fields the list is empty, so the width formula never runs.
        /// </summary>
        private void pivotGridControl1_FieldAreaIndexChanged(object sender, PivotFieldEventArgs e)
        {
            int row=pivotGridControl1.Fields.OfType<PivotGridField>().Where(p => p.Area == PivotArea.RowArea).Count();
            int data=pivotGridControl1.Fields.OfType<PivotGridField>().Where(p => p.Area == PivotArea.DataArea).Count();
            
            pivotGridControl1.Fields.OfType<PivotGridField>().Where(p=>p.Area==PivotArea.RowArea).ToList().ForEach(p=>p.Width=90*data/row);
        }


        /// <summary>
        /// Prints the table grid when it is visible, and the pivot otherwise.
        /// </summary>
        public override IPrintable PrintableComponent
        {
            get
            {
                if (this.lciGridControl.Visibility == LayoutVisibility.Always) return gridControl;
                else return pivotGridControl1;
            }
        }

        /// <summary>
        /// Exports follow the same rule as printing.
        /// </summary>
        public override IPrintable ExportComponent
        {
            get
            {
                if (this.lciGridControl.Visibility == LayoutVisibility.Always) return gridControl;
                else return pivotGridControl1;
            }
        }

        /// <summary>
        /// The base class sees a grid only while the table grid is visible, and null in pivot mode.
        /// </summary>
        protected override GridControl Grid
        {
            get
            {
                if (this.lciGridControl.Visibility == LayoutVisibility.Always) return gridControl;
                else return null;
            }  
        }
        

        /// <summary>
        /// Rebuilds the pivot in printing mode and loads the company's own customer record by
        /// opt_cust_code. It then builds a book report over the editor dates and adds the pivot as
        /// its detail band. Null dates default to January 1 of the current year and to now.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            SetupPivotColumns(true);
            Dict icmain = Configuration.conn.SelectLocalRecord("Customers", "cust_code = " + Configuration.opt_cust_code.ToString());
            DateTime dfrom = dFrom.EditValue == null ? new DateTime(tornevo.Core.Configuration.Now.Year, 1, 1) : (DateTime)dFrom.EditValue, dto = dTo.EditValue == null ? tornevo.Core.Configuration.Now : (DateTime)dTo.EditValue;
            DaltaVio.ReportFiles.BookReport report = new DaltaVio.ReportFiles.BookReport(Activity,dfrom,dto) { DataSource = new List<tornevo.Core.ORM.Model.Customer> { new tornevo.Core.ORM.Model.Individual(icmain) } };
            
            DaltaVio.ReportFiles.ReportsHelper.AddPivotGridAsDetailBand(report, pivotGridControl1);
            
            report.Font = (DevExpress.Drawing.DXFont)tornevo.Core.AppAppearanceCore.DefaultFont;
            DaltaVio.ReportFiles.ReportsHelper.ShowReportFitPreview(report, "dialog-book");
        }

        
        /// <summary>
        /// Uses the report registered for the data type when there is one. A report whose
        /// ChecksBeforeLoading fails returns null. When no report yields rows, the item or book SQL
        /// script is formatted and run directly. Either result goes through ListView.PrepareResult
        /// with the current Activity.
        /// </summary>
        internal override IEnumerable<ITimeValue> GetData(DateTime? from, DateTime? to,DataEntityEnum? datatype=null)
        {
            dynamic res = null;
            datatype = (datatype != null ? datatype : this.DataType);
            var r = reports.FirstOrDefault(p => p.DataEntity == datatype);
            var includedispatch = GetBarItem(OwnerForm, "includedispatch") as BarButtonItem;
            // ee is true only when the includedispatch button exists and is not pressed. It is
            // passed to FlatReport reports and selects the voucher list in the direct query.
            var ee = !(includedispatch == null ? true : includedispatch.Down);
            if (r != null)
            {
                if (datatype == DataEntityEnum.FlatReport)
                    r.IncludeDispatchDocuments = ee;
                res = r.GetData(from, to, this.Activity);
                if (!r.ChecksBeforeLoading())
                    return null;   
            }

            if (res == null)
            {
                ConnBase conn = Configuration.conn;
                {
                    // Format arguments equal to "-- " comment out lines of the script to turn a
                    // filter off. A null start or end removes its date condition. The end bound is
                    // the day after at midnight, so an end of day D 23:59:59 becomes D+1 00:00:00
                    // and covers all of day D. The previous-total script is prepended only when a
                    // start date exists, and the voucher list holds the types marked
                    // IncludedInBook.
                    if (datatype == DataEntityEnum.Book)
                        res = conn.QueryScriptToDataRows(String.Format((from.HasValue ? InvoiceItem.Queries.DataForPivotPreviousTotal(conn) : "") + InvoiceItem.Queries.DataForPivot(conn), datatype == DataEntityEnum.Book ? "-- " : "", datatype == DataEntityEnum.Purchases ? "-- " : "", Activity == ActivityEnum.Sales ? "1" : "0", Activity == ActivityEnum.Sales ? "1" : "0", ((tornevo.Core.ORM.Model.Customer)tornevo.Core.Data.InternalCustomer).FullName, !from.HasValue ? "-- " : "", !from.HasValue ? "" : from.Value.ToString("yyyy-MM-dd 00:00:00"), !to.HasValue ? "-- " : "", !to.HasValue ? "" : to.Value.AddDays(1).ToString("yyyy-MM-dd 00:00:00"), tornevo.Core.Configuration2.data.FlowSteps.GetKeyFromValue("STEP_INVOICES_FINAL"), String.Join(",", tornevo.Core.PersistentData.ObjectLists.VoucherTypes.Where(p => p.IncludedInBook).Select(p => p.Code).ToArray()), "-- ", "-- "));
                    else res = conn.QueryScriptToDataRows(String.Format(InvoiceItem.Queries.DataForPivot(Configuration.conn), datatype == DataEntityEnum.FlatReport ? "-- " : "", datatype == DataEntityEnum.Purchases ? "-- " : "", Activity == ActivityEnum.Sales ? "1" : "0", Activity == ActivityEnum.Sales ? "1" : "0", ((tornevo.Core.ORM.Model.Customer)tornevo.Core.Data.InternalCustomer).FullName, !from.HasValue ? "-- " : "", !from.HasValue ? "" : from.Value.ToString("yyyy-MM-dd 00:00:00"), !to.HasValue ? "-- " : "", !to.HasValue ? "" : to.Value.AddDays(1).ToString("yyyy-MM-dd 00:00:00"), tornevo.Core.Configuration2.data.FlowSteps.GetKeyFromValue("STEP_INVOICES_FINAL"), datatype == DataEntityEnum.FlatReport && ee ? String.Join(",", tornevo.Core.Configuration2.data.AllVouchersWithItems.Select(p => p.Code).ToArray()) : String.Join(",", tornevo.Core.Configuration2.data.AllVouchersWithItems.Select(p => p.Code).Intersect(tornevo.Core.PersistentData.ObjectLists.VoucherTypes.Where(p => p.MakesCustomerTransaction).Select(p => p.Code)).ToArray()), "-- ", ""));
                }
            }
            
            return ListView.PrepareResult(res, r, Activity);

        }

        /// <summary>
        /// Switches to the pivot by rebuilding it with the current columns.
        /// </summary>
        private void btnPivot_Click(object sender, ItemClickEventArgs e)
        {
            SetupPivotColumns();
        }

        public ORMObject SelectedMasterRecord { get; set; }
        /// <summary>
        /// Refreshes ribbon enabled states and stores the focused table row as the selected master
        /// record.
        /// </summary>
        protected override void View_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (metadata != null) metadata.CheckAllToolStripIfEnabled();
            
            SelectedMasterRecord = MetaData.GetFocusedData<ORMObject>(gridControl.MainView as GridView, true);
        }

        /// <summary>
        /// Sets the column set for the clicked book view and releases the other two view buttons.
        /// GetSelectedBookView then re-derives the columns from the button states, and the pivot is
        /// rebuilt.
        /// </summary>
        private void btnPivotBookView_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            
            if (e.Item.Tag.ToString() == "pivotbooka")
            {
                gridcolumns = Activity == ActivityEnum.Sales ? gridcolumns_books_A_Sales : gridcolumns_books_A_Purchases;
                (metadata.GetFormButton("pivotbookb") as BarButtonItem).Down = false;
                (metadata.GetFormButton("pivotbookc") as BarButtonItem).Down = false;
            }
            else if(e.Item.Tag.ToString() == "pivotbookb")
            {
                gridcolumns = Activity == ActivityEnum.Sales ? gridcolumns_books_B_Sales: gridcolumns_books_B_Purchases;
                (metadata.GetFormButton("pivotbooka") as BarButtonItem).Down = false;
                (metadata.GetFormButton("pivotbookc") as BarButtonItem).Down = false;
            }
            else if (e.Item.Tag.ToString() == "pivotbookc")
            {
                gridcolumns = Activity == ActivityEnum.Sales ? gridcolumns_books_C_Sales : gridcolumns_books_C_Purchases;
                (metadata.GetFormButton("pivotbooka") as BarButtonItem).Down = false;
                (metadata.GetFormButton("pivotbookb") as BarButtonItem).Down = false;
            }
            GetSelectedBookView();
            SetupPivotColumns();
        }

        /// <summary>
        /// A manual refresh reloads the view and tries to keep the focus, passing -1 to the base
        /// method.
        /// </summary>
        protected override void ManualReload()
        {
            ReloadViewAndRefocus(-1);
        }

        private void btnGrid_Click(object sender, ItemClickEventArgs e)
        {
            SetupTableGrid();
        }

        /// <summary>
        /// Switches to the table view. It turns off the pivot-only UI and enables the grid ribbon
        /// buttons, then builds the grid through the base helper. After that it presses the
        /// report's default buttons and applies the footer toggles. A report with PivotEnabled
        /// false disables the pivot button.
        /// </summary>
        private void SetupTableGrid()
        {
            DisableCustomizationPanel();
            ToggleRibbonForPivot(false, true);
            EnableBookRibbonItems(false);
            this.layoutControlItem3.Visibility = LayoutVisibility.Never;
            GridType = GridTypeEnum.Grid;
            var reportview = GetCurrentReport();
            if (reportview != null)
            {
                if (!reportview.PivotEnabled)
                {
                    metadata.GetButtonByName("pivotbutton").control.Enabled = false;
                }
                SetupOptionFilters(reportview);
            }
            // The base helper gets the presenter, the report, the stored dates and the field
            // settings, and builds the table from them.
            SetupTableGrid(ListPresenter, reportview, DateFrom, DateTo, fields);
            this.lciGridControl.Visibility = LayoutVisibility.Always;

            // Each default is a pair of bar item name and pressed state. Reports without their own
            // defaults use ListView.DefaultGridProperties.
            var defaultprops = (reportview != null && reportview.DefaultProperties != null) ? reportview.DefaultProperties : ListView.DefaultGridProperties;
            foreach (var prop in defaultprops)
            {
                var bl = GetBarItem(OwnerForm, prop.Item1) as BarButtonItem;
                if (bl != null) bl.Down = prop.Item2;
            }

            // gridtype is already Grid here, so these toggles set the table footer and group
            // footers from the button states just applied.
            ToggleRowGrandTotals((OwnerForm.Getbbi("PivotRowGrandTotals") as BarButtonItem).Down);
            ToggleRowTotals((OwnerForm.Getbbi("PivotRowTotals") as BarButtonItem).Down);
        }

        /// <summary>
        /// Shows includecancelled only for reports that list that option, and includedispatch only
        /// for FlatReport data. The filter group is then hidden when it has nothing visible.
        /// </summary>
        private void SetupOptionFilters(ListView report)
        {
            BarButtonItem includecancelled = GetBarItem(OwnerForm, "includecancelled") as BarButtonItem;
            if (includecancelled != null) includecancelled.Visibility = report.OptionItemsFilters != null && report.OptionItemsFilters.Contains(OptItems.Reports_IncludeCancelledInvoices) ? BarItemVisibility.Always : BarItemVisibility.Never;
            BarButtonItem includedispatch = GetBarItem(OwnerForm, "includedispatch") as BarButtonItem;
            if (includedispatch != null) includedispatch.Visibility = report.DataEntity == DataEntityEnum.FlatReport ? BarItemVisibility.Always : BarItemVisibility.Never;
            
            var bbar = this.OwnerForm.Ribbon.GetGroupByName("rpgFilterData");
            if (bbar == null) return;
            DaltaVio.DX.Controls.DXBars.DXBars.HideIfEmpty(bbar);
        }


        /// <summary>
        /// Every reload request from outside goes through ReloadGrid. preservestate is not used
        /// here.
        /// </summary>
        public override void Reload(bool preservestate = false)
        {
            ReloadGrid();
        }

        /// <summary>
        /// Does nothing before the first ShowModule, because metadata is still null. It remembers
        /// the focused row and asks for confirmation on long ranges, then rebuilds the active view
        /// inside a loading state and a timing measurement. Afterwards it restores the focused row.
        /// A cancelled confirmation leaves the old data on screen.
        /// </summary>
        void ReloadGrid()
        {
            if (metadata == null) return;

            LastRowHandle[DataType] = gridView1.FocusedRowHandle;
            var report = GetCurrentReport();
            if (!ConfirmByUser(report, (DateTime?)dFrom.EditValue, (DateTime?)dTo.EditValue)) return;
            Configuration.Out.LoadingApp();
            // The measurement is named after the current report's title, so a report must exist
            // for DataType.
            var task = Configuration.Out.StartMeasurement(report.GetReportTitle());
            
            // Logs the span in whole days. A full 30-day month from 00:00:00 to 23:59:59 is 29.99
            // days, which rounds to 30.
            task.AddConfig("DatesRange (days)", Convert.ToInt32(GetDateTimeRange().Item3.TotalDays));

            // Dynamic is built as a table grid too, and any other value rebuilds the pivot.
            if (GridType == GridTypeEnum.Grid || GridType == GridTypeEnum.Dynamic) 
            {
                SetupTableGrid();
            }
            else
            {
                SetupPivotColumns();
            }

            // Restores the handle saved above for this DataType, then refreshes the master record
            // and ribbon states.
            gridView1.FocusedRowHandle = LastRowHandle[DataType];
            View_FocusedRowChanged(null, null);
            Configuration.Out.CompleteMeasurement(TaskStateEnum.Completed);

            Configuration.Out.RestoreApp();
        }

        /// <summary>
        /// Returns start, end and span with the same defaults as ConfirmByUser: a null start
        /// becomes DateTime.MinValue and a null end becomes now.
        /// </summary>
        private (DateTime, DateTime, TimeSpan) GetDateTimeRange()
        {
            DateTime? d1 = (DateTime?)dFrom.EditValue;
            DateTime? d2 = (DateTime?)dTo.EditValue;

            DateTime dt1 = d1.HasValue ? d1.Value : DateTime.MinValue, dt2 = d2.HasValue? d2.Value : tornevo.Core.Configuration.Now;
            return (dt1, dt2, dt2.Subtract(dt1));
        }

        /// <summary>
        /// The range control and its layout item start hidden.
        /// </summary>
        private void ucPivotGrid_Load(object sender, EventArgs e)
        {
            this.rangeControl.Visible = false;
            layoutControlItem2.Visibility = LayoutVisibility.Never;
        }

        /// <summary>
        /// Reacts only while this module is visible and current. With no selected navigation link
        /// it opens the first item, and otherwise it reloads the current view.
        /// </summary>
        void date_EditValueChanged(object sender, EventArgs e)
        {
            if (!this.Visible || _Program.mainFormNew.modulesNavigator.CurrentModule != this) return;


            SetDateRange();
            if (CurrentNavBarGroup.SelectedLink == null) ShowData(CurrentNavBarGroup.ItemLinks[0].Item);
            else  ReloadGrid();
        }

        #region Pivot Grid methods and Event handlers

        /// <summary>
        /// Turns off the pivot's header-area context menu.
        /// </summary>
        private void DisableHeaderAreaContextMenu()
        {
            this.pivotGridControl1.OptionsMenu.EnableHeaderAreaMenu = false;
        }

        /// <summary>
        /// With no argument each header flag is inverted on its own, and with a value all three are
        /// set to it. Filter headers do not follow the toggle: they are always off for Book data
        /// and always on otherwise.
        /// </summary>
        void ToggleAllHeaderArea(bool? setvalue = null)
        {
            pivotGridControl1.OptionsView.ShowColumnHeaders = setvalue??!pivotGridControl1.OptionsView.ShowColumnHeaders;
            
            if (DataType == DataEntityEnum.Book) pivotGridControl1.OptionsView.ShowFilterHeaders = false;
            else pivotGridControl1.OptionsView.ShowFilterHeaders = true;
            
            pivotGridControl1.OptionsView.ShowDataHeaders = setvalue ?? !pivotGridControl1.OptionsView.ShowDataHeaders;
            pivotGridControl1.OptionsView.ShowRowHeaders = setvalue ?? !pivotGridControl1.OptionsView.ShowRowHeaders;
        }
        /// <summary>
        /// Shows the side panel and hosts the pivot's field list inside it.
        /// </summary>
        void EnableCustomizationPanel()
        {
            layoutControlItem1.Visibility = LayoutVisibility.Always;
            pivotGridControl1.FieldsCustomization(this.customizationPanel);
        }
        /// <summary>
        /// Hides the side panel and removes the pivot's field list from it.
        /// </summary>
        void DisableCustomizationPanel()
        {
            layoutControlItem1.Visibility = LayoutVisibility.Never;
            pivotGridControl1.DestroyCustomization();
        }


        /// <summary>
        /// Null inverts the current pivot setting, and a value sets it.
        /// </summary>
        void ToggleColumnGrandTotals(bool? setvalue = null)
        {
            pivotGridControl1.OptionsView.ShowColumnGrandTotals = setvalue ?? !pivotGridControl1.OptionsView.ShowColumnGrandTotals;
        }

        void ToggleColumnTotals(bool? setvalue = null)
        {
            pivotGridControl1.OptionsView.ShowColumnTotals = setvalue ?? !pivotGridControl1.OptionsView.ShowColumnTotals;
        }
        /// <summary>
        /// In table mode this toggles the grid footer, and in pivot mode the row grand totals.
        /// </summary>
        void ToggleRowGrandTotals(bool? setvalue = null)
        {
            if (gridtype == GridTypeEnum.Grid)
            {
                (gridControl.MainView as GridView).OptionsView.ShowFooter = setvalue ?? !(gridControl.MainView as GridView).OptionsView.ShowFooter;
            }
            else
            {
                pivotGridControl1.OptionsView.ShowRowGrandTotals = setvalue ?? !pivotGridControl1.OptionsView.ShowRowGrandTotals;
            }
        }

        /// <summary>
        /// In table mode this switches group footers between VisibleAlways and Hidden, and with no
        /// value a hidden footer becomes visible and any other mode becomes hidden. In pivot mode
        /// it toggles row totals.
        /// </summary>
        void ToggleRowTotals(bool? setvalue = null)
        {
            if (gridtype == GridTypeEnum.Grid)
            {
                (gridControl.MainView as GridView).OptionsView.GroupFooterShowMode = setvalue != null ? (setvalue.Value ? GroupFooterShowMode.VisibleAlways : GroupFooterShowMode.Hidden) : ((gridControl.MainView as GridView).OptionsView.GroupFooterShowMode == GroupFooterShowMode.Hidden ? GroupFooterShowMode.VisibleAlways : GroupFooterShowMode.Hidden);
            }
            else
            {
                pivotGridControl1.OptionsView.ShowRowTotals = setvalue ?? !pivotGridControl1.OptionsView.ShowRowTotals;
            }
        }


        #endregion

        /// <summary>
        /// Releases the designer components, then lets the base class dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: the range control is across the top with a 60 pixel height, the table
        /// grid and the pivot are stacked on the left, the customization panel sits on the right
        /// behind a splitter, and the chart is at the bottom and starts hidden. Resources supply
        /// sizes and texts, and the Load event hides the range control.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraEditors.RangeControlRange rangeControlRange1 = new DevExpress.XtraEditors.RangeControlRange();
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucPivotGrid));
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SeriesPoint seriesPoint1 = new DevExpress.XtraCharts.SeriesPoint("Grand Total");
            DevExpress.XtraCharts.LineSeriesView lineSeriesView1 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView2 = new DevExpress.XtraCharts.LineSeriesView();
            this.rangeControl = new DevExpress.XtraEditors.RangeControl();
            this.chartControl1 = new DevExpress.XtraCharts.ChartControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.customizationPanel = new DevExpress.XtraEditors.PanelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciChart = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciGridControl = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.rangeControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customizationPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // rangeControl
            // 
            this.rangeControl.Client = this.chartControl1;
            resources.ApplyResources(this.rangeControl, "rangeControl");
            this.rangeControl.Name = "rangeControl";
            rangeControlRange1.Maximum = "Grand Total";
            rangeControlRange1.Minimum = "Grand Total";
            rangeControlRange1.Owner = this.rangeControl;
            this.rangeControl.SelectedRange = rangeControlRange1;
            this.rangeControl.ShowToolTips = false;
            this.rangeControl.ShowZoomScrollBar = false;
            this.rangeControl.StyleController = this.layoutControl1;
            this.rangeControl.VisibleRangeMaximumScaleFactor = 1D;
            // 
            // chartControl1
            // 
            xyDiagram1.AxisX.Label.Staggered = true;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisX.VisualRange.Auto = false;
            xyDiagram1.AxisX.VisualRange.MaxValueSerializable = "";
            xyDiagram1.AxisX.VisualRange.MinValueSerializable = "Grand Total";
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            this.chartControl1.Diagram = xyDiagram1;
            this.chartControl1.Legend.MaxHorizontalPercentage = 30D;
            this.chartControl1.Legend.Name = "Default Legend";
            resources.ApplyResources(this.chartControl1, "chartControl1");
            this.chartControl1.Name = "chartControl1";
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Qualitative;
            series1.CrosshairLabelPattern = "{S} : {V:c}";
            series1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series1.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint1});
            series1.Tag = "Grand Total";
            series1.View = lineSeriesView1;
            this.chartControl1.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1};
            this.chartControl1.SeriesTemplate.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Qualitative;
            this.chartControl1.SeriesTemplate.CrosshairLabelPattern = "{S} : {V:c}";
            this.chartControl1.SeriesTemplate.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartControl1.SeriesTemplate.View = lineSeriesView2;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.rangeControl);
            this.layoutControl1.Controls.Add(this.customizationPanel);
            this.layoutControl1.Controls.Add(this.chartControl1);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1025, 246, 250, 350);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Controls.SetChildIndex(this.chartControl1, 0);
            this.layoutControl1.Controls.SetChildIndex(this.customizationPanel, 0);
            this.layoutControl1.Controls.SetChildIndex(this.rangeControl, 0);
            // 
            // customizationPanel
            // 
            this.customizationPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.customizationPanel, "customizationPanel");
            this.customizationPanel.Name = "customizationPanel";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciChart,
            this.lciGridControl,
            this.layoutControlItem1,
            this.splitterItem1,
            this.layoutControlItem2,
            this.layoutControlItem3});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroup1.Size = new System.Drawing.Size(884, 490);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lciChart
            // 
            this.lciChart.Control = this.chartControl1;
            this.lciChart.Location = new System.Drawing.Point(0, 292);
            this.lciChart.Name = "lciChart";
            this.lciChart.Size = new System.Drawing.Size(880, 194);
            this.lciChart.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciChart.TextSize = new System.Drawing.Size(93, 13);
            this.lciChart.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciGridControl
            // 
            this.lciGridControl.Control = this.gridControl1;
            this.lciGridControl.Location = new System.Drawing.Point(0, 60);
            this.lciGridControl.Name = "lciGridControl";
            this.lciGridControl.Size = new System.Drawing.Size(461, 116);
            this.lciGridControl.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciGridControl.TextSize = new System.Drawing.Size(0, 0);
            this.lciGridControl.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.customizationPanel;
            this.layoutControlItem1.Location = new System.Drawing.Point(466, 60);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(414, 232);
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(93, 13);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new System.Drawing.Point(461, 60);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(5, 232);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.rangeControl;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(0, 60);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(54, 60);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(880, 60);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.pivotGridControl1;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 176);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(461, 116);
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // ucPivotGrid
            // 
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ucPivotGrid";
            this.Load += new System.EventHandler(this.ucPivotGrid_Load);
            ((System.ComponentModel.ISupportInitialize)(this.rangeControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.customizationPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
