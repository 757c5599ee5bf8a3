/*
 * Sends one key press to the device. The packet is ")" followed by the key code, for example
 * KeyCode 5 gives ")/5/".
 */
using System.Linq;
using tornevo.Core.API.Utils;

namespace tornevo.Core.SignBox
{
    public class SendKeyboardKeyRequestsRequest : DeviceCommandRequest
    {
        private static string[] requestCode { get; } = new string[] { ")" };
        public int KeyCode { get; set; }
        public SendKeyboardKeyRequestsRequest() : base(requestCode, null)
        {
        }

        public override string SerializeRequestPacket()
        {
            return TextUtils.ToText(new[] { requestCode.FirstOrDefault().ToString(), this.KeyCode.ToString() }, "/") + "/";
        }
    }
}
