/*
 * Parses the counters reply, putting token 0 into Counter1 and token 1 into Counter2 as raw
 * strings.
 */
namespace tornevo.Core.SignBox
{
    public class ReadDeviceCountersResponse : DeviceCommandResponse
    {
        public string Counter1 { get; private set; }
        public string Counter2 { get; private set; }
        public ReadDeviceCountersResponse() : base()
        {

        }

        public override string[] ExtractValues()
        {
            var tokens = base.ExtractValues();
            this.Counter1 = this.GetValueAt(tokens, 0);
            this.Counter2 = this.GetValueAt(tokens, 1);
            return tokens;
        }
    }
}
