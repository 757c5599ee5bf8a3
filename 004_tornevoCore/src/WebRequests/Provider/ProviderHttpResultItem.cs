/*
 * Adapts HTTP exceptions from provider web API calls into myDATA error items, and back into plain
 * result items. The obstruction cause starts as an unknown failure and can then come from the
 * source item or from the provider mapping.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests.MyData;

namespace tornevo.Core.WebRequests.Provider {
    /// <summary>
    /// Provider RESTful web API exceptions HttpResultItem
    /// </summary>
    public class ProviderHttpResultItem : MyDataErrorResultItem {
        /// <summary>
        /// Construct from API.IHttpExceptionItem interface
        /// </summary>
        public ProviderHttpResultItem(IHttpExceptionItem ri)
            : base(ObstructionCauseEnum.Failure_Unknown, ri.Source, ri.ReasonPhrase, ri.StatusCode, (ri as ResultItem)?.Message, ri.TimeStamp) {
            // Replaces the default unknown-failure cause whenever the source carries its own, even
            // when that cause is null.
            if(ri is ITransmissionFailureItem itf)
                ObstructionCause = itf.ObstructionCause;
        }

        internal void SetObstructionCause(MyDATAProviders useMyDATAProvider) {
            TransmissionFailure = ObstructionCause = MyDataResultItem.GetObstructionCause(useMyDATAProvider);
            // Value assumes the provider mapping returned a cause; the numeric code is the integer
            // value of that enum.
            TransmissionFailureCode = (int) ObstructionCause.Value;
        }

        internal ResultItem GetResultItem() => new ResultItem(ErrorMessage, Visibility, Tag, Field, Code);
    }
}
