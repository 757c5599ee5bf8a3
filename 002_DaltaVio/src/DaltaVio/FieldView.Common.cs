/*
 * Builds and configures DevExpress grid and pivot columns from field descriptions. Shared editor
 * prototypes are created once in the static constructor, and each column gets its own copy through
 * the New* helpers. ConfigCommonGridFields applies list-view restrictions, alignment, format,
 * editor, sort and grouping to a column. Custom fields link grid and pivot by field name: the grid
 * side renames a matched column to "_custom" plus its two-digit position, and the pivot side
 * routes keys with that prefix back to the same custom field array. The DisableEnum helpers merge
 * several disable settings into one flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using DaltaVio.DX.Controls;
using DaltaVio.DX.Controls.DXGrid;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraPivotGrid;
using tornevo.Core;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.ListViews;
using ListView = tornevo.Core.ORM.ListViews.ListView;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;

namespace DaltaVio
{
    public static class FieldView_UI
    {
        /// <summary>
        /// Sets every prototype to null first, so the SetupDefaultEditors call below builds all
        /// four before any New* helper clones them.
        /// </summary>
        static FieldView_UI()
        {
            RI_MultilineEdit = null;
            RI_HypertextLabel = null;
            RI_CheckEdit = null;
            RI_TokenEdit = null;
            SetupDefaultEditors();
        }

        public static RepositoryItemMemoEdit RI_MultilineEdit;

        public static RepositoryItemHypertextLabel RI_HypertextLabel;
        public static RepositoryItemCheckEdit RI_CheckEdit;
        public static RepositoryItemTokenEdit RI_TokenEdit;

        /// <summary>
        /// Builds each prototype only when it is still null, unless force is true, in which case
        /// all four are rebuilt.
        /// </summary>
        private static void SetupDefaultEditors(bool force = false)
        {
            if (RI_HypertextLabel == null || force)
            {
                RI_HypertextLabel = new RepositoryItemHypertextLabel ();
                
                RI_HypertextLabel.HtmlImages = DXImage.Status_ImageCollection;
            }

            if (RI_MultilineEdit == null || force)
            {
                RI_MultilineEdit = new RepositoryItemMemoEdit();
                RI_MultilineEdit.HtmlImages = DXImage.GetDialogSvgImageCollection(16);
            }

            if (RI_CheckEdit == null || force)
            {
                // Checked and unchecked map to true and false, and a null value is drawn
                // unchecked; NewCheckEdit overrides the null style on each copy.
                RI_CheckEdit = new RepositoryItemCheckEdit()
                {
                    NullStyle = StyleIndeterminate.Unchecked,
                    ValueChecked = true,
                    ValueUnchecked = false,
                    GlyphAlignment = HorzAlignment.Center

                };
            }

            if (RI_TokenEdit == null || force)
            {
                RI_TokenEdit = new RepositoryItemTokenEdit();
            }
        }

        /// <summary>
        ///     Configure all aspects of fieldview column.
        /// </summary>
        /// <param name="view">The grid view that holds the column</param>
        /// <param name="fieldname">The fieldname of the column</param>
        public static void SetupTagColumn(object view, string fieldname, FieldView fieldview, IEnumerable<string> tags)
        {
            // Only GridView views are set up; any other view type is left unchanged.
            if (view is GridView gridview)
            {

                DXTokenEdit.SetupGrid(gridview, fieldname, fieldview, ObjectLists.ItemTags);
            }
        }


        
        /// <summary>
        /// Builds a star check column 35 pixels wide that the user can edit. It sorts descending,
        /// so rows whose value is 1 (checked) come before rows whose value is 0.
        /// </summary>
        public static FieldView FieldView_UserFavourite()
        {
            FieldView field = new Common_UserFavourite()
            {
                RepositoryItem = NewCheckEdit_UserFavourite(),
                Editable = true,
                SetMaxWidth = true,
                FixedWidth = 35,
                SortDescending = true
            };

            return field;
        }



        /// <summary>
        /// When p is null, a new column is created with a centred header, and editing and focus are
        /// turned off. Settings are then applied in order: custom-field data, list-view
        /// restrictions, alignment, format, editor, sort and grouping. Later steps can overwrite
        /// earlier ones.
        /// </summary>
        public static GridColumn ConfigCommonGridFields(GridColumn p, string uniquename, bool iscustomfield, FieldView field, CustomField[] customfields, ListView? listview = null)
        {
            if (p == null)
            {
                p = new GridColumn();
                p.Name = uniquename;
                p.AppearanceHeader.Options.UseTextOptions = true;
                p.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                p.OptionsColumn.AllowEdit = false;
                p.OptionsColumn.AllowFocus = false;
            }



            if (iscustomfield)
            {
                ConfigCustomFieldGridColumn(field, p, uniquename, customfields);

            }

            if (listview != null)
            {
                // Filtering and auto-filter are off when the list view's default setting, merged
                // with the field's own DisableFilter through DeriveToBool, counts as disabled.
                p.OptionsFilter.AllowFilter = p.OptionsFilter.AllowAutoFilter = !listview.DisableGridFilteringDefault.DeriveToBool(field.DisableFilter);
                p.OptionsColumn.AllowGroup = (listview.DisableGridGrouping ? DefaultBoolean.False : DefaultBoolean.True);

                // When a column is grouped by default but the list view forbids grouping, it also
                // cannot be moved or hidden. The user then cannot change the fixed grouping.
                if(field.GridGroup)
                {
                    if(listview.DisableGridGrouping)
                    {
                        p.OptionsColumn.AllowMove = false;
                        p.OptionsColumn.AllowShowHide = false;
                    }
                }
                
                p.OptionsColumn.AllowSort = (listview.DisableGridSorting ? DefaultBoolean.False : DefaultBoolean.True);

            }


            p.AppearanceCell.TextOptions.HAlignment = field.HAligh switch { HAlign.Left => HorzAlignment.Near, HAlign.Center => HorzAlignment.Center, HAlign.Right => HorzAlignment.Far, _ => HorzAlignment.Default };
            p.AppearanceCell.Options.UseTextOptions = true;



            if (field.FormatInfo != null)
            {
                // A format with FormatType None is ignored, so the column keeps its current
                // display format.
                if (field.FormatInfo.FormatType != FormatType.None)
                {
                    p.DisplayFormat.FormatType = field.FormatInfo.FormatType;
                    p.DisplayFormat.FormatString = field.FormatInfo.FormatString;
                }
            }

            if((field?.RepositoryItem as RepositoryItem) is RepositoryItem rp)
            {
                p.ColumnEdit = rp;
            }

            // Sort wins over SortDescending when both are set.
            if (field.Sort) p.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            else if (field.SortDescending) p.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;


            if(field.GridGroup)
            {
                p.Group();
                
                // A missing GridGroupIndex puts the column at group index 0.
                p.GroupIndex = field.GridGroupIndex ?? 0;

                // Any non-null GroupFooter makes group footers always visible for the whole view
                // that owns the column.
                if(field.GroupFooter != null)
                {
                    (p.View as GridView).OptionsView.GroupFooterShowMode = GroupFooterShowMode.VisibleAlways;
                }
            }


                return p;
        }

        public static bool IsDefault(this DisableEnum one)
        {
            // Counts both DefaultNo and Yes as default values that a later value in the chain may
            // override.
            return (one == DisableEnum.DefaultNo || one == DisableEnum.Yes);
        }
        /// <summary>
        /// When priority1 is a default value and priority2 is not, the larger of their integer
        /// values wins. Otherwise priority1 stands, so the first explicit (non-default) value in a
        /// chain blocks all later ones.
        /// </summary>
        private static DisableEnum Derive(this DisableEnum priority1, DisableEnum priority2 = DisableEnum.DefaultNo)
        {
            if (priority1.IsDefault() && !priority2.IsDefault()) return (DisableEnum) Math.Max((int) priority1, (int) priority2);
            else return priority1;
        }

        public static bool ToBool(this DisableEnum value)
        {
            // Only Yes and Readonly mean disabled. DefaultNo and any other value mean enabled.
            return (value == DisableEnum.Yes || value == DisableEnum.Readonly);
        }

        /// <summary>
        /// Merges values left to right through Derive and then converts the result. With no items,
        /// the result is priority1.ToBool(): Readonly gives true and DefaultNo gives false.
        /// </summary>
        public static bool DeriveToBool(this DisableEnum priority1, params DisableEnum [] items)
        {
            var sum = priority1;

            foreach (var item in items) sum = sum.Derive(item);

            return sum.ToBool();
        }

        private static void ConfigCustomFieldGridColumn(FieldView f, GridColumn p, string uniquename, CustomField[] customfields)
        {
            // Adds " customfield " to the tag unless the tag is already a string containing
            // "customfields".
            if (!(p.Tag is string) || !p.Tag.ToString().Contains("customfields"))
                p.Tag = p.Tag?.ToString() + $" customfield ";

            // Keeps each custom field's position in the array. The position, not the code, becomes
            // the bound field name below.
            var ft = customfields.Select((cf, index) => new { cf, index })
                .FirstOrDefault(c => c.cf.Code.ToString() == uniquename);
            if (ft != null)
            {
                var cf = ft.cf;
                var tag_spec = cf.spec_code != null ? ObjectLists.GetSpeciality((int) cf.spec_code)?.NameTranslated : null;
                // The voucher-type name is read only when cufi_vouchertype has a value. The
                // speciality name on the line above also uses a null-conditional, so it can be
                // null.
                var tag_voucher = cf.cufi_vouchertype != null ? ObjectLists.GetVoucherType((int)cf.cufi_vouchertype).Name : null;
                var tag_name = $"<b>{cf.cufi_name}</b>";

                p.Caption = tag_name;
                var captionPieces = new[] { tag_name, tag_voucher };
                // The list-view customization caption is the bold name followed by the voucher
                // type, joined with " - ".
                p.CustomizationCaption = captionPieces.ToText(" - ");

                var tooltip_data = new[] { cf.cufi_name, tag_voucher, tag_spec };
                p.ToolTip = tooltip_data.ToTextLines();

                // Binds the column to the field at that position. Index 3 gives "_custom03" and
                // index 12 gives "_custom12".
                p.FieldName = "_custom" + ft.index.ToString().PadLeft(2, '0');

                


                p.AppearanceHeader.FontStyleDelta = System.Drawing.FontStyle.Bold;

                // Numeric custom fields sort and filter by their displayed text instead of the raw
                // cell value.
                if (cf.IsNumeric)
                {
                    p.SortMode = ColumnSortMode.DisplayText;
                    p.FilterMode = ColumnFilterMode.DisplayText;
                }
            }
        }

        public static void ConfigCustomFieldPivotColumn(PivotGridField p, CustomField[] customfields)
        {

            if (!(p.Tag is string) || !p.Tag.ToString().Contains("customfields"))
                p.Tag = p.Tag?.ToString() + $" customfield ";


            var fieldname = p.FieldName;
            // The number read from the field name is used directly as an index into customfields.
            var cufi = fieldname.GetCustomFieldNumber();

            // An out-of-range number leaves the field unconfigured. With 3 custom fields, number 3
            // returns here.
            if (customfields.Length <= cufi) return;

            var cf = customfields[cufi];

            // Array entries that are null are skipped, so the field keeps its original name and
            // caption.
            if (cf != null)
            {
                p.Name = cf.Code.ToString();
                p.Caption = cf.cufi_name;

                p.Appearance.Header.FontStyleDelta = System.Drawing.FontStyle.Bold;
            }
        }

        /// <summary>
        /// Returns null when no custom field's Code matches cufi_code. Otherwise it returns a
        /// FieldView formatted for the field's type.
        /// </summary>
        internal static FieldView ConfigCommonGridCustomField(string cufi_code, CustomField[] customfields)
        {
            FieldView f = null;
            var cf = customfields.FirstOrDefault(p => p.Code.ToString() == cufi_code);

            if (cf != null)
            {
                f = new FieldView();

                switch (cf.cufi_type)
                {
                    // Numeric and money fields are right-aligned and get a sum group footer. Date
                    // and time types are only right-aligned, and any other type keeps the
                    // FieldView defaults.
                    case tornevo.Core.API.CustomFieldsTypesEnum.Numeric:
                        f.FormatInfo = tornevo.Core.Field.decimalthree;
                        f.GroupFooter = (SummaryItemType.Sum, null);
                        f.HAligh = HAlign.Right;
                        break;

                    case tornevo.Core.API.CustomFieldsTypesEnum.Money:
                        f.FormatInfo = tornevo.Core.Field.fimoney;
                        f.GroupFooter = (SummaryItemType.Sum, null);
                        f.HAligh = HAlign.Right;
                        break;

                    case tornevo.Core.API.CustomFieldsTypesEnum.Date:
                        f.FormatInfo = tornevo.Core.Field.dateonly;
                        f.HAligh = HAlign.Right;
                        break;

                    case tornevo.Core.API.CustomFieldsTypesEnum.DateTime:
                        f.FormatInfo = tornevo.Core.Field.datetime;
                        f.HAligh = HAlign.Right;
                        break;

                    case tornevo.Core.API.CustomFieldsTypesEnum.Time:
                        f.FormatInfo = tornevo.Core.Field.timeonly;
                        f.HAligh = HAlign.Right;
                        break;

                    default:
                        break;
                }

            }

            return f;
            

            
        }

        internal static PivotGridField CreatePivotGridField(string key, PivotArea parea, ActivityEnum activity, CustomField[] customfields)
        {
            var p = new PivotGridField(key, parea);
            // Keys with the "_custom" prefix are the names produced by ConfigCustomFieldGridColumn
            // and are resolved back through the custom field array.
            if (key.StartsWith("_custom")) ConfigCustomFieldPivotColumn(p, customfields);
            else
            {
                // Caption and name both use the translation key "Report" + activity name + field
                // name.
                p.Caption = Translations.S("Report" + activity.ToString() + p.FieldName);
                p.Name = Translations.S("Report" + activity.ToString() + p.FieldName);
            }
            return p;
        }

        /// <summary>
        /// Returns the prototype's Clone() result cast to T, so callers change the returned item
        /// instead of the shared static prototype.
        /// </summary>
        private static T Clone<T>(T editor) where T : RepositoryItem
        {
            if (editor == null) SetupDefaultEditors();
            return editor.Clone() as T;
        }



        

        

        public static RepositoryItemTokenEdit NewTokenEdit()
        {
            return Clone(RI_TokenEdit);
        }

        public static RepositoryItemMemoEdit NewMultilineEdit()
        {
           return Clone(RI_MultilineEdit);
        }


        public static RepositoryItemCheckEdit NewCheckEdit_UserFavourite()
        {
            // The favourite column stores integers, so the checked state maps to 1 and 0 instead
            // of true and false.
            var editor = NewCheckEdit(CheckBoxStyle.SvgStar);
            editor.ValueChecked = 1;
            editor.ValueUnchecked = 0;
            return editor;
        }


        public static RepositoryItemCheckEdit NewCheckEdit(CheckBoxStyle style)
        {
            var editor = Clone(RI_CheckEdit);
            editor.CheckBoxOptions.Style = style;
            // Shows a null value as checked, overriding the prototype's unchecked null style.
            editor.NullStyle = StyleIndeterminate.Checked;
            return editor;
        }

        public static RepositoryItemHypertextLabel NewHyperTextLabel()
        {
            return Clone(RI_HypertextLabel);
        }

        #region Generics

        /// <summary>
        /// Creates a new T only to read its ColumnName. A null column compares null, so it matches
        /// only when that name is also null.
        /// </summary>
        public static bool IsCorrectColumn<T>(GridColumn column) where T : CommonFieldView, new()
        {
            return column?.FieldName == new T().ColumnName;
        }

        public static FieldView PrepareForUI(this CommonFieldView fieldview)
        {
            // A favourite column is replaced by a newly built FieldView_UserFavourite. Any other
            // field view, including null, is returned unchanged.
            if (fieldview?.ColumnName == Common_UserFavourite.CommonColumnName) return FieldView_UserFavourite();
            else return fieldview;
        }

        #endregion
    }

    public class PivotFieldView : FieldView
    {
        /// <summary>
        /// Every pivot field view starts with its expand button hidden and with no pivot area.
        /// </summary>
        public PivotFieldView()
        {
            this.HideExpandButton = true;
        }

        public PivotArea? PivotArea { get; set; } = null;
    }

    public class RowPivotFieldView : PivotFieldView
    {
        public RowPivotFieldView()
        {
            // Places the field in the pivot row area, with best-fit width.
            this.PivotArea = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.BestFit = true;
        }
    }


    public class ColumnRowPivotFieldView : PivotFieldView
    {
        public ColumnRowPivotFieldView()
        {
            // Places the field in the pivot column area, with best-fit width and one header line.
            this.PivotArea = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.BestFit = true;
            this.LineCount = 1;
        }
    }
}
