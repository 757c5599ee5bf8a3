/*
 * Void request for the web ECR provider that sends a single OriginalIdentifier plus an integer
 * OriginalIdentifierType. It exposes that identifier through the base class's
 * OriginalTransactionId and OriginalIntentId views, and Timeout starts at 180.
 */
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using static tornevo.Core.Model.POS.POSVoidRequestBase;

namespace tornevo.Core.API.External.POS.WebECR.Models
{
    public class WebECRVoidRequest : POSVoidRequestBase
    {
        public WebECRVoidRequest()
        {
            Timeout = 180;
        }
        /// <summary>
        /// Reads and writes reach OriginalIdentifier only when IdentifierType is TransactionId;
        /// otherwise the getter returns null and the setter clears OriginalIdentifier. Set
        /// IdentifierType first: with IdentifierType IntentId, setting OriginalTransactionId to
        /// "123" stores null.
        /// </summary>
        public override string OriginalTransactionId
        {
            get => IdentifierType == IdentifierTypeEnum.TransactionId ? OriginalIdentifier : null;
            set => OriginalIdentifier = IdentifierType == IdentifierTypeEnum.TransactionId ? value : null;
        }

        public override string OriginalIntentId
        {
            get => IdentifierType == IdentifierTypeEnum.IntentId ? OriginalIdentifier : null;
            set => OriginalIdentifier = IdentifierType == IdentifierTypeEnum.IntentId ? value : null;
        }
        [ModelProperty("OriginalIdentifier")]
        public string OriginalIdentifier { get; set; }
        [ModelProperty("OriginalIdentifierType")]
        public int OriginalIdentifierType { get; set; }
        /// <summary>
        /// Excluded from JSON; its value travels as the integer OriginalIdentifierType, which the
        /// getter casts back, so an unknown integer yields an unnamed enum value.
        /// </summary>
        [JsonIgnore]
        public override IdentifierTypeEnum IdentifierType
        {
            get
            {
                return (IdentifierTypeEnum)OriginalIdentifierType;
            }
            set
            {
                OriginalIdentifierType = (int)value;
            }
        }
        [ModelProperty("CustomerEmail")]
        public string CustomerEmail { get; set; }
        [ModelProperty("CustomerPhone")]
        public string CustomerPhone { get; set; }
        [ModelProperty("Timeout")]
        public int? Timeout { get; set; }
    }
}
