/*
 * Models a correlation entry for a digital client record, mapped to the DCLRecords table on top of
 * DigitalClientUpdate. It adds a correlation ID, an invoice MARK or FIM receipt fields, and a
 * comma-separated string of correlated record IDs. CorrelatedDCLIds converts to and from that
 * string, and InvoiceReference builds a display label from whichever reference is present.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model.Attributes;
using System;

namespace tornevo.Core.ORM.Model.External.AADE.DCL
{
    [Serializable]
    [ClassAttributes(TableName = "DCLRecords", IsApiProviderReady = true)]
    [APIClassAttributes("aade_dcl_correlation", "DigitalClientCorrelation", APISchemaKind.PublicApi, true, SerializationOptions.API | SerializationOptions.Data | SerializationOptions.Selective)]
    public class DigitalClientCorrelation : DigitalClientUpdate
    {

        public DigitalClientCorrelation()
        {
            this.Code = -1;
        }
        public DigitalClientCorrelation(Dict row, bool keepinternalcopy = true) : base(row, keepinternalcopy)
        {
        }

        public DigitalClientCorrelation(Dict row) : this(row, true)
        {
        }
        public DigitalClientCorrelation(System.Data.DataRow row) : base(row)
        {
        }
        /// <summary>
        /// Exposed to the API as clientCorrelationID in read-only form.
        /// </summary>
        [CommonAttribute("AADE Correlation ID", "Μοναδικός Αριθμός Συσχέτισης")]
        [ModelAttributes("dcls_correlateddclid")]
        [ModelPropertyAPIAttribute(field: "clientCorrelationID", DataProvision.Readonly)]
        public long? CorrelateId { get; set; }

        [CommonAttribute("Invoice MARK", "ΜΑΡΚ Παραστατικού")]
        [ModelAttributes("dcls_corr_invoicemark")]
        public long? Mark { get; set; }

        [CommonAttribute("FIM Number", "Αριθμός ΦΗΜ")]
        [ModelAttributes("dcls_corr_fimnumber")]
        public string? FIMNumber { get; set; }

        [CommonAttribute("FIM Sequential Number", "Ημερήσιος Αριθμός ΦΗΜ")]
        [ModelAttributes("dcls_corr_fimaa")]
        public long? FIMAA { get; set; }

        [CommonAttribute("FIM Issue Date", "Ημερομηνία Απόδειξης ΦΗΜ")]
        [ModelAttributes("dcls_corr_fimissuedate")]
        public DateTime? FIMIssueDate { get; set; }

        [CommonAttribute("FIM Issue Time", "Ώρα Απόδειξης ΦΗΜ")]
        [ModelAttributes("dcls_corr_fimissuetime")]
        public TimeSpan? FIMIssueTime { get; set; }




        [CommonAttribute("Correlated DCL IDs", "Συσχετιζόμενα IDs εγγραφών Ψηφιακού Πελατολογίου")]
        public string CorrelatedDCLIdsString { get; set; }

        [CommonAttribute("Correlated DCL IDs", "Συσχετιζόμενα IDs εγγραφών Ψηφιακού Πελατολογίου")]
        public long[] CorrelatedDCLIds
        {
            get
            {
                // A null or empty string reads as an empty array.
                if (String.IsNullOrEmpty(this.CorrelatedDCLIdsString))
                    return new long[0];

                string[] idStrings = this.CorrelatedDCLIdsString.Split(',');
                long[] ids = new long[idStrings.Length];

                // An entry that fails to parse leaves 0 in its slot instead of being dropped, so
                // the array has one slot per comma part. For example, "12, x,7" gives [12, 0, 7];
                // Trim handles the spaces.
                for (int i = 0; i < idStrings.Length; i++)
                {
                    if (long.TryParse(idStrings[i].Trim(), out long id))
                        ids[i] = id;
                }

                return ids;
            }
            set
            {
                // A null or empty array is stored as an empty string, which the getter reads back
                // as an empty array.
                if (value == null || value.Length == 0)
                    this.CorrelatedDCLIdsString = "";
                else
                    this.CorrelatedDCLIdsString = string.Join(",", value);
            }
        }



        public string InvoiceReference
        {
            get
            {
                // The MARK takes priority over the FIM fields. For example, with no MARK,
                // FIMNumber "A1" and FIMAA 5, the label is "FIM: A1-5"; a null FIMAA leaves "FIM:
                // A1-". With neither reference present, the label is "Unknown".
                if (this.Mark.HasValue)
                    return $"MARK: {this.Mark}";
                else if (!String.IsNullOrEmpty(this.FIMNumber))
                    return $"FIM: {this.FIMNumber}-{this.FIMAA}";
                else
                    return "Unknown";
            }
        }

    }
}
