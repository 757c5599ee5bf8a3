/*
 * Result of rejecting a delivery note, with the rejection MARK, status code, sync flag and
 * message.
 */
namespace tornevo.Core.ORM.Model.External.AADE.DDN
{
    public class DDNRejectDeliveryNoteResult
    {
        public long? RejectMark { get; set; }
        public string StatusCode { get; set; }
        public bool IsSyncedWithAADE { get; set; }
        public string Message { get; set; }
    }
}
