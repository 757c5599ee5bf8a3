/*
 * Defines a single-selection list of voucher types that renders each row as one HTML-formatted
 * cell, grouped by common category with a count. Rows are leaf, enabled and visible types without
 * a relative, ordered by vtyp_order. Whether a row can be selected depends on the
 * AvailableInModuleResult of the type that GetFirstInitialOrThis resolves it to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.API;

namespace tornevo.Core.ORM.ListViews {
    public class VoucherTypesView : ListView<VoucherType> {

        public VoucherTypesView() : base() {

            this.DefaultGridType = GridTypeEnum.Grid;
            this.DataEntity = DataEntityEnum.Non_Report;
            this.GridEnabled = true;
            this.PivotEnabled = false;
            this.IsGlobal = true;

            this.Columns = new string[] {
                nameof(ORM.Model.VoucherType.Caption),
                nameof(ORM.Model.VoucherType.NameUnbound),
                nameof(ORM.Model.VoucherType.ParentsHierarchyNamesExceptRoot),
                nameof(ORM.Model.VoucherType.CommonCategoryName),
                nameof(ORM.Model.VoucherType.RootHierarchyNameIfNeeded)
            };
            // These three columns are listed but hidden; their values appear only through the
            // matching placeholders in the HTML pattern below.
            this.HiddenCollumns = [
                nameof(ORM.Model.VoucherType.Caption),
                nameof(ORM.Model.VoucherType.ParentsHierarchyNamesExceptRoot),
                nameof(ORM.Model.VoucherType.RootHierarchyNameIfNeeded)
            ];


            // Bracketed names are placeholders, and three of them match the hidden columns. The
            // layout puts the caption enlarged on the left, two smaller coloured values beneath
            // it, and the root and parent hierarchy names right-aligned.
            var fieldViewTest = new FieldView() {
                AllowHtml = true,
                Multiline = true,
                UnboundHtmlPattern = "<p align=left><size=+2>[Caption]</size></p>" +
                                     "<p align=left><size=-1><color=@Success>[AllInvoiceTypeCodeNames]</color></size> <color=@Danger>[SpecialmyDATANotice]</color></p>" +
                                     "<p align=right><size=-1><color><b>[RootHierarchyNameIfNeeded]</b></color></size><size=-1>[ParentsHierarchyNamesExceptRoot]</size></p>"
            };
            this.Fields = new Dictionary<String, FieldView>() {
                { nameof(ORM.Model.VoucherType.ParentsHierarchyNamesExceptRoot), new FieldView(){GridInvisible=true}},
                { nameof(ORM.Model.VoucherType.RootHierarchyNameIfNeeded), new FieldView(){GridInvisible=true}},
                {nameof(ORM.Model.VoucherType.CommonCategoryName), new FieldView(){GroupRow = (DevExpress.Data.SummaryItemType.Count, null),
                                                                                 GridGroupIndex = 0}},
                { nameof(ORM.Model.VoucherType.NameUnbound),   fieldViewTest},
                {nameof(ORM.Model.VoucherType.Caption),   new FieldView(){GridInvisible = true}}
            };

            this.AddField(new Common_UserFavourite());
            this.DefaultProperties = new Tuple<string, bool>[] {
            };
            // Column filtering and sorting are off; searching goes through the find panel enabled
            // below.
            this.DisableGridFiltering = this.DisableGridSorting = true;
            this.HideTotalsRibbonGroups = true;
            this.ShowFindPanel = true;

            this.UserConfirm = UserConfirmEnum.Always;

            this.ShowGroupedColumns = false;
            this.HideGroupPanel = true;
            this.HideColumnHeaders = true;
            this.DisableCellHightlight = true;
            this.EditabilityState = EditabilityState.EditableInplace;
            this.AddDeleteState = false;
            this.HideButtonOnHover = true;
            this.GridStyle = CommonGridStyle.List_1;
            this.EnableRowSelection = RowSelectionKind.SingleRow;
        }

        /// <summary>
        /// An object that is not a VoucherType, or whose GetFirstInitialOrThis is not one, is
        /// rejected with a fixed message. Otherwise the availability result of the resolved type is
        /// returned. The flag parameters are not consulted.
        /// </summary>
        public override Result AllowEnabledRowSelection(ORMObject obj, bool issingeselection, bool askifnotrequired, bool allowifnotrequired, bool forTooltip) {
            if (obj is not VoucherType vt || vt.GetFirstInitialOrThis() is not VoucherType kind) return new Result("Invoice type not supported.");
            var r = kind.AvailableInModuleResult;
            return r;
        }


        public override object GetData(DateTime? from, DateTime? to, ActivityEnum? activity) {
            // The SQL filter keeps leaf, enabled and visible types with no vtyp_relative. Ordering
            // by vtyp_order happens in memory afterwards, and the date and activity arguments are
            // unused.
            return Core.Configuration.conn.ORMListObject<VoucherType>(@"
    vtyp_isleaf = 1 
and vtyp_enabled = 1
and vtyp_visible = 1 
and vtyp_relative is NULL").OrderBy(x => x.vtyp_order);
        }

        virtual protected bool CreateReport() { return true; }
    }
}
