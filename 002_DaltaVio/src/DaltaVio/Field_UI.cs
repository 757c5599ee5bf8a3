/*
 * Holds the display settings of one data field and applies them to DevExpress grid columns.
 * Callers fill a Field_UI, often with one of the shared static FormatInfo presets, and pass it to
 * ConfigCommonGridFields. That method creates or updates a GridColumn with a centred header,
 * read-only cells, alignment, filtering, format, editor, sort and grouping. For user-defined
 * fields described by Dict rows, ConfigCommonGridCustomField picks the Field_UI from the row's
 * type. ConfigCommonGridFields then takes the caption and a "_customNN" field name from the same
 * array. Only some of the flags are read here; the rest are stored for other code to consult.
 */
using System;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.XtraPivotGrid;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.ListViews;

namespace DaltaVio
{
    public class Field_UI
    {
        private DevExpress.Utils.FormatInfo formatinfo;
        /// <summary>
        /// Null means no summary type has been chosen for the field.
        /// </summary>
        private System.Nullable<SummaryItemType> summaryaggr;
        /// <summary>
        /// Null means no pivot area has been chosen for the field.
        /// </summary>
        private System.Nullable<DevExpress.XtraPivotGrid.PivotArea> pivotarea;
        private bool pivotinvisible = false;
        private bool gridinvisible = false;
        private bool editforminvisible = false;
        private bool hidecolumn = false;
        private bool gridgroup = false;
        private bool alignleft = false;
        private ExcludeColumnEnum excludecolumn = ExcludeColumnEnum.None;
        private bool hideexpandbutton = false;
        private int linecount = 1;
        private bool sort = false;
        private bool editable = false;
        private bool disablefilter = false;
        private DevExpress.XtraEditors.Repository.RepositoryItem repositoryitem;
        private bool setmaxwidth = false;

        /// <summary>
        /// Standard currency format with two decimals in the current culture; fimoney3 below is the
        /// same with three.
        /// </summary>
        public static DevExpress.Utils.FormatInfo fimoney = new FormatInfo() { FormatType = FormatType.Numeric, FormatString = "c2" };
        /// <summary>
        /// The custom "%" specifier multiplies by 100, so a stored fraction 0.125 shows as 12.5%
        /// and 0.5 as 50%.
        /// </summary>
        public static DevExpress.Utils.FormatInfo percentage1 = new FormatInfo() { FormatType = FormatType.Custom, FormatString = "#0.##%" };
        /// <summary>
        /// Composite string with a literal percent sign and no scaling: 12.5 shows as 12.500%, so
        /// the value must already be in percent.
        /// </summary>
        public static DevExpress.Utils.FormatInfo percentage2 = new FormatInfo() { FormatType = FormatType.Custom, FormatString = "{0:f3}%" };
        /// <summary>
        /// Same as percentage2 with two decimals: 12.5 shows as 12.50%.
        /// </summary>
        public static DevExpress.Utils.FormatInfo percentage100 = new FormatInfo() { FormatType = FormatType.Custom, FormatString = "{0:f2}%" };
        public static DevExpress.Utils.FormatInfo datetime = new FormatInfo() { FormatType = FormatType.DateTime, FormatString = "dd/MM/yyyy HH:mm:ss" };
        public static DevExpress.Utils.FormatInfo dateonly = new FormatInfo() { FormatType = FormatType.DateTime, FormatString = "dd/MM/yyyy" };
        public static DevExpress.Utils.FormatInfo integer = new FormatInfo() { FormatType = FormatType.Numeric, FormatString = "d0" };
        /// <summary>
        /// Fixed-point with three decimals, so 1.5 shows as 1.500; numeric custom fields use this
        /// preset.
        /// </summary>
        public static DevExpress.Utils.FormatInfo decimalthree = new FormatInfo() { FormatType = FormatType.Custom, FormatString = "f3" };
        public static DevExpress.Utils.FormatInfo fimoney3 = new FormatInfo() { FormatType = FormatType.Numeric, FormatString = "c3" };

        public Field_UI()
        {
            this.LineCount = 1;
        }

        public FormatInfo FormatInfo
        {
            get { return formatinfo; }
            set { formatinfo = value; }
        }
        public System.Nullable<SummaryItemType> SummaryAggr
        {
            get { return summaryaggr; }
            set { summaryaggr = value; }
        }
        public System.Nullable<DevExpress.XtraPivotGrid.PivotArea> PivotArea
        {
            get { return pivotarea; }
            set { pivotarea = value; }
        }
        public bool PivotInvisible
        {
            get { return pivotinvisible; }
            set { pivotinvisible = value; }
        }
        public bool GridInvisible
        {
            get { return gridinvisible; }
            set { gridinvisible = value; }
        }
        public bool EditFormInvisible
        {
            get { return editforminvisible; }
            set { editforminvisible = value; }
        }
        /// <summary>
        /// Read-only and backed by no field of its own, so it returns the same value as
        /// GridInvisible.
        /// </summary>
        public bool ColumnChooserInvisible
        {
            get { return this.GridInvisible; }
        }
        public bool HideColumn
        {
            get { return hidecolumn; }
            set { hidecolumn = value; }
        }
        public bool GridGroup
        {
            get { return gridgroup; }
            set { gridgroup = value; }
        }        
        public bool AlignLeft
        {
            get { return alignleft; }
            set { alignleft = value; }
        }
        public ExcludeColumnEnum ExcludeColumn
        {
            get { return excludecolumn; }
            set { excludecolumn = value; }
        }
        public bool HideExpandButton
        {
            get { return hideexpandbutton; }
            set { hideexpandbutton = value; }
        }
        public int LineCount
        {
            get { return linecount; }
            set { linecount = value; }
        }
        public bool Sort
        {
            get { return sort; }
            set { sort = value; }
        }
        public bool Editable
        {
            get { return editable; }
            set { editable = value; }
        }
        public bool DisableFilter
        {
            get { return disablefilter; }
            set { disablefilter = value; }
        }
        public RepositoryItem RepositoryItem
        {
            get { return repositoryitem; }
            set { repositoryitem = value; }
        }
        public bool SetMaxWidth
        {
            get { return setmaxwidth; }
            set { setmaxwidth = value; }
        }

