/*
 * Defines attachment views over file records, shown as tiles or as a grid. The abstract base sets
 * the shared columns, including tile slot names, and the field settings, and wraps incoming data
 * in a binding list. Each subclass supplies GetData. AllAttachmentsView defaults to tiles, maps
 * tile slots onto file properties and returns every file record. InvoiceAttachmentsView narrows
 * the data to one invoice's attachments and uses compact tiles. Base constructors run first, so
 * each subclass overrides what its parent set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Dynamic;

using static tornevo.Core.Configuration;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.ListViews;

using DevExpress.XtraScheduler;
using DevExpress.XtraCharts;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace DaltaVio.DX.Modules.Reports
{
    class InvoiceAttachmentsView : AllAttachmentsView
    {
        internal InvoiceAttachmentsView() : base()
        {
            // Repeats the parent's flavour; only the template and the data source differ from
            // AllAttachmentsView.
            TileView_Flavour = "4";
            TileView_Template = TileViewTemplateEnum.CompactHeight;
            AddDeleteState = true;
        }
        internal override IEnumerable<ITimeValue> GetData(ORMObject parentrecord)
        {
            // Returns an empty list when the parent is null, is not an Invoice, or has null
            // Attachments, so the view never receives null.
            return (parentrecord as Invoice)?.Attachments ?? new List<FilesInfo>();
        }
    }

    class AllAttachmentsView : AttachmentsView
    {
        internal AllAttachmentsView() : base()
        {
            // Replaces the Grid default set by the base constructor, which has already run.
            DefaultGridType = GridTypeEnum.Tiles;//tiles

            TileView_Columns["Title"] = nameof(FilesInfo.Description);
            TileView_Columns["Subtitle"] = nameof(FilesInfo.EntityRecordDescription);
            TileView_Columns["Details"] = nameof(FilesInfo.FullFilename);
            TileView_Columns["Read"] = nameof(FilesInfo.IsAttached);//is attached in database
            TileView_Columns["Date"] = nameof(FilesInfo.DateTimeAdded);
            // The Priority slot is mapped to no property.
            TileView_Columns["Priority"] = null;

            TileView_Flavour = "4";
            TileView_Template = TileViewTemplateEnum.Default;

            EditabilityState = EditabilityState.Immutable; // edited only from the invoice (the source list), never in this grid
            AddDeleteState = true;
        }
        internal override IEnumerable<ITimeValue> GetData(ORMObject parentrecord)
        {
            // Ignores the parent record and loads every file record from the connection into a
            // list.
            return conn.ORMListObject<FilesInfo>().ToList();
        }
    }
    /// <summary>
    /// a view witch lists all attachments. Can be used from many parent records
    /// </summary>
    abstract class AttachmentsView : TileView<FilesInfo>
    {
        internal abstract IEnumerable<ITimeValue> GetData(ORMObject parentrecord);
        internal AttachmentsView() : base()
        {
            DefaultGridType = GridTypeEnum.Grid;//grid
            DataEntity = DataEntityEnum.FilesInfo;
            GridEnabled = true;
            PivotEnabled = false;
            IsGlobal = true;
            // The list mixes FilesInfo properties with the tile slot names that AllAttachmentsView
            // maps through TileView_Columns.
            Columns = new string[] {
                nameof(FilesInfo.Filename),
                nameof(FilesInfo.Description),
                nameof(FilesInfo.DateTimeAdded),


                nameof(FilesInfo.FullFilename),
                nameof(FilesInfo.IsAttached),
                nameof(FilesInfo.EntityRecordDescription),

                nameof(FilesInfo.Visible),//this is needed for defining visibility for tiles

                //specific for tileview. Both grid and tile, both overriding
                "Title",
                "Subtitle",
                "Details",
                "Read",
                "Date",
                "Priority",

            };

            DisableGridFiltering = DisableGridSorting = true;
            Fields = new Dictionary<string, FieldView>
            {
                { nameof(FilesInfo.Visible),new FieldView { HideColumn = true} },

                { nameof(FilesInfo.Filename),new FieldView {Sort = false, Editable = false} },
                { nameof(FilesInfo.Description),new FieldView {Sort = false, Editable = true} },
                { nameof(FilesInfo.DateTimeAdded),new FieldView {Sort = false, Editable = false} },

                { nameof(FilesInfo.EntityRecordDescription),new FieldView {Sort = false, Editable = true} }
            };
            DefaultProperties = new Tuple<string, bool>[0];
            HideTotalsRibbonGroups = true;

            UserConfirm = UserConfirmEnum.UserConfirmDataBeforeSave;
            ShowGroupedColumns = false;
            HideGroupPanel = true;
            HideColumnHeaders = false;

            DisableCellHightlight = true;
        }

        public override object CreateBindingList(IEnumerable<ITimeValue> data)
        {
            // Cast throws InvalidCastException if any item is not a FilesInfo. ToList materialises
            // the sequence before it is wrapped.
            return new BindingList<FilesInfo>(data.Cast<FilesInfo>().ToList());
        }

        protected virtual bool CreateReport()
        {

            return true;
        }
    }
}
