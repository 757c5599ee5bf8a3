/*
 * Adapts the invoice document report to documents received from other parties. It puts the
 * expenses classification pair in place of the income pair and gives that column its own editor.
 * It also hides the base report's ribbon buttons and binds a separate set of buttons. Init must
 * run before SetBarItemsState or SynchProperties, because it is what assigns the fb_ button fields
 * those methods read. Any change to the selected rows and every reload refresh the buttons'
 * visibility and enabled state. RequestAllDocs fetches the documents, loads them and then fires
 * that reload.
 */
using tornevo.Core.API.mydata;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model.myDATA;
using System;
using System.Collections.Generic;
using static tornevo.Core.ORM.ListViews.ListView;
using System.Collections.Specialized;
using System.Linq;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM;
using DevExpress.XtraEditors.Repository;
using tornevo.Core.ORM.Model;
using static tornevo.Core.Configuration;

namespace DaltaVio.DX.Modules.Reports
{
    class InvoiceDocFromOtherReport : InvoiceDocReport
    {
        internal InvoiceDocFromOtherReport() : base(DataEntityEnum.InvoiceDocFromOtherReport)
        {
            // Returns early when base initialization did not finish, leaving columns and fields as
            // the base set them.
            if (!InitResult.Finished) return;

            var x = Columns.ToList();
            // The base column list must contain the income pair; otherwise IndexOf gives -1 and
            // the indexer throws. Replacing the entry in place keeps the expenses pair at the
            // income pair's position.
            var ind = x.IndexOf("invoicerowtype_incomeClassificationPair");
            x[ind] = "invoicerowtype_expensesClassificationPair";
            Columns = x.ToArray();

            // Called with null here; SetupClassificationFieldForDetailView later passes the item
            // stored in this field back in, along with each invoice's type.
            var ri = SetupEditorForClassificationPair(null, MyDataListTypesEnum.InvoiceDocReport);
            Fields.Add("invoicerowtype_expensesClassificationPair", new FieldView()
            {
                RepositoryItem = ri,
                ApplyValueAllRows = RowPositionEnum.FieldFocusedRow,
                Editable = true
            });

            UseFullNameForColumnCaptions = false;
            NameForColumnCaptions = DataEntityEnum.Invoice.ToString();
            EnableRowSelection = RowSelectionKind.RowsAndGroupRows;
            EnableMasterDetail = true;
            DisableGridFiltering = DisableGridSorting = true;
        }

        public override string GetReportTitle() => Resource1.InvoiceDocFromOtherReport + CaptionNoticeForTitle(false);

        public override void Init(MetaData metadata, DevExpress.XtraGrid.GridControl gc, DevExpress.XtraPivotGrid.PivotGridControl pc)
        {
            // Union appends the hidden columns while dropping any that are already listed.
            Columns = Columns.Union(HiddenCollumns).ToArray();

            GridControl = gc;
            PivotControl = pc;
            this.metadata = metadata;

            // The base report's buttons are registered as hidden together with their ribbon keys,
            // so the expenses-specific buttons bound below replace them.
            HiddenBarItems.AddRange([(fb_showonlypending, "mydata_onlypending"), (fb_sendinvoices, "mydata_sendinvoices"),
                (fb_sendclassifications, "mydata_sendclassifications"), (fb_cancelinvoices, "mydata_cancelinvoices"), (fb_requestall, "mydata_requestall")]);

            // Send is enabled only when both the common checks and SendInvoicesEnabled pass;
            // cancelling goes through the IAPR provider.
            fb_sendinvoicesexpenses = metadata.BindRibbonButton("mydata_sendinvoices_expenses", async item => await SendInvoices(), o => CommonEnabled(o) && SendInvoicesEnabled(o), false);
            fb_cancelinvoicesexpenses = metadata.BindRibbonButton("mydata_cancelinvoices_expenses", async item => await CancelInvoice(MyDATAProviders.Provider_IAPR), o => false, false);
            

            fb_sendclassificationsfromothers = metadata.BindRibbonButton("mydata_sendclassificationsfromothers", item => { SendExpensesClassificationsFromOthers(); }, o => false, false);
            fb_requestdocsfromothers = metadata.BindRibbonButton("mydata_requestdocsfromothers", item => RequestAllDocs(MyDATAProviders.Provider_IAPR), o => false, false);
            fb_showonlypendingfromothers = metadata.BindRibbonButton("mydata_onlypendingfromothers", item => TogglePendingFilter(item), metadata.AlwaysTrue, false);

            // Buttons must be bound and prepared before SynchProperties, which reads the Down
            // state of the pending toggle bound above.
            metadata.PrepareBarItems();
            SynchProperties();

            SelectedObjectCodes.CollectionChanged += SelectedObjectCodes_CollectionChanged;

            OnReload += InvoiceDocReport_OnReload;
        }

