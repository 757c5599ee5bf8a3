/*
 * Provides the per-country VAT rate editor: a grid of FPA records for one Country, where each row
 * has a rate category from 1 to 3, a rate and a reduced rate. Init(Country) must run first,
 * because it builds a CountryVATListView_UI filtered to that country, and the new-row handler
 * later reads Country.Code. On setup, one blank row is added for each category that no enabled row
 * uses. Each blank row is a placeholder (Code -1 with null rates) until it is filled in.
 * Placeholders are skipped by validation and saving. Saving and deleting go through CountryVATAPI,
 * then reload the FPA configuration, reset the cached VAT rates and reload the country's VAT.
 */
using DaltaVio.DX.Controls;
using DaltaVio.DX.Modules.Reports;
using DevExpress.Office.History;
using DevExpress.Utils.Localization;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Size = System.Drawing.Size;
using tornevo.Core.ORM.ListViews;

namespace DaltaVio.DX.Modules
{
    public class CountryVATView_UItest : CountryVATView_UI{}

    public class CountryVATView_UI : CollectionView_UI<FPA>
    {
        tornevo.Core.ORM.ListViews.ListView ListView = null;
        RepositoryItemCheckEdit[] r_enabled_checkboxes = new[] { DXCheckEdit.Create(), DXCheckEdit.Create(CheckBoxStyle.SvgFlag2, DevExpress.LookAndFeel.DXSkinColors.IconColors.Blue), DXCheckEdit.Create(CheckBoxStyle.SvgFlag2, DevExpress.LookAndFeel.DXSkinColors.IconColors.Yellow) };

        public CountryVATView_UI() : base() { }

        /// <summary>
        /// The empty body means calls through the general Init signature do nothing; setup happens
        /// only through Init(Country), which calls base.Init directly.
        /// </summary>
        public override void Init(tornevo.Core.ORM.ListViews.ListView listview, ActivityEnum activity, int maxrecords = 0, MetaData metadata = null)
        {
        }
        public Country Country { get; set; }

        /// <summary>
        /// Order matters: Country and ListView must be set before base.Init, and the grid handlers
        /// are attached afterwards, once GridView is configured. The built-in new-item row is
        /// hidden, so blank rows come only from AddNewRecord.
        /// </summary>
        public void Init(Country c)
        {
            Country = c;

            ListView = new CountryVATListView_UI(c);
            MetaData metadata = new MetaData(this, ParentForm);
            base.Init(ListView, ActivityEnum.NON_EXISTING, 0, metadata);
            Metadata.Do(this);
            GridView.OptionsNavigation.AutoFocusNewRow = false;
            GridView.InitNewRow += GridView_InitNewRow;
            GridView.ValidateRow += GridView_ValidateRow;
            GridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
        }

        public override void Reload(bool preservestate = false)
        {
            base.Reload(preservestate);
        }
        /// <summary>
        /// Rows that RenderContext reports as internal records are drawn in bold, on top of the
        /// base styling.
        /// </summary>
        internal override void view_RowCellStyle(object? sender, RowCellStyleEventArgs e) 
        {
            base.view_RowCellStyle(sender, e);

            RenderContext rc = this.GetRenderContext(e.RowHandle);
            if (rc.IsDataRow && rc.IsInternalRecord())
            {
                e.Appearance.FontStyleDelta = FontStyle.Bold;
            }
        }
        internal override void ShowModule(bool firstShow, DevExpress.XtraNavBar.NavBarGroup group = null)
        {
            base.ShowModule(firstShow, group);
            Out.RestoreApp();
        }
        internal override System.Collections.Generic.IEnumerable<ITimeValue> GetData(DateTime? from, DateTime? to, DataEntityEnum? datatype = null)
        {
            return Listview.GetData(from, to, ActivityEnum.VIEW);
        }
        /// <summary>
        /// Focused-row highlighting is turned off, and the blank rows for unused categories are
        /// added once the grid is set up.
        /// </summary>
        internal override void SetupPostTableGrid_Custom(ListPresenter<FPA> lp) 
        {
            base.SetupPostTableGrid_Custom(lp);
            gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
            AddNewRecord();
        }

