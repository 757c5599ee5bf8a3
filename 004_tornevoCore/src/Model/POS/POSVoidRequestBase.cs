
/*
 * Carries the identifiers for voiding an earlier point-of-sale transaction, by transaction or
 * intent id, with request, merchant and source codes; IdentifierType is left out of JSON by
 * JsonIgnore.
 */
namespace tornevo.Core.Model.POS
{
    public class POSVoidRequestBase : IPosRequest, IPosISVRelatedRequest
    {
        

        public POSVoidRequestBase()
        {
            
        }
        public string SourceCode { get; set; }


        public virtual string OriginalTransactionId { get; set; }

        public virtual string OriginalIntentId { get; set; }

        [JsonIgnore]
        public virtual IdentifierTypeEnum IdentifierType { get; set; }

        public virtual string RequestId { get; set; }
        public virtual string MerchantReference { get; set; }
        public string MerchantId { get; set; }
    }
}
