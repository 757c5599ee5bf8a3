/*
 * Carries the outcome of a Digital Client correlation: a success flag, the correlation id, record
 * count, time, invoice reference and message, plus an optional correlation record.
 */
using tornevo.Core.ORM.Model.External.AADE.DCL;

namespace tornevo.Core.Services.AADE.DigitalClient.Models
{
    /// <summary>
    /// Result of Digital Client correlation operation
    /// </summary>
    public class DigitalClientCorrelationResult
    {
        public DigitalClientCorrelationResult()
        {
        }

        public DigitalClientCorrelationResult(DigitalClientCorrelation r)
        {
            Record = r;
        }

        public bool Success { get; set; }
        public long? CorrelateId { get; set; }
        public int CorrelatedRecordCount { get; set; }
        public DateTime? CorrelationDateTime { get; set; }
        public string InvoiceReference { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Record has a private setter, so only the record-taking constructor fills it; the
        /// parameterless constructor leaves it null.
        /// </summary>
        public DigitalClientCorrelation Record { get; private set; }
    }
}
