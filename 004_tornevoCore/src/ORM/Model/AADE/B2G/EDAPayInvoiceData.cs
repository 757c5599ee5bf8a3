using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CSharp;

using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.API;
using tornevo.Core.API.Utils;

using tornevo.Core.ORM.Model.External.AADE;

using System.Security.Policy;

using System.ServiceModel;

using System.Xml.Serialization;
namespace tornevo.Core.ORM.Model.AADE.B2G
{
    /// <summary>
    /// The reference has the form EDAPY-&lt;submission without leading zeros&gt;-&lt;contract&gt;.
    /// </summary>
    public class EDAPayInvoiceData : ContractBasedInvoiceData
    {
        public EDAPayInvoiceData()
        {
            InvoiceSystemType = B2GInvoiceTypeEnum.EDAPY;
        }

        /// <summary>
        /// Submission number
        /// </summary>
        public string SubmissionNumber { get; set; }

        /// <summary>
        /// Get the reference prefix for EDAPY invoices
        /// </summary>
        public override string GetReferencePrefix() => "EDAPY";

        /// <summary>
        /// Build the reference string from all components
        /// Format: EDAPY-Submission_Number-Contract
        /// Submission number must be stripped of leading zeros
        /// </summary>
        public override string BuildReferenceString()
        {
            var parts = new List<string> { GetReferencePrefix() };

            if (!string.IsNullOrWhiteSpace(SubmissionNumber))
            {
                // The value is trimmed before zeros are stripped, so "  000580999 " becomes
                // "580999".
                var trimmedSubmission = SubmissionNumber.Trim().TrimStart('0');
                if (string.IsNullOrEmpty(trimmedSubmission))
                    trimmedSubmission = "0"; // If all were zeros, keep one zero
                parts.Add(trimmedSubmission);
            }

            // A blank contract is left out, which gives "EDAPY-580999"; Validate reports it as
            // missing.
            if (!string.IsNullOrWhiteSpace(ContractNumber))
                parts.Add(ContractNumber.Trim());

            return string.Join("-", parts);
        }

        /// <summary>
        /// Validate the EDAPY invoice data
        /// </summary>
        public override Result Validate()
        {
            Result result = new Result();

            if (string.IsNullOrWhiteSpace(SubmissionNumber))
                result.AddErrorItem(InvoiceSystemType, "Αριθμός υποβολής είναι υποχρεωτικός", null, nameof(SubmissionNumber));

            // A null result means the contract number is valid; only a non-null error is added.
            var contractError = ValidateContractNumber();
            if (contractError != null)
                result.Items.Add(contractError);

            return result;
        }

        /// <summary>
        /// Get examples for this type
        /// </summary>
        public override List<string> GetExamples()
        {
            return new List<string>
            {
                "EDAPY-580999-2024000001"
            };
        }
    }
}
