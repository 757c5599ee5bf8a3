
/*
 * Parses a device-parameters read reply into 23 raw string properties by fixed index, with the
 * same layout as ProgramDeviceParametersResponse. It covers setup flags, identity and owner TIN,
 * serial settings, print settings, company type, the Ethernet and IP block, the post-sign delay,
 * the fee category and the cancel-tokens-on-Z flag.
 */
namespace tornevo.Core.SignBox
{
    public class ReadDeviceParametersResponse : DeviceCommandResponse
    {
        public string SetupFlags { get; private set; }
        public string DeviceNo { get; private set; }
        public string DeviceDescription { get; private set; }
        public string OwnerTin { get; private set; }
        public string SerialPortUsage { get; private set; }
        public string SerialPortBaudRate { get; private set; }
        public string PrintTone { get; private set; }
        public string PrintSpacing { get; private set; }
        public string CompanyType { get; private set; }
        public string Ethernet { get; private set; }
        public string Dhcp { get; private set; }
        public string Protocol { get; private set; }
        public string Port { get; private set; }
        public string StaticIp { get; private set; }
        public string Mask { get; private set; }
        public string Gateway { get; private set; }
        public string Dns1 { get; private set; }
        public string Dns2 { get; private set; }
        public string RemoteIp { get; private set; }
        public string ProtocolInEthernet { get; private set; }
        public string SafeTimeDelayAfterSign { get; private set; }
        public string FeeCategory { get; private set; }
        public string CancelOpenTokensOnZ { get; private set; }
        public ReadDeviceParametersResponse() : base()
        {

        }
        
        /// <summary>
        /// Indices 0 to 22 map one to one onto the properties in declaration order. Any change to
        /// the device's field order needs matching shifts here and in
        /// ProgramDeviceParametersResponse.
        /// </summary>
        public override string[] ExtractValues()
        {
            var tokens = base.ExtractValues();
            this.SetupFlags = this.GetValueAt(tokens, 0);
            this.DeviceNo = this.GetValueAt(tokens, 1);
            this.DeviceDescription = this.GetValueAt(tokens, 2);
            this.OwnerTin = this.GetValueAt(tokens, 3);
            this.SerialPortUsage = this.GetValueAt(tokens, 4);
            this.SerialPortBaudRate = this.GetValueAt(tokens, 5);
            this.PrintTone = this.GetValueAt(tokens, 6);
            this.PrintSpacing = this.GetValueAt(tokens, 7);
            this.CompanyType = this.GetValueAt(tokens, 8);
            // Tokens 9 to 19 carry the network configuration, from the Ethernet flag through
            // protocol-in-Ethernet.
            this.Ethernet = this.GetValueAt(tokens, 9);
            this.Dhcp = this.GetValueAt(tokens, 10);
            this.Protocol = this.GetValueAt(tokens, 11);
            this.Port = this.GetValueAt(tokens, 12);
            this.StaticIp = this.GetValueAt(tokens, 13);
            this.Mask = this.GetValueAt(tokens, 14);
            this.Gateway = this.GetValueAt(tokens, 15);
            this.Dns1 = this.GetValueAt(tokens, 16);
            this.Dns2 = this.GetValueAt(tokens, 17);
            this.RemoteIp = this.GetValueAt(tokens, 18);
            this.ProtocolInEthernet = this.GetValueAt(tokens, 19);
            // The last three tokens follow the network block; nothing is parsed, so callers
            // convert them.
            this.SafeTimeDelayAfterSign = this.GetValueAt(tokens, 20);
            this.FeeCategory = this.GetValueAt(tokens, 21);
            this.CancelOpenTokensOnZ = this.GetValueAt(tokens, 22);
            return tokens;
        }
    }
}
