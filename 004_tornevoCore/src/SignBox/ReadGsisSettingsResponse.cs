/*
 * Parses the GSIS settings read reply into seven raw strings by position, the same layout as
 * ProgramGsisSettingsResponse. Token 0 is the activate-send flag, and tokens 1 and 2 are reserved.
 * Tokens 3 to 6 hold the URL or IP, the port, the key and the QR code.
 */
namespace tornevo.Core.SignBox
{
    public class ReadGsisSettingsResponse : DeviceCommandResponse
    {
        public string ActivateSend { get; private set; }
        public string Reserved1 { get; private set; }
        public string Reserved2 { get; private set; }
        public string GsisUrlOrIp { get; private set; }
        public string Port { get; private set; }
        public string Key { get; private set; }
        public string QrCode { get; private set; }
        public ReadGsisSettingsResponse() : base()
        {

        }

        public override string[] ExtractValues()
        {
            var tokens = base.ExtractValues();
            // Reserved tokens 1 and 2 are read even though unused, so the later indices stay
            // aligned.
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