        /// <summary>
        /// Fills each new row as a placeholder: the country's code, Code -1, both rates null,
        /// enabled and visible, and the lowest unused category. When all three categories are
        /// taken, the row is left as created.
        /// </summary>
        private void GridView_InitNewRow(object? sender, InitNewRowEventArgs e)
        {
            int[] availablecats = this.GetAvailableRateCategories();
            if (availablecats == null || !availablecats.Any()) return;

            int minnewcat = availablecats.OrderBy(x => x).FirstOrDefault();

            GridView gv = this.GridView;
            var rowobj = gv.GetRow(e.RowHandle) as FPA;
            rowobj.CountryCode = Country.Code;
            rowobj.Code = -1;
            rowobj.RateCategory = minnewcat;
            rowobj.Rate = null;
            rowobj.ReducedRate = null;
            rowobj.Enabled = true;
            rowobj.Visible = true;
        }

        /// <summary>
        /// Adds one blank row per unused category. For example, if enabled rows use categories 1
        /// and 3, exactly one row is added, and focus moves to the Rate column for typing.
        /// </summary>
        internal override void AddNewRecord()
        {
            var availablecats = this.GetAvailableRateCategories();
            if (!availablecats.Any())
            {
                return;
            }

            foreach (var rate in availablecats)
            {
                base.AddNewRecord();
            }

            this.GridView.FocusedColumn = this.GridView.Columns["Rate"];
        }

        /// <summary>
        /// Returns the categories from 1 to 3 that no enabled row in the grid's list uses, in
        /// ascending order. Disabled rows do not count, so their category is offered again.
        /// </summary>
        private int[] GetAvailableRateCategories()
        {
            BindingList<FPA>? rates = this.GetDataSourceList();
            int[] allcategories = new int[] { 1, 2, 3 };
            int[] currentcategories = rates.Where(x => x.Enabled == true).Select(x => x.RateCategory).ToArray();
            var unusedcategories = allcategories.Where(x => !currentcategories.Contains(x));
            return unusedcategories.OrderBy(x => x).ToArray();
        }

        /// <summary>
        /// Deletion is allowed only for an existing record that CountryVATAPI.ValidateDelete
        /// accepts.
        /// </summary>
        internal override bool DeleteRecord_Enabled(int rowhandle)
        {
            FPA? rowobj = GetCurrentRecord(rowhandle);
            if (rowobj == null) return false;

            Result result = CountryVATAPI.ValidateDelete(rowobj);
            if (!result.Finished) return false;

            return true;
        }

        /// <summary>
        /// Only records with a positive Code are deleted through the API, and a failure stops
        /// everything with an error. A placeholder is simply dropped by the reload that follows.
        /// The reload order is: FPA data, the VAT-rate cache, then the country and the view.
        /// </summary>
        internal override void DeleteRecord()
        {
            FPA? rowobj = GetCurrentRecord();
            if (rowobj != null)
            {
                if (rowobj.Code > 0)
                {
                    Provider<FPA> request = new Provider<FPA>(rowobj);
                    Result result = CountryVATAPI.Delete(request);
                    if (!result.Finished)
                    {
                        Out.ShowError(result.GetFirstError.Message);
                        return;
                    }
                }

                Configuration2.data.LoadFPA(Configuration.conn);
                ObjectLists.ResetCurrentVATRates();
                // The discarded Count enumerates the freshly reset VATRates list.
                _ = ObjectLists.VATRates.Count<FPA>();
                this.Country.ReloadVAT();

                this.Reload();

                Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
            }
        }

