/*
 * Adds an XLS export button to a general-accounts report and writes the grid to a file chosen by
 * the user. Clicking the button runs CreateReport. For a list of GeneralAccountsDataObject rows,
 * it clears grouping and sorting and inserts blank separator rows between record groups. It then
 * exports through DevExpress data-aware XLS options, with op_CustomizeCell rewriting each cell's
 * value and format. Afterwards it removes the rows whose RecordCode is 0 and turns the print
 * header and lines back on.
 */
using DevExpress.XtraEditors;
using tornevo.Core;
using tornevo.Core.API.Admin;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;
using System;
using System.CodeDom;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace DaltaVio.DX.Modules.Reports;

internal class GeneralAccountsReport01 : GeneralAccountsReport
{
    private CultureInfo culture_gr = new CultureInfo(Configuration.culture_name);

    internal GeneralAccountsReport01() :
        base()
    {
        // Lists the report's columns in display order; GLDebit and GLCredit stay in the set but
        // are hidden in the grid.
        Columns = new string[] { "GLNumber", "GLFullDatetime", "GLInvoice", "GLGeneric01", "GLCustomer", "GLCustomerAFM", "GLCode", "GLDebit", "GLCredit", "GLTransactionType01", "GLAmount", "GLItemDesc" };
        Fields["GLDebit"].HideColumn = true;
        Fields["GLCredit"].HideColumn = true;
    }

    public override void Init(MetaData metadata, DevExpress.XtraGrid.GridControl gc, DevExpress.XtraPivotGrid.PivotGridControl pc)
    {
        base.Init(metadata, gc, pc);
        // Registers the export button for ucPivotGrid forms; AlwaysTrue keeps it enabled, and
        // DisableIfInReadOnly = false keeps it usable on read-only forms.
        metadata.FormButtons.Add(new FormButton("exportedcolumns", "exportedcolumns", true, true,
            new DevExpress.XtraBars.ItemClickEventHandler(btnExport_Click),
            new EnabledBarItemCallback(metadata.AlwaysTrue),
            typeof(ucPivotGrid))
        { DisableIfInReadOnly = false });
    }

    private void btnExport_Click(object sender, EventArgs e)
    {
        CreateReport();
    }

    /// <summary>
    /// Returns false only when the list is empty or an exception is logged. It returns true when
    /// there is no grid view, when the dialog is cancelled, or after an export.
    /// </summary>
    protected override bool CreateReport()
    {
        if (GridControl != null)
        {
            var view = GridControl.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (view != null)
            {
                try
                {
                    var dialog = new System.Windows.Forms.SaveFileDialog();
                    // Shows the save dialog; the export runs only if this returns true, and the
                    // chosen path is read from dialog.FileName.
                    var doOpening = DevExpress.MailClient.Win.Controls.ExportControl.ExportDialog("XLS", dialog, _Program.mainFormNew);
                    if (doOpening)
                    {
                        var list = GridControl.DataSource as System.Collections.Generic.IList<tornevo.Core.ORM.Model.GeneralAccountsDataObject>;
                        // The hub's export button serves every report: another report's list is written as its grid shows it.
                        if (list == null) { DevExpress.MailClient.Win.Controls.ExportControl.ExportTo("XLS", dialog.FileName, null, null, view); return true; }
                        if (list.Count == 0) return false;
                        // Grouping and sorting are cleared so the grid shows rows in list order,
                        // which the separator rows depend on.
                        view.ClearGrouping();
                        view.ClearSorting();
                        view.OptionsPrint.PrintHeader = false;
                        view.OptionsPrint.PrintHorzLines = view.OptionsPrint.PrintVertLines = false;

                        try
                        {
                            // Data updates are batched so the grid refreshes once after all
                            // inserts.
                            view.BeginDataUpdate();
                            var code = list[0].RecordCode;
                            var type = list[0].GLRowType;
                            for (int i = 0; i < list.Count; i++)
                            {
                                // A new group starts when RecordCode changes, or when a group
                                // begun by a row type other than 10 or 11 meets a type 10 or 11
                                // row. For codes [5,5,7], a blank row goes in at index 2, giving
                                // [5,5,blank,7].
                                if (list[i].RecordCode != code || (type != 10 && type != 11 && (list[i].GLRowType == 10 || list[i].GLRowType == 11)))
                                {
                                    code = list[i].RecordCode;
                                    type = list[i].GLRowType;
                                    list.Insert(i, new GeneralAccountsDataObject());
                                    // Skips past the real row that the insert pushed to i+1, so it
                                    // isn't compared against itself again.
                                    i++;
                                }
                            }
                        }
                        finally
                        {
                            view.EndDataUpdate();
                        }

                        var op = new DevExpress.XtraPrinting.XlsExportOptionsEx();
                        op.CustomizeCell += op_CustomizeCell;
                        op.ExportType = DevExpress.Export.ExportType.DataAware;
                        DevExpress.MailClient.Win.Controls.ExportControl.ExportTo("XLS", dialog.FileName, null, null, view, op);
                        try
                        {
                            view.BeginDataUpdate();
                            for (int i = 0; i < list.Count; i++)
                            {
                                // Removes every row whose RecordCode is 0. The i-- keeps the index
                                // on the row that slid into the freed slot, so adjacent matches
                                // are not skipped.
                                if (list[i].RecordCode == 0) list.RemoveAt(i--);
                            }
                        }
                        finally
                        {
                            view.EndDataUpdate();
                            // Turns the header and both grid-line options back on after the
                            // export.
                            view.OptionsPrint.PrintVertLines = view.OptionsPrint.PrintHorzLines = view.OptionsPrint.PrintHeader = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Exc(ex);
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Formatting is replaced for every cell, and Handled = true tells the exporter to use these
    /// values.
    /// </summary>
    private void op_CustomizeCell(DevExpress.Export.CustomizeCellEventArgs ea)
    {
        ea.Formatting = new DevExpress.Export.XlFormattingObject();
        ea.Formatting.FormatType = DevExpress.Utils.FormatType.None;

        // Dates become dd/MM/yyyy text. Decimals are written as English-culture strings but
        // flagged Numeric with n2, for example 1234.5 → "1234.5". Other non-string values become
        // their ToString text.
        if (ea.Value is DateTime)
            ea.Value = ((DateTime)ea.Value).ToString("dd/MM/yyyy");
        else if (ea.Value is decimal)
        {
            ea.Value = ((decimal)ea.Value).ToString(Configuration.english_culture);
            ea.Formatting = new DevExpress.Export.XlFormattingObject();
            ea.Formatting.FormatType = DevExpress.Utils.FormatType.Numeric;
            ea.Formatting.FormatString = "n2";
        }
        else if (ea.Value != null && !(ea.Value is string))
        {
            ea.Value = ea.Value.ToString();
        }
        ea.Handled = true;
    }



}