        /// <summary>
        /// Applies field to column p and returns it; when p is null a new column named uniquename
        /// is created, and that column belongs to no view yet. The options set here are overwritten
        /// on every call, so a second call with another Field_UI replaces them.
        /// </summary>
        public static GridColumn ConfigCommonGridFields(GridColumn p, string uniquename, bool iscustomfield, Field_UI field, Dict[] customfields)
        {
            if (p == null)
            {
                p = new GridColumn();
                p.Name = uniquename;
            }

            p.AppearanceHeader.Options.UseTextOptions = true;
            p.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            
            // Cells are made non-editable and non-focusable on every call; any caller that wants
            // editing has to change these afterwards.
            p.OptionsColumn.AllowEdit = false;
            p.OptionsColumn.AllowFocus = false;
            p.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            p.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;

            if (iscustomfield)
            {
                // The marker is appended unless the tag is already a string containing
                // "customfields"; a null tag becomes " customfield " because string concatenation
                // treats null as empty.
                if (!(p.Tag is String) || !p.Tag.ToString().Contains("customfields"))
                    p.Tag = p.Tag + " customfield ";
                    
                // Pairs each Dict with its position so the field name can be built from it;
                // customfields must not be null here, as Select throws on a null source.
                var match = customfields.Select((cf, index) => new { cf, index }).FirstOrDefault(c => c.cf["cufi_code"].ToString() == uniquename);

                if (match != null)
                {
                    p.Caption = match.cf["cufi_name"].ToString();
                    // The index is padded to two digits: position 3 gives "_custom03" and position
                    // 12 gives "_custom12". With no match, the caption and field name stay as they
                    // were.
                    p.FieldName = "_custom" + match.index.ToString().PadLeft(2, '0');
                }
            }

            p.OptionsFilter.AllowFilter = !field.DisableFilter;
            // Far alignment (right in left-to-right layouts) is used unless AlignLeft is set,
            // which leaves the default alignment.
            p.AppearanceCell.TextOptions.HAlignment = field.AlignLeft ? HorzAlignment.Default : HorzAlignment.Far;
            p.AppearanceCell.Options.UseTextOptions = true;

            // A null format or FormatType.None leaves whatever display format the column already
            // had.
            if ((field.FormatInfo != null) && (field.FormatInfo.FormatType != FormatType.None))
            {
                p.DisplayFormat.FormatType = field.FormatInfo.FormatType;
                p.DisplayFormat.FormatString = field.FormatInfo.FormatString;
            }
            if (field.RepositoryItem != null) {
                p.ColumnEdit = field.RepositoryItem;
            }

            // This only sets ascending order; a false Sort does not clear an existing sort.
            if (field.Sort) p.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            if (field.GridGroup)
            {
                // The cast yields null when the column is not in a GridView, so grouping needs p
                // already added to one; otherwise the next line throws NullReferenceException.
                p.Group();
                (p.View as DevExpress.XtraGrid.Views.Grid.GridView).OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleAlways;
            }
            return p;
        }
        /// <summary>
        /// Builds a Field_UI for the custom field whose cufi_code matches. It returns null when
        /// none matches, and ConfigCommonGridFields reads field without a null check, so callers
        /// must test the result first.
        /// </summary>
        internal static Field_UI ConfigCommonGridCustomField(string cufi_code, Dict[] customfields)
        {
            Field_UI F = null;
            var cf = customfields.FirstOrDefault(p => p["cufi_code"].ToString() == cufi_code);
            if (cf != null)
            {
                // The stored type is read as a short and converted to the enum. Numeric fields get
                // three decimals and a Sum summary; date fields show the date without the time.
                switch ((CustomFieldsTypesEnum)(short)cf["cufi_type"])
                {
                    case CustomFieldsTypesEnum.Numeric:
                        F = new Field_UI() { FormatInfo = decimalthree, SummaryAggr = SummaryItemType.Sum };
                        break;
                    case CustomFieldsTypesEnum.DateTime:
                        F = new Field_UI() { FormatInfo = Field_UI.dateonly };
                        break;
                    default:
                        // False is already the default, so any other type gets right-aligned cells
                        // like numbers.
                        F = new Field_UI() { AlignLeft = false };
                        break;
                }
            }
            return F;
        }
    }
}
