/*
 * Talks to a point-of-sale terminal over TCP. Each public method builds one message, starts the
 * shared client, has the message run its exchange through it, and returns that message. The
 * constructor only reports this machine's IP addresses and whether each is private.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.AADE;
using System.Linq;
using static System.Net.Mime.MediaTypeNames;

namespace tornevo.Core.API
{
    public class ECRPOS
    {
        (string, int) timeserver = ("time-a-g.nist.gov", 13);

        IOut Out = Configuration.Out;

        static (string, int) pos = ("127.0.0.1", 1000);
        /// <summary>
        /// Static initializers run in textual order, so pos must stay declared above these two
        /// fields, or they would read it before it is set.
        /// </summary>
        static string hostname = pos.Item1;
        static int port = pos.Item2;

        public ECRPOS( )
        {
            var ips = WebUtils.GetAllMyIPAddresses();

            Out.ShowInfo((ips.Select(x => x.ToString() + " private:" + WebUtils.IsPrivateIP(x)).ToTextLines()), OutChoices.OK);
        }
        public ECRMessageControl SessionKeyEncr()
        {
            ECRMessageControl msg = new(null);

            ECRResult reh = client.Start();
             
            msg.Call(client);

            return msg;
        }

        public ECRMessageSale Sale( string sk_encr)
        {
            ECRMessageSale msg = new(ProtocolVariant.ReceiptByECR, 1, "", "1011", sk_encr);

            ECRResult reh = client.Start();

            msg.Call(client);

            return msg;
        }

        public ECRMessageEcho Echo()
        {
            ECRMessageEcho msg = new("Hello from ECR",null);

            ECRResult reh = client.Start();

            msg.Call(client);

            return msg;
        }

        /// <summary>
        /// All three methods share this one client, built from the static endpoint before the
        /// constructor body runs.
        /// </summary>
        TcpClientAsync client = new(hostname, port);

    }

    
}
