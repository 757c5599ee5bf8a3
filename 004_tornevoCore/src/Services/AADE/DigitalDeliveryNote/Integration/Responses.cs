/*
 * Models the results of the delivery note write calls. DDNResponseDoc<T> extends Result and wraps
 * one response of type T. AADEDeliveryNoteResponseBase holds the fields all three responses share:
 * index, optional status code and optional errors. RegisterTransferResponse,
 * ConfirmDeliveryOutcomeResponse and RejectDeliveryNoteResponse each add one optional mark.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests.MyData;

namespace tornevo.Core.Services.AADE.DigitalDeliveryNote.Integration
{
    /// <summary>
    /// The constraint limits T to IAADEDeliveryNoteResponse types.
    /// </summary>
    public class DDNResponseDoc<T> : Result where T : IAADEDeliveryNoteResponse
    {
        [ModelPropertyAPI("response", DataProvision.Generated)]
        public T Response { get; set; }
    }

    public class AADEDeliveryNoteResponseBase : IAADEDeliveryNoteResponse
    {
        [ModelPropertyAPI("index", DataProvision.Generated)]
        public int Index { get; set; }

        /// <summary>
        /// Nullable, so an omitted status code stays null rather than taking the enum's default
        /// value.
        /// </summary>
        [ModelPropertyAPI("statusCode", DataProvision.OnlyIfPresent)]
        public ResponseTypeStatusCodeEnum? StatusCode { get; set; }

        [ModelPropertyAPI("errors.error", DataProvision.OnlyIfPresent)]
        public DDNResponseError[] Errors { get; set; }
    }

    public class DDNResponseError
    {
        [ModelPropertyAPI("message", DataProvision.Generated)]
        public string Message { get; set; }

        [ModelPropertyAPI("code", DataProvision.Generated)]
        public int Code { get; set; }
    }

    /// <summary>
    /// TransferMark, like the other subclasses' marks, is nullable and OnlyIfPresent, so it may be
    /// null on a response.
    /// </summary>
    public class RegisterTransferResponse : AADEDeliveryNoteResponseBase
    {
        [ModelPropertyAPI("transferMark", DataProvision.OnlyIfPresent)]
        public long? TransferMark { get; set; }
    }

    public class ConfirmDeliveryOutcomeResponse : AADEDeliveryNoteResponseBase
    {
        [ModelPropertyAPI("deliveryOutcomeMark", DataProvision.OnlyIfPresent)]
        public long? DeliveryOutcomeMark { get; set; }
    }

    public class RejectDeliveryNoteResponse : AADEDeliveryNoteResponseBase
    {
        [ModelPropertyAPI("rejectMark", DataProvision.OnlyIfPresent)]
        public long? RejectMark { get; set; }
    }
}
