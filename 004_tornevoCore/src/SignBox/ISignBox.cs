/*
 * Contract for a signing device: it signs invoices directly or, through a POS terminal,
 * asynchronously, produces Z reports, and exposes status, error, warning and file-location
 * properties. Both signing methods are generic over ISignBoxInvoiceData and return an optional
 * pair of signature strings wrapped in Result.
 */
using tornevo.Core.API;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model;
using TransmissionTypes = tornevo.Core.API.TransmissionTypes;

namespace tornevo.Core.SignBox
{
    public partial interface ISignBox
    {
        void Init(string appdir = null);

        void CheckStatus(bool tryall, string port_ip = null);

        Result<string> MakeZReport(ZRequest zrequest);

        /// <summary>
        /// A successful Result may still hold null, so test for a value before reading signature96
        /// or signatureQR.
        /// </summary>
        Result<(string signature96, string signatureQR)?> SignInvoice<T>(T idata, Invoice invorm) where T : ISignBoxInvoiceData;

        /// <summary>
        /// Async counterpart that also takes a POS terminal and the transmission type.
        /// </summary>
        Task<Result<(string signature96, string signatureQR)?>> SignInvoicePOS<T>(T idata, Invoice invorm, POSTerminal IPOSTerminal, TransmissionTypes requestType) where T: ISignBoxInvoiceData;
        
        void SetMinistryKey(string key);
         
        string SetDetails(string[] lines);

        string InputFilename { get; set; }

        string BoxFiles { get; }
        string BoxBackupFiles { get; }
        string SerialNo { get; }
        int ChangesLeft { get; }

        Result<string> GetDetails(bool forceget);
        string VersionInfo { get; }
        DateTime GetTime();
        long CurrentVersion { get; }
        bool DetailsOnPopup { get; }
        short InvokeDetailsPopup();
        bool PromptForMinistryKey { get; }

        BoxStatusEnum BoxStatus { get; }

        void zStatusView();
        void RequestStop();
        string BoxError { get; }
        string BoxWarning { get; }
        short BoxErrorWarningNumber { get; }
        void SetActivationKey(string serialkey);
        void eFilesView();
    }

}
