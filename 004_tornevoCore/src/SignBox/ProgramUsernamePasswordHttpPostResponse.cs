/*
 * Reply to the username and password programming; no fields, base tokens are returned unchanged.
 */
namespace tornevo.Core.SignBox
{
    public class ProgramUsernamePasswordHttpPostResponse : DeviceCommandResponse
    {
        public ProgramUsernamePasswordHttpPostResponse() : base()
        {

        }
        public override string[] ExtractValues()
        {
            var tokens = base.ExtractValues();
            return tokens;
        }
    }
}
