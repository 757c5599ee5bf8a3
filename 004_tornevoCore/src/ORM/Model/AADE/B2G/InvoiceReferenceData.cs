using System.Collections.Generic;
using System.Linq;
using Microsoft.CSharp;

using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.API;
using tornevo.Core.API.Utils;


namespace tornevo.Core.ORM.Model.AADE.B2G
{
    /// <summary>
    /// Abstract base class for all B2G invoice reference data
    /// </summary>
    public abstract class InvoiceReferenceData
    {
        /// <summary>
        /// Get the reference prefix for this invoice type
        /// </summary>
        public abstract string GetReferencePrefix();

        /// <summary>
        /// Build the reference string from all components
        /// </summary>
        public abstract string BuildReferenceString();

        /// <summary>
        /// Validate the reference data
        /// </summary>
        public abstract Result Validate();

        /// <summary>
        /// Get example reference strings for validation
        /// </summary>
        public abstract List<string> GetExamples();

        /// <summary>
        /// Each subclass constructor sets this value, and it labels every validation error the
        /// subclass produces.
        /// </summary>
        public B2GInvoiceTypeEnum InvoiceSystemType { get; set; }
    }


}
