using tornevo.Core.API;

namespace tornevo.Core.Services.AADE.DigitalDeliveryNote.Integration
{
    /// <summary>
    /// Interface for AADE Digital Delivery Note API operations
    /// </summary>
    public interface IAADEDigitalDeliveryNoteAPI
    {
        #region Delivery Note Operations

        /// <summary>
        /// Registers a transfer of goods (DIMOSIEUSI)
        /// </summary>
        /// <param name="request">The transfer registration request</param>
        /// <returns>The transfer registration result</returns>
        Task<Result<DDNResponseDoc<RegisterTransferResponse>>> RegisterTransfer(RegisterTransferRequest request);

        /// <summary>
        /// Confirms delivery outcome (APODOXI)
        /// </summary>
        /// <param name="request">The delivery confirmation request</param>
        /// <returns>The delivery confirmation result</returns>
        Task<Result<DDNResponseDoc<ConfirmDeliveryOutcomeResponse>>> ConfirmDeliveryOutcome(ConfirmDeliveryOutcomeRequest request);

        /// <summary>
        /// Rejects a delivery note (APORRIPSI)
        /// </summary>
        /// <param name="request">The rejection request</param>
        /// <returns>The rejection result</returns>
        Task<Result<DDNResponseDoc<RejectDeliveryNoteResponse>>> RejectDeliveryNote(RejectDeliveryNoteRequest request);

        /// <summary>
        /// Gets delivery note status
        /// </summary>
        /// <param name="request">The status request</param>
        /// <returns>The delivery note status</returns>
        Task<Result<DeliveryNoteStatusResponse>> GetDeliveryNoteStatus(GetDeliveryNoteStatusRequest request);

        /// <summary>
        /// Generates a full group QR code
        /// </summary>
        /// <param name="request">The QR code generation request</param>
        /// <returns>The QR code generation result</returns>
        Task<Result<GenerateGroupQRCodeAadeResponse>> GenerateGroupQRCode(GenerateGroupQRCodeRequest request);

        /// <summary>
        /// Requests details of a full group QR code
        /// </summary>
        /// <param name="request">The QR code details request</param>
        /// <returns>The QR code details result</returns>
        Task<Result<RequestGroupQRDetailsAadeResponse>> RequestGroupQRDetails(RequestGroupQRDetailsRequest request);

        #endregion
    }
}
