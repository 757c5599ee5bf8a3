using tornevo.Core.API;
using tornevo.Core.ORM.Model.External.AADE.DDN;
using tornevo.Core.Services.AADE.DigitalClient.Validation;

namespace tornevo.Core.Services.AADE.DigitalDeliveryNote
{
    /// <summary>
    /// Interface for Digital Delivery Note Service that provides a unified API interface
    /// </summary>
    public interface IDigitalDeliveryNoteService
    {
        #region Core Operations

        /// <summary>
        /// Registers a transfer of goods (DIMOSIEUSI)
        /// </summary>
        /// <param name="data">Transfer registration data</param>
        /// <param name="userInfo">The user information</param>
        /// <param name="tryToSync">Whether to attempt synchronization with AADE</param>
        /// <returns>The transfer registration result</returns>
        Task<Result<DDNRegisterTransferResult>> RegisterTransfer(RegisterTransferData data, UserInfo userInfo = null, bool tryToSync = true);

        /// <summary>
        /// Confirms delivery outcome (APODOXI)
        /// </summary>
        /// <param name="data">Delivery confirmation data</param>
        /// <param name="userInfo">The user information</param>
        /// <param name="tryToSync">Whether to attempt synchronization with AADE</param>
        /// <returns>The delivery confirmation result</returns>
        Task<Result<DDNConfirmDeliveryOutcomeResult>> ConfirmDeliveryOutcome(ConfirmDeliveryOutcomeData data, UserInfo userInfo = null, bool tryToSync = true);

        /// <summary>
        /// Rejects a delivery note (APORRIPSI)
        /// </summary>
        /// <param name="data">Rejection data</param>
        /// <param name="userInfo">The user information</param>
        /// <param name="tryToSync">Whether to attempt synchronization with AADE</param>
        /// <returns>The rejection result</returns>
        Task<Result<DDNRejectDeliveryNoteResult>> RejectDeliveryNote(RejectDeliveryNoteData data, UserInfo userInfo = null, bool tryToSync = true);

        /// <summary>
        /// Gets delivery note status
        /// </summary>
        /// <param name="mark">The delivery note mark</param>
        /// <param name="issuerVatNumber">Optional issuer VAT number for shipping type 9.1.11</param>
        /// <param name="userInfo">The user information</param>
        /// <returns>The delivery note status result</returns>
        Task<Result<DDNGetStatusResult>> GetDeliveryNoteStatus(long mark, string issuerVatNumber = null, UserInfo userInfo = null);

        /// <summary>
        /// Generates a full group QR code
        /// </summary>
        /// <param name="data">QR code generation data</param>
        /// <param name="userInfo">The user information</param>
        /// <param name="tryToSync">Whether to attempt synchronization with AADE</param>
        /// <returns>The QR code generation result</returns>
        Task<Result<DDNGenerateGroupQRCodeResult>> GenerateGroupQRCode(GenerateGroupQRCodeData data, UserInfo userInfo = null, bool tryToSync = true);

        /// <summary>
        /// Requests details of a full group QR code
        /// </summary>
        /// <param name="data">QR code details request data</param>
        /// <param name="userInfo">The user information</param>
        /// <returns>The QR code details result</returns>
        Task<Result<DDNRequestGroupQRDetailsResult>> RequestGroupQRDetails(RequestGroupQRDetailsData data, UserInfo userInfo = null);

        #endregion
    }
}
