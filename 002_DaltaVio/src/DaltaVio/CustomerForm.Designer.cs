using System;
using System.Data;
using System.Windows.Forms;

namespace DaltaVio
{
    partial class CustomerForm
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void gridView1_CustomRowFilter(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
        {
            int InvoiceType = 0;
                        
            try
            {
                if (include_cancelled)
                {
                    e.Handled = true;
                    return;
                }
                object row = this.gridView1.GetRow(this.gridView1.GetRowHandle(e.ListSourceRow));
                if (row is DataRowView)
                {
                    if (ConvertOrNull<int>((row as DataRowView).Row["invi_code"]) is int invoice_code && ConvertOrNull<int>((row as DataRowView).Row["invi_type"]) is int invoice_type)
                    {
                        InvoiceType = invoice_type;

                        if( ConvertOrNull<int>((row as DataRowView).Row["invi_type_lastrelative"]) is int voucher_type_id &&
                            voucher_type_id  > 0 && tornevo.Core.PersistentData.ObjectLists.GetVoucherType(voucher_type_id)?.IsCancel == true)
                        {
                            e.Visible = false;
                            e.Handled = true;
                            return;
                        }

                        if (tornevo.Core.PersistentData.ObjectLists.GetVoucherType(InvoiceType).IsCancel)
                        {
                            e.Visible = false;
                            e.Handled = true;
                            return;
                        }
                    }
                }
                e.Handled = true;
            }catch(Exception ex)
            {
                tornevo.Core.Log.Exc(ex);
                e.Handled = true;
            }

            return;
        }

        private static string FindHrefs(string input)
        {
            // \s - matches any whitespace character (equal to [\r\n\t\f\v ])
            // *  - zero or more matches
            // \S - matches any non-whitespace character (equal to [^\r\n\t\f\v ])
            // +  - one or more matches
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex( "href\\s*=\\s*(?:\"(?<1>[^\"]*)\"|(?<1>\\S+))", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            for (System.Text.RegularExpressions.Match match = re.Match(input); match.Success; match = match.NextMatch())
            {
                if (match.Groups.Count == 2) return match.Groups[1].Value;
            }

            return null;
        }

        private void rih_invoicename_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            string reference_id = e.EditValue as string;

            if (reference_id != null)
            {
                string InvoiceCode = FindHrefs(reference_id ?? "0" );

                if (int.TryParse(InvoiceCode, out int Code) && Code > 0)
                {
                    var Invoice = tornevo.Core.Configuration.conn.ORMObject<tornevo.Core.ORM.Model.Invoice>(Code);

                    if (Invoice != null)
                    {
                        InvoiceForm.PrintPreviewInvoices(new tornevo.Core.ORM.Model.Invoice[] { Invoice }, false);
                    }
                }
            }
        }
    }
}
