using System;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.SignBox;
using tornevo.Core.Services.AADE.DigitalClient.Validation;

namespace tornevo.Core
{
    /// <summary>
    /// Program-wide settings and hooks used by invoicing.
    /// </summary>
    public static class Configuration2
    {
        /// <summary>
        /// The options that connect to the database *Options* table.
        /// </summary>
        public static Options options => Configuration.options as Options;
        /// <summary>
        /// The invoice language from the options, or the default value when it is not set.
        /// </summary>
        public static CultureNamesEnum Language => options?.GetItem(OptItems.InvoiceLanguage, false)?.ValueEnum<CultureNamesEnum>() ?? default;
        /// <summary>
        /// Starts null, and nothing in this class assigns it.
        /// </summary>
        public static Data data = null;
        /// <summary>
        /// The signbox
        /// </summary>
        public static ISignBox ActiveSignBox;
        /// <summary>
        /// The user sent to the digital client validation service.
        /// </summary>
        public static UserInfo DCLUserInfo = new UserInfo
        {
            EntityVatNumber = null,
            UserId = "user001",
            Role = "ServiceManager"
        };
        /// <summary>
        /// Hook for opening a spreadsheet. It starts null, and invoking it before it is assigned
        /// throws a NullReferenceException.
        /// </summary>
        public static Func<string, string, Result> OpenSpreadsheetInApp = null;

        #region Invoices_Export
        /// <summary>
        /// Being generic, each closed type such as InvoicesExport&lt;SomeInvoice&gt; has its own
        /// static hook, so a hook assigned for one invoice type does not serve another.
        /// </summary>
        public static class InvoicesExport<T> where T : Invoice, new()
        {
            /// <summary>
            /// The core's export (API.InvoicesExport) unless a host assigns another for that T.
            /// </summary>
            public static Func<InvoiceExportArgs<T>, Result<object>> Invoices_Export = API.InvoicesExport<T>.Invoices_Export;
        }

        /// <summary>
        /// The arguments used when invoking <see cref="InvoicesExport{T}.Invoices_Export"/> for invoice export
        /// </summary>
        /// <typeparam name="T">The type of the export</typeparam>
        /// <param name="Provider">The API provider</param>
        /// <param name="ShowWarnings">Whether warnings are shown</param>
        /// <param name="ExportTxt">Request processing results in csv and txt files to be imported to myAADE</param>
        /// <param name="CultureName">The culture to generate the invoices in</param>
        /// <param name="FileName">The filename to export the invoices to</param>
        public record InvoiceExportArgs<T>(Provider<T> Provider, bool ShowWarnings, bool ExportTxt, CultureNamesEnum CultureName, string FileName) where T : Invoice, new();
        #endregion
    }
}
