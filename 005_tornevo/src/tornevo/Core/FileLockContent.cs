/*
 * Describes a file lock's owner as a data contract of process id, timestamp and process name; the
 * two internal subclasses add no members and mark cases only by type.
 */
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;


namespace tornevo.Core
{
    [DataContract]
    public class FileLockContent
    {
        [DataMember] public long PID { get; set; }

        [DataMember] public long Timestamp { get; set; }

        [DataMember] public string ProcessName { get; set; }
    }

    internal class MissingFileLockContent : FileLockContent
    {
        public MissingFileLockContent() { }
    }

    internal class OtherProcessOwnsFileLockContent : FileLockContent
    {
        public OtherProcessOwnsFileLockContent() { }
    }
}
