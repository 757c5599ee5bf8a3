using System;
using Microsoft.CSharp;

using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.API;
using tornevo.Core.API.Utils;

using tornevo.Core.ORM.Model.External.AADE;

using System.Text.Json;

namespace tornevo.Core.ORM.Model.AADE.B2G
{
    /// <summary>
    /// Base class for TEES date-based invoice types
    /// </summary>
    public abstract class DateBasedSubmissionData : ContractBasedInvoiceData
    {
        /// <summary>
        /// Reference month (Μήνας αναφοράς του intrayear)
        /// </summary>
        public DateTime? ReferenceMonth { get; set; }

        /// <summary>
        /// Submission month (Μήνας υποβολής)
        /// </summary>
        public DateTime? SubmissionMonth { get; set; }

        /// <summary>
        /// Common validation for date fields
        /// </summary>
        protected Result ValidateDateFields()
        {
            Result result = new Result();

            if (!ReferenceMonth.HasValue)
                result.AddErrorItem(InvoiceSystemType, "Μήνας αναφοράς είναι υποχρεωτικός", null, nameof(ReferenceMonth));

            if (!SubmissionMonth.HasValue)
                result.AddErrorItem(InvoiceSystemType, "Μήνας υποβολής είναι υποχρεωτικός", null, nameof(SubmissionMonth));

            return result;
        }

        /// <summary>
        /// Helper method to get date portion for reference (YYYYMM format)
        /// </summary>
        protected string FormatDateForReference(DateTime? date)
        {
            // Day and time are dropped; for example, 15 Mar 2024 becomes "202403". A null date
            // gives an empty string, not null.
            return date?.ToString("yyyyMM") ?? "";
        }
    }
}
