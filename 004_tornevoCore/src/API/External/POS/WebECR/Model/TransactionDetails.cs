/*
 * Describes the transaction details returned by the provider's /transaction/{id}/ endpoint, with
 * each property bound to a response key by ModelProperty, such as TID to TerminalId.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API.External.POS.WebECR.Model
{
    [WebECRProvider("/transaction/{id}/", APISchemaKind.ResponseModel)]
    public class TransactionDetails
    {
        [ModelProperty("VoidTimestamp")]
        public virtual string? VoidTimestamp { get; set; }

        [ModelProperty("Approved")]
        public virtual bool Approved { get; set; }

        [ModelProperty("Voided")]
        public virtual bool Voided { get; set; }

        [ModelProperty("STAN")]
        public virtual int STAN { get; set; }

        [ModelProperty("BatchNumber")]
        public virtual int BatchNumber { get; set; }

        [ModelProperty("TID")]
        public virtual string TerminalId { get; set; }

        /// <summary>
        /// Declared nullable but initialised to an empty string, so a new instance never reports
        /// null here.
        /// </summary>
        [ModelProperty("MID")]
        public virtual string? MID { get; set; }

        [ModelProperty("CashbackAmount")]
        public virtual int CashbackAmount { get; set; }

        [ModelProperty("LoyaltyRedemptionAmount")]
        public virtual int LoyaltyRedemptionAmount { get; set; }

        [ModelProperty("RRN")]
        public virtual string RRN { get; set; }

        [ModelProperty("OriginalRRN")]
        public virtual string? OriginalRRN { get; set; }

        [ModelProperty("OriginalAuthCode")]
        public virtual string? OriginalAuthCode { get; set; }

        /// <summary>
        /// Gives every field a defined starting value: numbers are 0, flags are false, and
        /// TerminalId, MID and RRN are empty strings. VoidTimestamp, OriginalRRN and
        /// OriginalAuthCode start as null, so absent void data reads as null while identifiers read
        /// as empty.
        /// </summary>
        public TransactionDetails()
        {
            VoidTimestamp = null;
            Approved = false;
            Voided = false;
            STAN = 0;
            BatchNumber = 0;
            TerminalId = string.Empty;
            MID = string.Empty;
            CashbackAmount = 0;
            LoyaltyRedemptionAmount = 0;
            RRN = string.Empty;
            OriginalRRN = null;
            OriginalAuthCode = null;
        }


    }

}
