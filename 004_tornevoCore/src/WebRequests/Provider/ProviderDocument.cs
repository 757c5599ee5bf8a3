using System;

namespace tornevo.Core.WebRequests.Provider
{
    /// <summary>
    /// Identifying fields of an issued document; they can only be set from within this assembly.
    /// </summary>
    public class ProviderDocument
    {
        /// <summary>
        /// The date at which the document was issued
        /// </summary>
        public System.DateTime? DateIssued { get; internal set; }

        /// <summary>
        /// The series of the document
        /// </summary>
        public string Series { get; internal set; }

        /// <summary>
        /// The number of the document
        /// </summary>
        public string Number { get; internal set; }
    }
}
