/*
 * Represents a provider error item whose text lives in ErrorMessage. That text drives both
 * GetMessage and ToString, and is used when converting back to a plain ResultItem.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.WebRequests.MyData;

namespace tornevo.Core.WebRequests.Provider {
    /// <summary>
    /// Provider ResultItem
    /// </summary>
    public class ProviderResultItem : MyDataResultItemCommon, IProviderResultItem {
        /// <summary>
        /// Constructor
        /// </summary>
        public ProviderResultItem() : base() {
        }

        /// <summary>
        /// Constructor from ResultItem
        /// </summary>
        public ProviderResultItem(ResultItem ri) : base(ri.Message,ri.Visibility,ri.Tag,ri.Field,ri.Code) {
            // Message and Message2 are joined with no separator, so "Timeout" and " at gateway"
            // give "Timeout at gateway"; a null Message2 adds nothing.
            ErrorMessage = ri.Message + ri.Message2;
        }
        /// <summary>
        /// Error Message
        /// </summary>
        [ModelAttributesAPI][Common("Error Message", "Μήνυμα Σφάλματος")]
        public string ErrorMessage {
            get; set;
        }
        /// <summary>
        /// Category
        /// </summary>
        public string Category { get; internal set; }

        /// <inheritdoc />
        public override string GetMessage(LangEnum? lang = null) => ErrorMessage;
        /// <inheritdoc />
        public override string ToString() {
            // Formats the message followed by the code in parentheses, for example "Timeout
            // (504)".
            string message = string.Format("{0} ({1})", ErrorMessage, Code);
            return message;
        }

        /// <summary>
        /// The returned item uses ErrorMessage as its message, so any Message2 text is folded into
        /// it.
        /// </summary>
        internal ResultItem GetResultItem() => new ResultItem(ErrorMessage, Visibility, Tag, Field, Code);
    }
}
