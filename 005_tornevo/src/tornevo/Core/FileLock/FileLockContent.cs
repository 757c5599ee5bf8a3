/*
 * Defines the data contract for a lock file's content: process id, timestamp and process name,
 * readable with the imported JSON serializers. The two subclasses add no members, so only their
 * type tells them apart from the base.
 */
using System;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace tornevo.Core.FileLock
{
    [DataContract]
    public class FileLockContent
    {
        [DataMember]
        public Int64 PID { get; set; }

        [DataMember]
        public Int64 Timestamp { get; set; }

        [DataMember]
        public String ProcessName { get; set; }

    }
    public class MissingFileLockContent : FileLockContent
    {
         
    }

    public class OtherProcessOwnsFileLockContent:FileLockContent
    {
         
    }
}
