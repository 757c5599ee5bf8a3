/*
 * Shows notifications in a read-only grid without column headers, newest first. The constructor
 * picks the visible columns and per-field settings. Init runs the base setup, then stores the
 * metadata and prepares its bar items.
 */
using System;
using System.Collections.Generic;

using DevExpress.XtraGrid;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraScheduler;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Columns;

using tornevo.Core;
using static tornevo.Core.Configuration;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.ListViews;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace DaltaVio.DX.Modules.Reports
{
    class NotificationsView : ListView_UI<Notification>
    {
        internal int RecordsToShow = 0;
        internal NotificationsView() : base()
        {
            DefaultGridType = GridTypeEnum.Grid;//grid
            DataEntity = DataEntityEnum.Notification;
            GridEnabled = true;
            PivotEnabled = false;
            IsGlobal = true;
            Columns = new string[] {
                nameof(Notification.Title),
                nameof(Notification.DateCreated),
                nameof(Notification.Description),
                nameof(Notification.NotesWithCaption),
            };

            // Unlike the backup and attachment views, filtering and sorting stay enabled here.
            // DateCreated is marked below for a descending sort.
            DisableGridFiltering = DisableGridSorting = false;
            // Status and ReadByUser have field settings but are not in Columns. Description
            // appears only in the edit form, and NotesWithCaption appears in neither the grid nor
            // the edit form.
            Fields = new Dictionary<string, FieldView>
            {
                { nameof(Notification.DateCreated),new FieldView {Editable = false, HAligh=HAlign.Right, FormatInfo = Field.datetime_noseconds, SortDescending=true} },

                { nameof(Notification.Title),new FieldView {EditFormInvisible = true, Editable = false} },
                { nameof(Notification.Status),new FieldView {Editable = false} },
                { nameof(Notification.ReadByUser),new FieldView {Editable = true} },

                { nameof(Notification.Description),new FieldView {GridInvisible = true} },
                { nameof(Notification.NotesWithCaption),new FieldView {GridInvisible = true,EditFormInvisible=true} }
            };
            DefaultProperties = new Tuple<string, bool>[0];
            HideTotalsRibbonGroups = true;

            UserConfirm = UserConfirmEnum.UserConfirmDataBeforeSave;
            ShowGroupedColumns = false;
            HideGroupPanel = true;
            HideColumnHeaders = true;

            DisableCellHightlight = true;

            EditabilityState = EditabilityState.Immutable; // edited only in the detail view, never in this grid
        }
        MetaData metadata { get; set; }
        public override void Init(MetaData metadata, GridControl gc, PivotGridControl pc)
        {
            base.Init(metadata, gc, pc);
            this.metadata = metadata;
            // Called after base.Init and after the metadata is stored, so bar items are prepared
            // on the metadata the base view was initialised with.
            metadata.PrepareBarItems();
        }


        protected virtual bool CreateReport()
        {
            return true;
        }
    }
}
