/*
 * Reply to a key press command; ExtractValues returns the base tokens and sets no fields.
 */
namespace tornevo.Core.SignBox
{
    public class SendKeyboardKeyRequestsResponse : DeviceCommandResponse
    {
        public SendKeyboardKeyRequestsResponse() : base()
        {
        }
        public override string[] ExtractValues()
        {
            var tokens = base.ExtractValues();
            return tokens;
        }
    }
}
