/*
 * Parses the GSIS settings reply into seven raw string fields by position. Token 0 is the
 * activate-send flag, and tokens 1 and 2 are kept as reserved values. Tokens 3 to 6 hold the URL
 * or IP, the port, the key and the QR code. The layout matches ReadGsisSettingsResponse field for
 * field.
 */
namespace tornevo.Core.SignBox
{
    public class ProgramGsisSettingsResponse : DeviceCommandResponse
    {
        public string ActivateSend { get; private set; }
        public string Reserved1 { get; private set; }
        public string Reserved2 { get; private set; }
        public string GsisUrlOrIp { get; private set; }
        public string Port { get; private set; }
        public string Key { get; private set; }
        public string QrCode { get; private set; }
        public ProgramGsisSettingsResponse() : base()
        {

        }

        public override string[] ExtractValues()
        {
            var tokens = base.ExtractValues();
            // Reserved tokens 1 and 2 are still read, so the indices of the later fields stay
            // aligned with the reply.
            this.ActivateSend = this.GetValueAt(tokens, 0);
            this.Reserved1 = this.GetValueAt(tokens, 1);
            this.Reserved2 = this.GetValueAt(tokens, 2);
            this.GsisUrlOrIp = this.GetValueAt(tokens, 3);
            this.Port = this.GetValueAt(tokens, 4);
            this.Key = this.GetValueAt(tokens, 5);
            this.QrCode = this.GetValueAt(tokens, 6);
            return tokens;
        }
    }
}
