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
    /// Base class for contract-based invoice types (PharmacyInvoiceData, EDAPayInvoiceData)
    /// </summary>
    public abstract class ContractBasedInvoiceData : InvoiceReferenceData
    {
        /// <summary>
        /// Contract number
        /// </summary>
        public string ContractNumber { get; set; }

        /// <summary>
        /// Common validation for contract number
        /// </summary>
        protected ResultItem ValidateContractNumber(string fieldName = "Αριθμός σύμβασης")
        {
            // Returns null when the contract number is present, and an error item with public
            // visibility when it is blank. fieldName is only used to build the message text.
            return string.IsNullOrWhiteSpace(ContractNumber)
                ? new ResultItem<B2GInvoiceTypeEnum>($"{fieldName} είναι υποχρεωτικός", InvoiceSystemType, MessageVisibility.User, null, nameof(ContractNumber))
                : null;
        }
    }


}
