/*
 * After the three shared header fields, the first remaining field becomes EcrRegistrationNumber,
 * or null when it is absent.
 */
using tornevo.Core.API;
using tornevo.Core.WebRequests;

namespace tornevo.Core.SignBox
{
    public class ReadDeviceIdentificationResponse : DeviceCommandResponse
    {
        public string EcrRegistrationNumber { get; set; }
        public override string[] ExtractValues()
        {
            var ret = base.ExtractValues();
            EcrRegistrationNumber = GetValueAt(ret, 0);
            return ret;

        }
    }
}
