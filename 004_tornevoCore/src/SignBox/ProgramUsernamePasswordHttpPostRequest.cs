/*
 * Request to program the HTTP POST username and password. Its single code element "/16/" already
 * contains separators.
 */
namespace tornevo.Core.SignBox
{
    public class ProgramUsernamePasswordHttpPostRequest : DeviceCommandRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
        private static string[] requestCode { get; } = new string[] { "/16/" };
        public ProgramUsernamePasswordHttpPostRequest() : base(requestCode, null)
        {
        }
    }
}
