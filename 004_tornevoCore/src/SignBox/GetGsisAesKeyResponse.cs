
/*
 * Takes the first token of the device reply as AesKey and returns the whole token array to the
 * caller unchanged.
 */
namespace tornevo.Core.SignBox
{
    public class GetGsisAesKeyResponse : DeviceCommandResponse
    {
        public string AesKey { get; private set; }
        public GetGsisAesKeyResponse() : base()
        {

        }
        public override string[] ExtractValues()
        {
            var tokens = base.ExtractValues();
            this.AesKey = this.GetValueAt(tokens, 0);
            return tokens;
        }
    }
}
