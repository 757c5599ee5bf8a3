/*
 * Builds an invoice report from a stored invoice and writes it as a PDF and/or tab-separated UTF-8
 * text file into the app's temp directory. The first Export wraps an ORM object in a provider and
 * passes it to the second. The second checks that the invoice exists, loads its related data,
 * fills the report and returns the report inside a Result.
 */
using DaltaVio;
using DaltaVio.API;

namespace DaltaVio.API
{
    internal class Invoice : APIClass
    {
        internal static string exportfilenameprefix = "view";

        /// <summary>
        /// The object is cast with as, so a non-invoice object is passed on as null.
        /// </summary>
        internal static Result<DaltaVio.API.Invoices.Reports.IInvoiceReport> Export<T>(ORM.ORMObject ormobject, string language = null, bool exportpdf = true, bool exporttxt = false, string filename = null) where T:DaltaVio.API.Invoices.Reports.IInvoiceReport,new()
        {
            return Export<T>(new Provider<Model.Invoice>(ormobject as DaltaVio.Model.Invoice),language,exportpdf,exporttxt,filename);
        }

        internal static Result<DaltaVio.API.Invoices.Reports.IInvoiceReport> Export<T>(Provider<Model.Invoice> provider, string language = null, bool exportpdf = true, bool exporttxt = false, string filename =  null) where T : DaltaVio.API.Invoices.Reports.IInvoiceReport,new()
        {
            Result<DaltaVio.API.Invoices.Reports.IInvoiceReport> result = new Result<DaltaVio.API.Invoices.Reports.IInvoiceReport>();
            // When the existence check fails, returns at once without loading data or writing
            // files.
            if (!result.Check(provider.CheckObjectExists())) return result;

            // Options row with a non-null cust_code, whose code is passed to LoadOwner below.
            Model.Options options = Connection.ORMObject<Model.Options>("cust_code is not null");

            provider.Object.LoadChildren();
            provider.Object.LoadForeignKeyObjects();
            provider.Object.LoadOwner(options.cust_code);
            Model.InvoiceForReport invoiceforreport = new Model.InvoiceForReport(provider.Object);
            // The report's data source is a one-item list holding just this invoice.
            T invoicereportobject = new T()
            {
                Language = language,
                DataSource = new System.Collections.Generic.List<Model.InvoiceForReport>()
                {
                    invoiceforreport
                }
            };
            // Init runs after Language and DataSource are set and before either export.
            invoicereportobject.Init();
            if(exportpdf)
            {
                // With filename null, the path is app_temp_dir followed by " \view.pdf".
                invoicereportobject.ExportToPdf(Program.app_temp_dir + @" \" + (filename ?? exportfilenameprefix) + ".pdf");
            }
            if(exporttxt)
            {
                // Uses the same name rule with .txt, separating columns with a tab.
                invoicereportobject.ExportToText(Program.app_temp_dir + @" \" + (filename ?? exportfilenameprefix) + ".txt", new DevExpress.XtraPrinting.TextExportOptions("\t", System.Text.Encoding.UTF8)
                );
            }
            // The report is returned even when neither export flag is set.
            result.Object = invoicereportobject;
            return result;
        }
    }
}
