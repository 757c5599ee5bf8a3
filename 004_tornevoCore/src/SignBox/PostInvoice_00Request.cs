/*
 * Request and reply types for posting an invoice to the device: the request carries a Doc read
 * from a JSON file, and the reply uses the shared header parsing.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.WebRequests;
using Newtonsoft.Json;

namespace tornevo.Core.SignBox
{
    public class PostInvoice_00Response : DeviceCommandResponse
    {
        
    }
    public class PostInvoice_00Request : DeviceCommandRequest
    {
        public Doc Doc { get; set; }
        static string[] requestCode { get; }
        
        /// <summary>
        /// Reads and deserializes the file at once; a missing file or invalid JSON throws from the
        /// constructor, and only the Doc part is kept.
        /// </summary>
        public PostInvoice_00Request(string filename) : base(requestCode)
        {
            string jsonString = System.IO.File.ReadAllText(filename);

            AlgoBoxDoc ret = JsonConvert.DeserializeObject<AlgoBoxDoc>(jsonString);
            Doc = ret.Doc;
        }
        public PostInvoice_00Request()
        {

        }
    }
}
