/*
 * Parses the EFTPOS parameters reply, with token 0 going to Parameter1 and token 1 to Parameter2,
 * both raw strings.
 */
namespace tornevo.Core.SignBox
{
    public class ReadEftposParametersResponse : DeviceCommandResponse
    {
        public string Parameter1 { get; private set; }
        public string Parameter2 { get; private set; }
        public ReadEftposParametersResponse() : base()
        {

        }

        public override string[] ExtractValues()
        {
            var tokens = base.ExtractValues();
            this.Parameter1 = this.GetValueAt(tokens, 0);
            this.Parameter2 = this.GetValueAt(tokens, 1);
            return tokens;
        }
    }
}
