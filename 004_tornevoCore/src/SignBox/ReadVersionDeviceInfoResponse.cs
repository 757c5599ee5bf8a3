/*
 * Parses the version reply into nine text properties by position, after DeviceCommandResponse has
 * removed the reply code and the two status bytes.
 */
namespace tornevo.Core.SignBox
{
    public class ReadVersionDeviceInfoResponse : DeviceCommandResponse
    {

        /// <summary>
        /// Example: "00/00/02/M/X1/1.0" sets Manufacturer "M", EcrModel "X1" and FirmwareVersion
        /// "1.0", while positions 3 to 8 are missing, so those properties stay null. The values are
        /// trimmed strings, not numbers.
        /// </summary>
        public override string[] ExtractValues()
        {
            string[] ret = base.ExtractValues();
            Manufacturer = GetValueAt(ret, 0);
            EcrModel = GetValueAt(ret, 1);
            FirmwareVersion = GetValueAt(ret, 2);
            KeysTotalNumber = GetValueAt(ret, 3);
            LcdLines = GetValueAt(ret, 4);
            TotalVatsNumber = GetValueAt(ret, 5);
            TotalHeaderLines = GetValueAt(ret, 6);
            TotalFooterLines = GetValueAt(ret, 7);
            TotalPaymentsNumber = GetValueAt(ret, 8);
            return ret;
        }
        #region Properties
        public string Manufacturer { get; private set; }
        public string EcrModel { get; private set; }
        public string FirmwareVersion { get; private set; }
        public string KeysTotalNumber { get; private set; }
        public string LcdLines { get; private set; }
        public string TotalVatsNumber { get; private set; }
        public string TotalHeaderLines { get; private set; }
        public string TotalFooterLines { get; private set; }
        public string TotalPaymentsNumber { get; private set; }
        #endregion
    }
}
