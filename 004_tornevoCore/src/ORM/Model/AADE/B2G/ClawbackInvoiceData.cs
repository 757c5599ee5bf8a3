/*
 * Holds the protocol number and notification date for a rebate clawback B2G invoice, joins them
 * with dashes behind the ACCT-CLAWBACK prefix, and checks that both are present.
 * BuildReferenceString does not call Validate, so it returns a shorter reference from incomplete
 * data; run Validate first when a complete reference is required.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CSharp;

using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.API;
using tornevo.Core.API.Utils;

using tornevo.Core.ORM.Model.External.AADE;

namespace tornevo.Core.ORM.Model.AADE.B2G
{
    public class ClawbackInvoiceData : InvoiceReferenceData
    {
        /// <summary>
        /// Sets the invoice type in the constructor, so InvoiceSystemType is already RebateClawback
        /// when Validate tags its error items with it.
        /// </summary>
        public ClawbackInvoiceData()
        {
            InvoiceSystemType = B2GInvoiceTypeEnum.RebateClawback;
        }

        /// <summary>
        /// Protocol number
        /// </summary>
        public string ProtocolNumber { get; set; }
        
        /// <summary>
        /// Notification date
        /// </summary>
        public DateTime? NotificationDate { get; set; }

        /// <summary>
        /// Get the reference prefix for Clawback invoices
        /// </summary>
        public override string GetReferencePrefix() => "ACCT-CLAWBACK";

        /// <summary>
        /// Build the reference string from all components
        /// Format: ACCT-CLAWBACK-Protocol-YYYYMMDD
        /// </summary>
        public override string BuildReferenceString()
        {
            // The prefix always comes first, and a missing part is left out rather than kept as an
            // empty segment; for ProtocolNumber " 123 " and no date the result is
            // ACCT-CLAWBACK-123.
            var parts = new List<string> { GetReferencePrefix() };

            if (!string.IsNullOrWhiteSpace(ProtocolNumber))
                parts.Add(ProtocolNumber.Trim());

            // The date becomes eight digits, year then month then day, with no time part.
            if (NotificationDate.HasValue)
                parts.Add(NotificationDate.Value.ToString("yyyyMMdd"));

            return string.Join("-", parts);
        }

        /// <summary>
        /// Validate the Clawback invoice data
        /// </summary>
        public override Result Validate()
        {
            Result result = new Result();

            // Both checks always run, so a record missing both fields gets two error items, each
            // tagged with its property name.
            if (string.IsNullOrWhiteSpace(ProtocolNumber))
                result.AddErrorItem(InvoiceSystemType, "Αριθμός πρωτοκόλλου είναι υποχρεωτικός", null, nameof(ProtocolNumber));

            if (!NotificationDate.HasValue)
                result.AddErrorItem(InvoiceSystemType, "Ημερομηνία ειδοποίησης είναι υποχρεωτική", null, nameof(NotificationDate));

            return result;
        }

        /// <summary>
        /// Get examples for this type
        /// </summary>
        public override List<string> GetExamples()
        {
            return new List<string>
            {
                "ACCT-CLAWBACK-PROT12345-20241115"
            };
        }
    }
}
