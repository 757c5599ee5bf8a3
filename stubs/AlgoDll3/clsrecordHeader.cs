// Stand-in for the AlgoBox driver's e-file record (eFiles3.clsrecordHeader, a vendor COM library):
// the header fields of a signed document.
namespace eFiles3
{
    public class clsrecordHeader
    {
        public string vatNumberIssue { get; set; }
        public string vatNumberReceive { get; set; }
        public string nEAFDSSSerialNumber { get; set; }
        public string nCitizenCard { get; set; }
        public string issueDateTime { get; set; }
        public string nDailySignsCounter { get; set; }
        public string nProgressiveSignsCounter { get; set; }
        public short zNumber { get; set; }
        public string sDocumentType { get; set; }
        public string sSeiraTheorisis { get; set; }
        public string nDocumentNumber { get; set; }
        public double netVatA { get; set; }
        public double netVatB { get; set; }
        public double netVatC { get; set; }
        public double netVatD { get; set; }
        public double netVatE { get; set; }
        public double sumVatA { get; set; }
        public double sumVatB { get; set; }
        public double sumVatC { get; set; }
        public double sumVatD { get; set; }
        public double sumDocument { get; set; }
        public string nCurrencyID { get; set; }
        public string sSign { get; set; }
        public short retValue { get; set; }
    }
}
