using tornevo.Core.API;
using tornevo.Core.ORM.Model.Attributes;
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace tornevo.Core.ORM.Model.External.AADE.DCL
{
    [APIClassAttributes("aade_dcl_correlation", "DigitalClientCorrelation", APISchemaKind.Unknown, isready: true, options: SerializationOptions.PropertyMode | SerializationOptions.DataMember | SerializationOptions.Ignore | SerializationOptions.DoNotSerializeIfDefault | SerializationOptions.SerializeBase64 | SerializationOptions.ShowInCompactTable)]
    public class DigitalClientCorrelationData
    {
        /// <summary>
        /// Unique ID of AADE correspondent Transmitting VAT Number
        /// </summary>
        [Common("Entity VAT number", "ΑΦΜ Επιχείρησης")]
        public string EntityVatNumber { get; set; }

        /// <summary>
        /// Unique ID of AADE correspondent Transmitting VAT Number. Use 0 to cancel AADE correlation
        /// </summary>
        [Common("AADE Correlation ID", "Μοναδικός Αριθμός Συσχέτισης")]
        public long? CorrelateId { get; set; }

        /// <summary>
        /// Unique ID of Invoice responding to Digital Client Correlation (CorrelatedDCLIds MUST be specified)
        /// </summary>
        [Common("Invoice MARK", "ΜΑΡΚ Παραστατικού")]
        public long? Mark { get; set; }

        /// <summary>
        /// The single-value form of the DCL IDs. Only one ID is held here.
        /// </summary>
        [Common("Correlated DCL IDs", "Συσχετιζόμενα IDs εγγραφών Ψηφιακού Πελατολογίου")]
        public long CorrelatedDCLIds { get; set; }

        /// <summary>
        /// Digital correlation Client, separated by comma
        /// </summary>
        [Common("Correlated DCL IDs", "Συσχετιζόμενα IDs εγγραφών Ψηφιακού Πελατολογίου")]
        public string CorrelatedDCLIdsString { get; set; }

        /// <summary>
        /// Array view of CorrelatedDCLIds. Reading or writing it refreshes CorrelatedDCLIdsString.
        /// </summary>
        public long[] _CorrelatedDCLIds
        {
            // This getter also overwrites CorrelatedDCLIdsString. Since a long never holds a
            // comma, it always returns a one-element array.
            get
            {
                CorrelatedDCLIdsString = CorrelatedDCLIds.ToString();
                var arrStr = CorrelatedDCLIdsString.Split(',');
                long[] arrNum = new long[arrStr.Length];
                for (int i = 0; i < arrStr.Length; i++)
                {
                    if (Int64.TryParse(arrStr[i].Trim(), out long result))
                        arrNum[i] = result;
                }
                return arrNum;
            }
            set
            {
                // Only the first ID is kept, and the rest are dropped. An empty array stores 0.
                CorrelatedDCLIds = value.FirstOrDefault();
                CorrelatedDCLIdsString = CorrelatedDCLIds.ToString();
            }
        }

        /// <summary>
        /// The FIM read-only properties below return null when FIM is null.
        /// </summary>
        public FIMDetailType FIM { get; set; }

        [Common("FIM Number", "Αριθμός ΦΗΜ")]
        public string FIMNumber { get => FIM?.FIMNumber; }

        [Common("FIM Sequential Number", "Ημερήσιος Αριθμός ΦΗΜ")]
        public Int64? FIMAA { get => FIM?.FIMAA; }

        [Common("FIM Issue Date", "Ημερομηνία Απόδειξης ΦΗΜ")]
        public DateTime? FIMIssueDate { get => FIM?.FIMIssueDate; }

        [Common("FIM Issue Time", "Ώρα Απόδειξης ΦΗΜ")]
        public TimeSpan? FIMIssueTime { get => FIM?.FIMIssueTime; }
    }
}
