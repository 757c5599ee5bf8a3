namespace tornevo.Core.SignBox
{
    /// <summary>
    /// Represents the header information for electronic files, containing details about VAT numbers, 
    /// tax authorities, digital signatures and financial data
    /// </summary>
    public class eFilesHeader
    {
        /// <summary>
        /// The issuer's VAT number
        /// </summary>
        public string vatNumberIssue { get; set; }

        /// <summary>
        /// The receiver's VAT number
        /// </summary>
        public string vatNumberReceive { get; set; }

        /// <summary>
        /// Tax authority's serial number
        /// </summary>
        public string nEAFDSSSerialNumber { get; set; }

        /// <summary>
        /// Identity/Tax registration number/Greek ID card number
        /// </summary>
        public string nCitizenCard { get; set; }

        /// <summary>
        /// Date and time of document issuance
        /// </summary>
        public string issueDateTime { get; set; }

        /// <summary>
        /// Daily counter for signed documents
        /// </summary>
        public string nDailySignsCounter { get; set; }

        /// <summary>
        /// Progressive counter for signed documents
        /// </summary>
        public string nProgressiveSignsCounter { get; set; }

        /// <summary>
        /// terminal's Z Report number
        /// </summary>
        public short zNumber { get; set; }

        /// <summary>
        /// Document type (e.g., 2.1, 1.1, 11.2, 9.3)
        /// </summary>
        public string sDocumentType { get; set; }

        /// <summary>
        /// Unique series identifier
        /// </summary>
        public string sSeiraTheorisis { get; set; }

        /// <summary>
        /// Serial number of the issued document
        /// </summary>
        public string nDocumentNumber { get; set; }

        /// <summary>
        /// Net plus VAT A% amount
        /// </summary>
        public double netVatA { get; set; }

        /// <summary>
        /// Net plus VAT B%  amount
        /// </summary>
        public double netVatB { get; set; }

        /// <summary>
        /// Net plus VAT C% amount
        /// </summary>
        public double netVatC { get; set; }

        /// <summary>
        /// Net plus VAT D% amount
        /// </summary>
        public double netVatD { get; set; }

        /// <summary>
        /// Net plus VAT E% amount
        /// </summary>
        public double netVatE { get; set; }

        /// <summary>
        /// Sum of VAT A% amount
        /// </summary>
        public double sumVatA { get; set; }

        /// <summary>
        /// Sum of VAT B% amount
        /// </summary>
        public double sumVatB { get; set; }

        /// <summary>
        /// Sum of VAT C% amount
        /// </summary>
        public double sumVatC { get; set; }

        /// <summary>
        /// Sum of VAT D% amount
        /// </summary>
        public double sumVatD { get; set; }

        /// <summary>
        /// Grand total amount of the document
        /// </summary>
        public double sumDocument { get; set; }

        /// <summary>
        /// Currency identifier
        /// </summary>
        public string nCurrencyID { get; set; }

        /// <summary>
        /// Digital signature of the document (SIGNATURE_4)
        /// </summary>
        public string sSign { get; set; }

        /// <summary>
        /// Status/return value from tax authority
        /// </summary>
        public short retValue { get; set; }
    }
}