        /// <summary>
        /// After a decimal is entered in Rate, ReducedRate is set to the row's Rate.
        /// </summary>
        internal override void view_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column == this.GridView.Columns["Rate"])
            {
                if (e.Value is decimal)
                {
                    FPA? rowobj = GetCurrentRecord(e.RowHandle);
                    if (rowobj != null)
                    {
                        bool isdefaultvat = true;
                        if (isdefaultvat) rowobj.ReducedRate = rowobj.Rate;
                    }
                }

            }
        }
        /// <summary>
        /// Column errors are cleared first, so stale messages from an earlier attempt disappear. A
        /// validation result without a field name opens a dialog; one with a field name marks that
        /// column, and either way the row is held invalid.
        /// </summary>
        private void GridView_ValidateRow(object? sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            if (e.Row is FPA rowobj)
            {
                GridView.ClearColumnErrors();

                if (IsEmptyRecord(rowobj)) return;
                Provider<FPA> request = new Provider<FPA>(rowobj);
                ResultItem? validation = CountryVATAPI.Validate(request);
                if (validation != null)
                {
                    e.Valid = false;
                    if (String.IsNullOrWhiteSpace(validation.Field))
                    {
                        Out.ShowDialog(validation);
                    }
                    else
                    {
                        GridView.SetColumnError(GridView.Columns.ColumnByFieldName(validation.Field), validation.Message);
                    }
                }
            }
        }

        internal override void view_CustomColumnDisplayText(object? sender, CustomColumnDisplayTextEventArgs e)
        {
        }

        internal override void view_ShowingEditor(object? sender, CancelEventArgs e)
        {
            base.view_ShowingEditor(sender, e);
        }

        /// <summary>
        /// Placeholder rows are filtered out before the edit call. The caches are reloaded even
        /// when the API reports an error.
        /// </summary>
        internal override void SaveData()
        {
            var dsl = this.GetDataSourceList();
            IEnumerable<FPA> records = dsl.Where(x => !IsEmptyRecord(x));

            Result<FPA> result = CountryVATAPI.Edit(records);
            if (!result.Finished) Out.ShowError(result.GetFirstError.Message);

            Configuration2.data.LoadFPA(Configuration.conn);
            ObjectLists.ResetCurrentVATRates();
            Country.ReloadVAT();
        }

        /// <summary>
        /// Works because CreateBindingList hands the grid a BindingList&lt;FPA&gt;.
        /// </summary>
        private BindingList<FPA>? GetDataSourceList() { var view = this.GridView; return view.DataSource as BindingList<FPA>; }

        /// <summary>
        /// Matches exactly the state that GridView_InitNewRow gives a new row, so an untouched
        /// placeholder is recognised.
        /// </summary>
        private bool IsEmptyRecord(FPA obj) { return (obj.Code == -1 && obj.Rate == null && obj.ReducedRate == null); }

        internal void ReloadView()
        {
            Reload();
        }
    }

    /// <summary>
    /// Adapts CountryVATView to IListView_UI; its members do nothing, and AllowEvent allows every
    /// event.
    /// </summary>
    public class CountryVATListView_UI : CountryVATView, Reports.IListView_UI
    {
        public CountryVATListView_UI(Country c) : base(c) { }
        public void Init(MetaData metadata, DevExpress.XtraGrid.GridControl? gc, DevExpress.XtraPivotGrid.PivotGridControl? pc)
        {
        }
        public event Action OnReload;
        public void InvokeOnReload()
        {
        }
        public void LoadCustomEvents(DevExpress.XtraGrid.GridControl? gc, DevExpress.XtraPivotGrid.PivotGridControl? pc)
        {
        }
        public bool AllowEvent<T>() { return true; }
    }
    /// <summary>
    /// Defines the grid layout and query for FPA records. CountryName and Enabled are loaded but
    /// hidden, and grid filtering and sorting are turned off.
    /// </summary>
    public class CountryVATView : tornevo.Core.ORM.ListViews.ListView<FPA>
    {
        Country Country { get; set; }
        public CountryVATView(Country country = null) : base()
        {
            Country = country;

            Name = "CountryVAT";
            UseFullNameForColumnCaptions = true;
            DataEntity = DataEntityEnum.FPA;
            DefaultGridType = GridTypeEnum.Grid;
            GridEnabled = true;
            PivotEnabled = false;
            IsGlobal = true;
            Columns = new string[] { "CountryName", "RateCategory", "Rate", "ReducedRate", "Enabled" };
            HiddenCollumns = new string[] { "CountryName", "Enabled" };

            this.DisableGridFiltering = this.DisableGridSorting = true;


            var repositoryItem_RateCategory = CreateRepositoryItem_RateCategory();

            var repositoryItem_Percentage = CreateRepositoryItem_Percentage();

            FieldView RF_ReadOnly = new FieldView() { Editable = true };
            // Enabled editability is decided per row by InternalRowImmutable.
            RF_ReadOnly.ModifyCondition += InternalRowImmutable;

            FieldView RF_Percentage = new FieldView() { RepositoryItem = repositoryItem_Percentage, Editable = true };
            // Rate and ReducedRate are immutable on data rows and editable on other rows.
            RF_Percentage.ModifyCondition += (RenderContext c) => { return (c.IsDataRow ? ConstantState.Immutable : ConstantState.Editable); };

            FieldView RF_ReducedRate = new FieldView() { RepositoryItem = repositoryItem_Percentage, Editable = true };
            RF_ReducedRate.ModifyCondition += (RenderContext c) => { return (c.IsDataRow ? ConstantState.Immutable : ConstantState.Editable); };

            Fields = new Dictionary<string, FieldView>() {
                             { "RateCategory", new FieldView() { Editable = false, Sort=true, RepositoryItem = repositoryItem_RateCategory} },
                             { "Rate", RF_Percentage },
                             { "ReducedRate", RF_ReducedRate },
                             { "Enabled", RF_ReadOnly },
                         };

            HideTotalsRibbonGroups = true;
            ShowGroupedColumns = false;
            HideGroupPanel = true;
            HideColumnHeaders = false;

            DisableCellHightlight = true;

            this.AddDeleteState = true;
            this.EditabilityState = EditabilityState.Immutable;
        }


        /// <summary>
        /// Rates are stored as fractions from 0 to 1, and the "p" mask shows them as percentages,
        /// so a stored 0.24 displays as 24 percent. Spin buttons are hidden, and a null rate shows
        /// as "-".
        /// </summary>
        public static RepositoryItemSpinEdit CreateRepositoryItem_Percentage()
        {
            RepositoryItemSpinEdit rp = new RepositoryItemSpinEdit();
            rp.EditValueChangedFiringMode = EditValueChangedFiringMode.Default;
            rp.Buttons.ToList().ForEach(b => b.Visible = false);
            rp.Mask.EditMask = "p";
            rp.MinValue = 0m;
            rp.MaxValue = 1m;
            rp.Increment = 0.1m;
            rp.Mask.UseMaskAsDisplayFormat = true;
            rp.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            rp.NullText = "-";
            return rp;
        }
        /// <summary>
        /// Lookup over codes 1, 2 and 3, each shown by its FPA.FPATypeName; it has no clear button
        /// and cannot be null.
        /// </summary>
        public static RepositoryItemLookUpEdit CreateRepositoryItem_RateCategory()
        {
            RepositoryItemLookUpEdit rp = new RepositoryItemLookUpEdit();

            var rates = (new int[] { 1, 2, 3 }).Select(x => new { Code = x, Name = FPA.FPATypeName(x) }).ToList();
            DXLookup.BindLookupEdit(rp, rates, "Code", "Name", addclearbutton: false, isnullable: false, nulltext: null);
            DXLookup.PrepareColumns(rp);
            return rp;
        }

        public override object CreateBindingList(IEnumerable<ITimeValue> data)
        {
            BindingList<FPA> list = new BindingList<FPA>(data.Cast<FPA>().ToList());
            var r = list as object;
            return r;
        }
        /// <summary>
        /// The filters are joined with AND, so only enabled rows with a nonzero fpa_type are
        /// loaded. When a Country is set, the rows are limited to its code, with a null cntr_code
        /// counted as 1. Enabled rows come first.
        /// </summary>
        public override object GetData(DateTime? from, DateTime? to, ActivityEnum? activity)
        {
            List<string> wheres = new List<string>() { " fpa_enabled in (0,1) ", " fpa_enabled = 1 ", " fpa_type <> 0 " };
            if (this.Country != null) wheres.Add($" COALESCE(cntr_code, 1) = {Country.Code} ");

            return Configuration.conn.ORMListObject<FPA>(where: string.Join(Environment.NewLine + "AND ", wheres)).OrderByDescending(x => x.Enabled).ToList();
        }
    }
}
