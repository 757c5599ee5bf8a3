/*
 * Wraps a Parochos invoice transmission request together with the invoice it was built from and
 * the request kind. Static helpers build captions, previews, technical error lookups and schema
 * version strings. CaptionStagingLabel combines the provider description taken from the
 * Provider_ParochosGR attribute with the stage label from the base class. CommonInvoiceDoc carries
 * the issue date, series and number that GetInvoiceShortPreview formats.
 */
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.API.mydata.Providers;
using tornevo.Core.PersistentData;
using tornevo.Core.WebRequests.MyData;
using Newtonsoft.Json;

namespace tornevo.Core.WebRequests.Parochos {
    /// <summary>
    /// Provider request final document
    /// </summary>
    public class ParochosRequestDoc : CommonProviderRequestDoc {
        /// <summary>
        /// Request document
        /// </summary>
        public tornevo.External.API.Parochos.InvoiceTransmissionRequest RequestDocument { get; set; }

        /// <summary>
        /// Invoice
        /// </summary>
        public AadeBookInvoiceType AadeBookInvoiceType { get; set; }

        //===========

        private InvRequestKind RequestKind { get; set; }
        /// <summary>
        /// Looked up again on each access from the attribute attached to the Parochos provider
        /// entry.
        /// </summary>
        private static ProviderAttribute ProviderInfo => ProviderAttribute.GetInfo(MyDATAProviders.Provider_ParochosGR);
        /// <summary>
        /// Returns the provider caption and/or the stage label
        /// </summary>
        /// <param name="stageLabel"></param>
        /// <param name="providerLabel"></param>
        public static string CaptionStagingLabel(bool stageLabel, bool providerLabel) {
            // Each part is null when its flag is false, and the array is joined by ToText with a
            // space separator.
            string labels = new string[] {
                    (providerLabel ? ((DescriptionAttribute)ProviderInfo).Description : null),
                    (stageLabel ? GetStageLabel() : null)
                    }.ToText(' ');
            return labels;
        }



        /// <summary>
        /// Constructor
        /// </summary>
        public ParochosRequestDoc() {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ParochosRequestDoc(InvRequestKind kind, tornevo.External.API.Parochos.InvoiceTransmissionRequest doc, AadeBookInvoiceType invdoc) {
            RequestKind = kind;
            RequestDocument = doc;
            AadeBookInvoiceType = invdoc;
        }

        /// <summary>
        /// Get a concat of provider's transmission failures
        /// </summary>
        public static HttpResponseResultItem GetTechnicalError<T>(ParochosResult<T> ParochosResult) where T:class {
            // Only an unfinished result can yield an error: the first technical error among its
            // items is returned, or null if there is none.
            if(!ParochosResult.Finished)
                return MyDataRequest.GetTechnicalErrors(ParochosResult.Items).FirstOrDefault();
            return null;
        }

        /// <summary>
        /// Produce an invoice preview text
        /// </summary>
        public static string GetInvoiceShortPreview(CommonInvoiceDoc doc, int? vouchertype) {
            // Returns an empty string rather than null when there is no document or no voucher
            // type.
            if(doc == null || !vouchertype.HasValue) return "";
            return ObjectLists.GetVoucherType(vouchertype.Value).GetInvoiceShortPreview(doc.DateIssued, doc.Series, doc.Number, false);
        }

        /// <summary>
        /// For T = InvoicesDoc with the default ApiVersion "1" and SerializationType JSON, this
        /// gives "InvoicesDoc:1:JSON". Changing either static field changes every key produced
        /// afterwards.
        /// </summary>
        internal static string GetSchemaVersion<T>() =>  (typeof(T).Name + ":" + ParochosRequestDoc.ApiVersion + ":" + ParochosRequestDoc.SerializationType.ToString());

        /// <summary>
        /// API Version
        /// </summary>
        public static string ApiVersion = "1";
        /// <summary>
        /// Default serialization type
        /// </summary>
        public static SerializationType SerializationType = SerializationType.JSON;

        public AadeBookInvoiceType[] invoice { get; internal set; }
    }

    public class CommonInvoiceDoc {
        public DateTime? DateIssued { get; internal set; }
        public string Series { get; internal set; }
        public string Number { get; internal set; }
    }
}
