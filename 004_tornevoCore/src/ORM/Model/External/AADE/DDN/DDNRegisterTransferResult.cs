/*
 * Result of registering a transfer: the MARK returned, a status code, a sync flag and a message.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace tornevo.Core.ORM.Model.External.AADE.DDN
{
    public class DDNRegisterTransferResult
    {
        public long? TransferMark { get; set; }
        public string StatusCode { get; set; }
        public bool IsSyncedWithAADE { get; set; }
        public string Message { get; set; }
    }
}
