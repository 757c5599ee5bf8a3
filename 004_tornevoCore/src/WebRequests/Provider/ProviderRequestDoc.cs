/*
 * Holds the provider invoice and its matching AADE book invoice for one request kind, plus static
 * helpers for labels, technical-error lookup, invoice previews and schema version strings.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using tornevo.Core.Utils;
using tornevo.Core.WebRequests.MyData;
using IO.Swagger.Model;
using Newtonsoft.Json;
using System.Linq;

namespace tornevo.Core.WebRequests.Provider
{
    public class ProviderRequestDoc : tornevo.Core.WebRequests.Parochos.CommonProviderRequestDoc
    {
        public IO.Swagger.Model.Invoice ProviderDocument { get; set; }
        public tornevo.Core.ORM.Model.myDATA.AadeBookInvoiceType AadeBookInvoiceType { get; set; }
        InvRequestKind RequestKind { get; set; }

        public static string NonProductionLabel(bool stageLabel, bool providerLabel)
        {
            // A false flag puts null in that slot of the array passed to ToText.
            return new string[] { stageLabel ? GetStageLabel() : null, providerLabel ? MyDATAProviders.Provider_Welnevex.ToProvider().Name : null }
            .ToText();
        }

        public ProviderRequestDoc()
        {
        }

        public ProviderRequestDoc(InvRequestKind kind, IO.Swagger.Model.Invoice provdoc, tornevo.Core.ORM.Model.myDATA.AadeBookInvoiceType invdoc)
        {
            RequestKind = kind;
            ProviderDocument = provdoc;
            AadeBookInvoiceType = invdoc;
        }

        public static HttpResponseResultItem GetTechnicalError<T>(ProviderResult<T> provResult)
            where T : class
        {
            // A finished result yields null; otherwise it yields the first technical error among
            // its items, or null if there is none.
            return !provResult.Finished
            ? MyDataRequest.GetTechnicalErrors(provResult.Items).FirstOrDefault()
            : null;
        }

        public static string GetInvoiceShortPreview(IO.Swagger.Model.Invoice doc, int? vouchertype)
        {
            // Returns an empty string when the document or the voucher type is missing, so a
            // caller passing null for the type always gets empty text.
            return
            (doc == null || !vouchertype.HasValue
            ? ""
            : ObjectLists.GetVoucherType(vouchertype.Value).GetInvoiceShortPreview(doc.Date, doc.SeriesNum, doc.InvoiceNumber));
        }

        /// <summary>
        /// With the default static fields and T = ProviderRequestDoc this yields
        /// "ProviderRequestDoc:1:XML"; the fields are public and mutable, so changing them changes
        /// every later version string.
        /// </summary>
        internal static string GetSchemaVersion<T>() => typeof(T).Name + ":" + ApiVersion + ":" + SerializationType.ToString();

        public static string ApiVersion = "1";

        public static SerializationType SerializationType = SerializationType.XML;
    }
}
