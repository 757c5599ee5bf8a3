/*
 * Models a free-form B2G reference where the buyer's own text is the whole reference. The prefix
 * and the built string are both BuyerReference exactly as given, untrimmed. Validation fails only
 * when that text is null, empty or whitespace.
 */
using System.Collections.Generic;

using System.Xml.Serialization;

using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;


using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.External.AADE;

namespace tornevo.Core.ORM.Model.AADE.B2G
{
    public class CustomInvoiceData : InvoiceReferenceData
    {
        public CustomInvoiceData()
        {
            InvoiceSystemType = B2GInvoiceTypeEnum.None;
        }

        /// <summary>
        /// Buyer reference (Αναφορά αγοραστή) - Custom field
        /// </summary>
        public string BuyerReference { get; set; }

        public override string GetReferencePrefix() => BuyerReference;

        public override string BuildReferenceString() => GetReferencePrefix();

        public override Result Validate()
        {
            // Unlike the other types, this builds its result with the Result.AsFailure and
            // AsSuccess helpers instead of adding items to a new Result.
            return string.IsNullOrWhiteSpace(BuyerReference)
                ? Result.AsFailure(InvoiceSystemType, "Το πεδίο Αναφορά αγοραστή είναι υποχρεωτικό.", nameof(BuyerReference))
                : Result.AsSuccess();
        }

        public override List<string> GetExamples() => new() { "" };
    }
}