        protected override void SynchProperties()
        {
            // The pending-only filter follows the pressed state of this report's own toggle, not
            // the base one.
            ShowOnlyPending = (fb_showonlypendingfromothers.control as BarButtonItem).Down;
        }

        private void InvoiceDocReport_OnReload()
        {
            SetBarItemsState();
        }

        protected override void SetupClassificationFieldForDetailView(InvoicesDocDataObject inv)
        {
            // The classification type comes from the first correlated entry when the check yields
            // one. Otherwise it falls back to the invoice header's type.
            var invType = tornevo.Core.API.Invoices.CheckCorrelatedTypeForClassification(inv.CorrelatedInfo?.FirstOrDefault());
            if (!invType.HasValue) invType = inv.AadeBookInvoiceType.invoiceHeader.invoiceType;

            var ri = Fields["invoicerowtype_expensesClassificationPair"].RepositoryItem as RepositoryItemTreeListLookUpEdit;
            SetupEditorForClassificationPair(ri, MyDataListTypesEnum.InvoiceDocReport, true, invType);
        }

        private bool SendExpensesClassificationsFromOthersEnabled(BarItem obj)
        {
            return false;
        }

        private void SendExpensesClassificationsFromOthers()
        {
        }

        private void SelectedObjectCodes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SetBarItemsState();
        }

        protected override void SetBarItemsState()
        {
            // Other buttons are hidden first, then this report's buttons are made visible again.
            HideOtherBarItems();

            fb_sendinvoicesexpenses.control.Visibility = BarItemVisibility.Always;
            var v = SendInvoicesEnabled(fb_sendinvoicesexpenses.control);
            // Enabled is written only when it differs, avoiding redundant updates to the bar item.
            if (v != fb_sendinvoicesexpenses.control.Enabled)
                fb_sendinvoicesexpenses.control.Enabled = v;


            fb_showonlypendingfromothers.control.Visibility = BarItemVisibility.Always;
            fb_requestdocsfromothers.control.Visibility = BarItemVisibility.Always;
            fb_sendclassificationsfromothers.control.Visibility = BarItemVisibility.Always;
            var v1 = SendExpensesClassificationsFromOthersEnabled(fb_sendclassificationsfromothers.control);
            if (v1 != fb_sendclassificationsfromothers.control.Enabled)
                fb_sendclassificationsfromothers.control.Enabled = v1;

            fb_cancelinvoicesexpenses.control.Visibility = BarItemVisibility.Always;
            var v2 = CancelInvoiceEnabled(fb_cancelinvoicesexpenses.control);
            if (v2 != fb_cancelinvoicesexpenses.control.Enabled)
                fb_cancelinvoicesexpenses.control.Enabled = v2;
        }

        protected async override void RequestAllDocs(MyDATAProviders myDATAProviders)
        {
            var res = await tornevo.Core.API.mydata.Invoices.RequestdDocsFromOthers();
            // A cancelled request stops here with nothing loaded and no reload.
            if (res.UserCancelled) return;
            res.CheckAndShow(); // errors of the request are shown; the rest are loaded below
            var r = new RequestedInvoices<RequestedDoc, ResponseType>(res, myDATAProviders, AllowedChanges.CheckOnly);
            // RequestKind must have a value; invoices and cancelled invoices from the response are
            // loaded in check-only mode.
            r.LoadRequestedInvoices(res.RequestKind.Value, new Tagged<AadeBookInvoiceType>(res.Object.invoicesDoc.invoice), new Tagged<CancelledInvoiceType>(res.Object.cancelledInvoicesDoc.cancelledInvoice), AllowedChanges.CheckOnly);
            // Raising reload runs InvoiceDocReport_OnReload, which refreshes the button states for
            // the new data.
            InvokeOnReload();
        }

        public override object GetData(DateTime? from, DateTime? to, ActivityEnum? activity)
        {
            // The passed activity is ignored and the provider activity is always used.
            return base.GetData(from, to, ActivityEnum.provider);
        }

    }
}
