/*
 * Reads token 0 of the status reply into StatusDetail and leaves the token array unchanged for
 * callers.
 */
namespace tornevo.Core.SignBox
{
    public class ReadDeviceStatusResponse : DeviceCommandResponse
    {
        public string StatusDetail { get; private set; }

        public ReadDeviceStatusResponse() : base()
        {
        }

        public override string[] ExtractValues()
        {
            var tokens = base.ExtractValues();
            this.StatusDetail = this.GetValueAt(tokens, 0);
            return tokens;
        }
    }
}
