using System;
using System.Collections.Generic;

namespace tornevo.Core.ORM.Model.AADE.B2G
{
    /// <summary>
    /// Collections utility for B2G invoice types and examples (View/Reference usage)
    /// </summary>
    public static class B2GCollections
    {
        /// <summary>
        /// Get all available B2G invoice types with their examples
        /// </summary>
        public static List<(B2GInvoiceTypeEnum Type, string DisplayName, string Example)> GetInvoiceTypes()
        {
            // Delegates to the factory, so the list of types and examples is kept in one place.
            return InvoiceReferenceDataFactory.GetAvailableTypes();
        }

        /// <summary>
        /// Get TEES submission types
        /// </summary>
        public static List<(TEESSubmissionTypeEnum Type, string DisplayName)> GetSubmissionTypes()
        {
            // The display texts are in Greek and are shown to users as they stand.
            return new List<(TEESSubmissionTypeEnum, string)>
            {
                (TEESSubmissionTypeEnum.EKAA_Recipients, "Δικαιούχοι ΕΚΑΑ (2)")
            };
        }

        /// <summary>
        /// Get TEES other invoice types
        /// </summary>
        public static List<(TEESOtherInvoiceTypeEnum Type, string DisplayName)> GetTEESOtherTypes()
        {
            return new List<(TEESOtherInvoiceTypeEnum, string)>
            {
                (TEESOtherInvoiceTypeEnum.AnnualCreditDeductions, "Ετήσια πιστωτικά παρακρατήσεων (1)")
            };
        }

        /// <summary>
        /// Get examples for all invoice types
        /// </summary>
        public static Dictionary<B2GInvoiceTypeEnum, List<string>> GetExamples()
        {
            var examples = new Dictionary<B2GInvoiceTypeEnum, List<string>>();
            
            // Creates a data object for every enum value, so each value, including None, must be
            // supported by the factory. For the None/custom type the example list is a single
            // empty string.
            foreach (B2GInvoiceTypeEnum type in Enum.GetValues<B2GInvoiceTypeEnum>())
            {
                var refData = InvoiceReferenceDataFactory.Create(type);
                examples[type] = refData.GetExamples();
            }
            
            return examples;
        }
    }
}
