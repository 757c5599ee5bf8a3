/*
 * Covers several unrelated pieces: result items that carry an exception, coloured task-log items,
 * version comparison, IP endpoint parsing, IPv4 CIDR matching, and notification sync. SyncPublic
 * compares the stored hash with the ETag of a public file and downloads it only when they differ,
 * then saves new entries and updates existing ones. SyncPrivate lists S3 notification files, using
 * the last stored key (kept in Hash) to decide whether to list from the start. It saves each file
 * and passes it to HandleUserNotifications. UploadNotification writes one notification to a temp
 * JSON file and uploads it once for each recipient.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Cronos;
using System.Linq;
using System.Net;
using tornevo.Core.Model.Executor;
using Task = tornevo.Core.Model.Executor.Task;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using tornevo.Core.API.Utils;
using static tornevo.Core.API.ResultItem;
using static tornevo.Core.Log;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using System.Net.WebSockets;
using Spectre.Console;
using System.Security.Cryptography;
using Amazon.IdentityManagement.Model;

namespace tornevo.Core.API {
    [Serializable]
    public class ResultRequestExceptionItem<TErrorItem> : ResultRequestExceptionItem {
        /// <summary>
        /// The typed value is kept in the base item's Object after the exception has been recorded.
        /// </summary>
        public ResultRequestExceptionItem(Exception e, TErrorItem value, string message = null) 
            : base(e, message) {
            this.Object = value;
        }
    }

    public class ResultRequestExceptionItem : ResultItem, IExceptionItem {

        public Exception Exception { get; set; }

        /// <summary>
        /// All construction goes through SetException, so message, developer text, kind and
        /// visibility are filled in right away.
        /// </summary>
        public ResultRequestExceptionItem(Exception e, string message = null) {
            SetException(e, message);
        }

        public string ExceptionToStringDeep() => Log.Exc2ToStringDeep(Exception).ToTextLines();


        public void SetException(Exception e, string message = null) {
            SetException(this,e,message); 
        }

        /// <summary>
        /// Static so that it works on any ResultItem; only an item implementing IExceptionItem
        /// keeps a reference to the exception. Whatever the item had before, the kind becomes Error
        /// and the visibility Internal. Message is the caller's text, or the exception message when
        /// that is null, and Message2 holds the deep exception text.
        /// </summary>
        public static void SetException(ResultItem item,Exception e,string message) {
            if (item is IExceptionItem itemEx) {
                itemEx.Exception=e;
            }
            item.Message = message ?? e.Message; //Message for User
            item.Message2 = Log.Exc2ToStringDeep(e).ToTextLines(); //Message for Devs
            item.Kind = ResultItemKindEnum.Error;
            item.Visibility=MessageVisibility.Internal;
        }

        /// <summary>
        /// Joins three lines: the base text, an exception marker, and the deep exception text,
        /// which is empty when there is no exception.
        /// </summary>
        public override string ToString(params string[] args) {
            return new string[]{base.ToString(args), Exception!=null ? "Exception:" : "No Exception",
                                            Exception!=null ?ExceptionToStringDeep() : "",}.ToTextLines();
        }
    }


    /// <summary>
    /// The Task is stored as the Parent of the log item, and the log source is kept beside it.
    /// </summary>
    public class TaskLogsResultItem : LogsResultItem<Task> {

        public LogSourceEnum LogSource { get; set; }

        public Task Task { get => Parent; }

        public TaskLogsResultItem(Task task, ResultItem resultItem, LogSourceEnum logSource) : base(task, resultItem) {
            LogSource = logSource;
        }


        [ModelProperty("Task", DataProvision.OnlyIfPresent, SerializationOptions.None)]
        public virtual string TaskName => this.ParentName;


        /// <summary>
        /// The kind name is wrapped in an ANSI colour code, so the value is meant for console
        /// output rather than plain text.
        /// </summary>
        [ModelProperty("Severity", DataProvision.OnlyIfPresent, SerializationOptions.None)]
        public virtual string Severity => ConsoleUI.Utils.ColorUtils.AnsiColor(Kind.ToString(), GetResultKindColor(Kind));
        /// <summary>
        /// Information and any other kind that is neither Error nor Warning map to
        /// DialogType.Information.
        /// </summary>
        public static DialogType ToDialogType(ResultItemKindEnum severity) {
            switch (severity) {
                case ResultItemKindEnum.Error: return DialogType.Error;
                case ResultItemKindEnum.Warning: return DialogType.Warning;
                default: return DialogType.Information;
            }
        }

        /// <summary>
        /// Red is used for Error, yellow for Warning, and white for Information and every other
        /// kind.
        /// </summary>
        private ConsoleUI.Colors.ConsoleColorPair GetResultKindColor(ResultItemKindEnum kind, bool invert = false) {
            var color = kind switch {
                ResultItemKindEnum.Error => ConsoleUI.Colors.ConsoleColorPair.FromColors(System.ConsoleColor.Red),
                ResultItemKindEnum.Warning => ConsoleUI.Colors.ConsoleColorPair.FromColors(System.ConsoleColor.Yellow),
                ResultItemKindEnum.Information => ConsoleUI.Colors.ConsoleColorPair.FromColors(System.ConsoleColor.White),
                _ => ConsoleUI.Colors.ConsoleColorPair.FromColors(System.ConsoleColor.White),
            };
            if (invert) color.GetInverse();
            return color;
        }
    }

    //VERS-CHECK

    public class VersionsCheck : Result{
        /// <summary>
        /// Starting with empty strings makes VersionsToString print '' instead of nothing.
        /// </summary>
        public VersionsCheck() {
            this.Version_Expected = "";
            this.Version_Found = "";
        }

        public string Version_Expected { get; set; }
        public string Version_Found { get; set; }

        public string VersionsToString() {
            return $"expected '{this.Version_Expected}', found '{this.Version_Found}'";
        }
        public bool VersionsMatch() {
            // Null and empty count as equal. For example, Expected null and Found "" both become
            // "", so the method returns true. The comparison is otherwise exact and
            // case-sensitive.
            return (this.Version_Expected ?? "") == (this.Version_Found ?? "");
        }


    }//var-ch

    /// <summary>
    /// Represents an IP address (IPv4 or IPv6) with an optional port number.
    /// </summary>
    [Serializable]

    public readonly struct IPEndpointInfo : IEquatable<IPEndpointInfo> {
        /// <summary>
        /// Gets the IP address.
        /// </summary>
        public IPAddress Address { get; }

        /// <summary>
        /// Gets the port number, if applicable.
        /// </summary>
        public int? Port { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="IPEndpointInfo"/> struct.
        /// </summary>
        /// <param name="address">The IP address.</param>
        /// <param name="port">The optional port number.</param>
        public IPEndpointInfo(IPAddress address, int? port = null) {
            // Ports 0 to 65535 are accepted. The port is checked before the address, so a bad port
            // throws ArgumentOutOfRangeException even when the address is null.
            if (port.HasValue && (port.Value < ushort.MinValue || port.Value > ushort.MaxValue))
                throw new ArgumentOutOfRangeException(nameof(port), $"Port must be between {ushort.MinValue} and {ushort.MaxValue}");

            Address = address ?? throw new ArgumentNullException(nameof(address));
            Port = port;
        }

        /// <summary>
        /// Tries to parse a string into an <see cref="IPEndpointInfo"/> instance.
        /// </summary>
        /// <param name="input">The string to parse (e.g., "192.168.1.1" or "192.168.1.1:8080" or "[::1]:8080").</param>
        /// <param name="endpoint">When this method returns, contains the parsed <see cref="IPEndpointInfo"/> if successful; otherwise, the default value.</param>
        /// <returns><see langword="true"/> if the input was successfully parsed; otherwise, <see langword="false"/>.</returns>
        public static bool TryParse(string input, out IPEndpointInfo endpoint) {
            endpoint = default;

            if (string.IsNullOrWhiteSpace(input))
                return false;

            var parts = input.Split(':');
            if (parts.Length > 2) {
                // Possibly IPv6 with port, try splitting last colon
                int lastColonIndex = input.LastIndexOf(':');
                parts = new[] { input.Substring(0, lastColonIndex), input.Substring(lastColonIndex + 1) };
            }

            if (!IPAddress.TryParse(parts[0], out var ip))
                return false;

            int? port = null;
            if (parts.Length == 2 && int.TryParse(parts[1], out var parsedPort)) {
                // A number outside 0 to 65535 makes the whole parse fail instead of dropping the
                // port.
                if (parsedPort < ushort.MinValue || parsedPort > ushort.MaxValue)
                    return false;

                port = parsedPort;
            }

            endpoint = new IPEndpointInfo(ip, port);
            return true;
        }

        /// <summary>
        /// Returns a string representation of the endpoint.
        /// </summary>
        /// <returns>
        /// The IP address alone if the port is not specified, or "IP:Port" format if both are present.
        /// </returns>
        public override string ToString() => Port.HasValue ? $"{Address}:{Port}" : Address.ToString();

        /// <summary>
        /// Determines whether the current instance is equal to another <see cref="IPEndpointInfo"/> instance.
        /// </summary>
        /// <param name="other">The other instance to compare.</param>
        /// <returns><see langword="true"/> if both instances have the same IP address and port; otherwise, <see langword="false"/>.</returns>
        public bool Equals(IPEndpointInfo other) => Address.Equals(other.Address) && Port == other.Port;

        /// <inheritdoc />
        public override bool Equals(object obj) => obj is IPEndpointInfo other && Equals(other);

        /// <inheritdoc />
        public override int GetHashCode() => HashCode.Combine(Address, Port);

        /// <summary>
        /// Determines whether two <see cref="IPEndpointInfo"/> instances are equal.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns><see langword="true"/> if the instances are equal; otherwise, <see langword="false"/>.</returns>
        public static bool operator ==(IPEndpointInfo left, IPEndpointInfo right) => left.Equals(right);

        /// <summary>
        /// Determines whether two <see cref="IPEndpointInfo"/> instances are not equal.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns><see langword="true"/> if the instances are not equal; otherwise, <see langword="false"/>.</returns>
        public static bool operator !=(IPEndpointInfo left, IPEndpointInfo right) => !left.Equals(right);
    }

    [Serializable]

    public class IPNetwork {
        public IPAddress NetworkAddress { get; }
        public int PrefixLength { get; }
        private readonly uint NetworkAddressUint;
        private readonly uint NetworkMask;

        public IPNetwork(IPAddress networkAddress, int prefixLength) {
            NetworkAddress = networkAddress ?? throw new ArgumentNullException(nameof(networkAddress));
            PrefixLength = prefixLength;

            if (networkAddress.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                throw new ArgumentException("Only IPv4 is supported", nameof(networkAddress));

            // The bytes arrive in network order and are reversed, so on a little-endian machine
            // the first octet becomes the high byte of the uint.
            NetworkAddressUint = BitConverter.ToUInt32(networkAddress.GetAddressBytes().Reverse().ToArray(), 0);
            // For prefix 24, uint.MaxValue >> 24 is 0x000000FF and its inverse is 0xFFFFFF00, and
            // prefix 0 gives a mask of 0. Prefixes of 32 or more are handled separately because C#
            // masks the shift count to five bits, so >> 32 would shift by 0.
            NetworkMask = prefixLength >= 32 ? uint.MaxValue : ~(uint.MaxValue >> prefixLength);
        }

        /// <summary>
        /// Throws FormatException unless the text has exactly one '/'. IPAddress.Parse and
        /// int.Parse throw on a bad address or prefix.
        /// </summary>
        public static IPNetwork Parse(string cidr) {
            var parts = cidr.Split('/');
            if (parts.Length != 2)
                throw new FormatException("Invalid CIDR notation");

            var ip = IPAddress.Parse(parts[0]);
            var prefix = int.Parse(parts[1]);

            return new IPNetwork(ip, prefix);
        }

        public bool Contains(IPAddress address) {
            // IPv6 addresses are never reported as contained; they return false rather than
            // throwing.
            if (address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                return false;

            uint addressUint = BitConverter.ToUInt32(address.GetAddressBytes().Reverse().ToArray(), 0);
            return (addressUint & NetworkMask) == (NetworkAddressUint & NetworkMask);
        }
    }

    public class Notifications : APIClass {
        public static async Task<Result<Notification[]>> SyncPublic() {
            Result<Notification[]> result = new Result<Notification[]>();
            try {
                // read last notification
                var all_notif = Configuration.conn.ORMListObject<Notification>("noti_visible = 1 and noti_type = " + NotificationTypesEnum.SyncPublic.AsInt().ToString() + " ", null, new string[] { "noti_intcode desc" }, null, true, false, true, -1);
                var last_notif = all_notif.Where(p => p.Hash != null).FirstOrDefault();
                // try download new notifications
                var url = Aws.S3PathHelper.GetFilesDataPublicURL("notifications.txt");
                string contents = null;

                //check headers

                WebRequests.RequestDetails req = new WebRequests.RequestDetails(url, HttpMethods.HEAD);
                req.Timeout = TimeSpan.FromMilliseconds(5000);
                // A HEAD request with a 5-second timeout fetches only the ETag, so the body is
                // downloaded only when it has changed.
                var res_head = await WebRequests.GenericWebRequest.ExecuteAsync(req);
                if (res_head.Finished == false)
                    result.MergeItems(res_head);
                else {
                    var remote_hash = res_head.ResponseHeaders.ETag.Tag;
                    // A download happens when nothing is stored, the stored hash is blank, or the
                    // remote ETag differs.
                    if (last_notif == null || string.IsNullOrWhiteSpace(last_notif.Hash) || remote_hash != last_notif.Hash) { // download only if not in database
                        Log.WriteLine("Trying to download new notification file ...");
                        req = new WebRequests.RequestDetails(url, HttpMethods.GET);
                        req.Timeout = TimeSpan.FromMilliseconds(5000);
                        var res_get = await WebRequests.GenericWebRequest.ExecuteAsync(req);
                        if (res_get.Finished == false)
                            result.MergeItems(res_get);
                        else
                            contents = res_get.Object;
                        Log.WriteLine("Trying to download new notification file ... DONE");
                    }
                    // contents stays null when no download happened or the GET failed, and then
                    // Object stays null.
                    if (contents != null) {
                        // setup notifications on database
                        Notification[] remote_notifications = JsonConvert.DeserializeObject<Notification[]>(contents);
                        var new_notifications = new List<Notification>();
                        foreach (var notif in remote_notifications) {
                            // Remote entries are matched to stored ones by IntCode. Existing
                            // entries are updated and stamped with the new ETag. New entries are
                            // saved as visible, and only these end up in Object.
                            var existed = all_notif.Where(p => p.IntCode == notif.IntCode).FirstOrDefault();
                            if (existed != null) { //re-saving the same notification
                                existed.Data = notif.Data;
                                existed.VersionMin = notif.VersionMin;
                                existed.VersionMax = notif.VersionMax;
                                existed.Hash = remote_hash;
                                existed.SaveChanges();
                            } else { //new notification
                                Log.WriteLine("New notification: " + notif.IntCode);
                                notif.Visible = true;
                                notif.Hash = remote_hash;
                                notif.Save(false,false,false);
                                new_notifications.Add(notif);
                            }
                        }
                        // return all new notifications
                        result.Object = new_notifications.ToArray();
                    }
                }
            } catch (Exception exc) {
                Log.Exc(exc);
                // Any exception becomes a plain item carrying its message rather than propagating.
                result.Items.Add(new ResultItem() { Message = exc.Message });
            }
            return result;
        }

        public static async Task<Result<Notification[]>> SyncPrivate(NotificationKindEnum?filterByKind=null) {
            Result<Notification[]> result = new Result<Notification[]>();

            // ------- DO NOT RUN THIS METHOD IF YOU ARE THE SERVER -------
            if (Connection.IsConnServer) {
                return result;
            }

            try {
                // read last notification
                var all_private_notif = Configuration.conn.ORMListObject<Notification>("noti_visible = 1 and noti_type = " + NotificationTypesEnum.SyncPrivate.AsInt().ToString() + " ", null, new string[] { "noti_hash desc" }, null, true, false, true, -1);
                var last_notif = all_private_notif.Where(p => p.Hash != null).FirstOrDefault();
                // try download new notifications
                var aws = await Aws.AwsHelper.CreateS3ForOwner(null);
                if (aws != null) {
                    var s3path = Aws.AwsS3.GetS3Path(Aws.uploadS3_reason.notifications);
                    if (last_notif != null) {
                        // If the stored key no longer exists in S3, last_notif is dropped so the
                        // listing is done without a key.
                        var r_meta = aws.GetObjectMetadata(last_notif.Hash);
                        if (r_meta == null) // aws file missing ... 
                            last_notif = null; //... download all
                    }
                    // The listing call is blocked on with .Result. The last stored key, or null
                    // when there is none, is passed as the third argument.
                    var r = aws.ListingObjects(s3path, null, last_notif == null ? null : last_notif.Hash).Result; //right file that is containing the flow of the 'notif.ReferenceOwner'
                    if (r.Status != tornevo.Core.Aws.AwsResponseEnum.OK) {
                        // A non-OK listing stops the sync, returning only the first error.
                        result.Items.Add(r.GetFirstError);
                        return result;
                    }
                    var new_notifs = (r.Object as IEnumerable<Amazon.S3.Model.S3Object>);
                    if (new_notifs != null) {
                        // Only keys ending in .notifications.json or .notifications.json.moved are
                        // processed.
                        new_notifs = new_notifs.Where(x => x.Key.EndsWith(".notifications.json") || x.Key.EndsWith(".notifications.json.moved"));
                        foreach (var file_to_dl in new_notifs) {
                            var contents = await aws.GetObjectToString(file_to_dl.Key);
                            // Files that fail to download are skipped without adding an item.
                            if (contents.Finished == false)
                                continue;
                            Log.WriteLine("new notification found: " + file_to_dl.Key);
                            Notification notif = JsonConvert.DeserializeObject<Notification>(contents.Object);
                            // The kind filter is applied after the download, so filtered files are
                            // still fetched.
                            if (filterByKind != null  && notif.Kind != filterByKind) {
                                continue;
                            }
                            // A single ReferenceOwner is turned into a one-element ReferenceOwners
                            // array when the array is missing.
                            if (notif.ReferenceOwners == null && notif.ReferenceOwner!=null)
                                notif.ReferenceOwners = new[] { notif.ReferenceOwner };
                            // The S3 key is stored as Hash, which is what the next sync reads back
                            // as the last key.
                            notif.Hash = file_to_dl.Key;
                            notif.Save(false,false,false);
       
                            // HandleUserNotifications returns null for most kinds and a warning
                            // item for the two kinds it handles when it skips them.
                            result.Check(HandleUserNotifications(notif));
                        }
                    }
                }
            } catch (Exception exc) {
                Log.Exc(exc);
                result.Items.Add(new ResultItem() { Message = exc.Message });
            }
            return result;
        }
        

        /// <summary>
        /// Only the send-DB-logs and send-backup kinds are acted on. The step is skipped with a
        /// warning when a database server connection is set or no non-null attachment exists.
        /// Otherwise a folder is created for the first reference owner.
        /// </summary>
        static ResultItem HandleUserNotifications(Notification notif) {
            
            if (new[] { NotificationKindEnum.SyncPrivate_Support_SendDBLogs, NotificationKindEnum.SyncPrivate_Accountant_SendBackup }.Contains(notif.Kind)) {
                // The item is built with kind Error, but the initializer then sets its Kind to
                // Warning.
                if (Configuration.conn_server != null)
                    return new ResultItem("Private notification: 'CreateFolderForAlternativeOwner' is skipped because a Database server is used.", visibility: MessageVisibility.User, tag: "DatabaseServer_CreateFolderForAlternativeOwner",kind: ResultItemKindEnum.Error) { Kind = ResultItemKindEnum.Warning };
                else if (notif.Attachments == null || !notif.Attachments.Any(x=>x!=null)) {
                    var msg = $"Private notification: 'CreateFolderForAlternativeOwner' is skipped for notification type '{notif.Kind.ToString()}' " +
                              $"from: {notif.Originator}, Notes:{notif.Notes} " +
                              $"because no db file is attached.";
                    Log.WriteLine(msg);
                    return new ResultItem(msg, visibility: MessageVisibility.User, tag: "DatabaseServer_CreateFolderForAlternativeOwner", kind: ResultItemKindEnum.Error) { Kind = ResultItemKindEnum.Warning };
                }
                    
                else
                    alneria.API.Admin.SupportCore.CreateFolderForAlternativeOwner(notif.ReferenceOwners.First());
                return null;
            } else {
                //MANY other different cases of notifications
                //can be flow and step specific
                return null;
            }
        }






        /// <summary>
        /// Builds one notification, writes it to a temp JSON file, and uploads that same file once
        /// for each recipient.
        /// </summary>
        public static Result<string> UploadNotification(DateTime timestamp_now, NotificationKindEnum? notif_kind, NotificationLevel? notif_level, FlowsEnum flow, FlowStepsEnum flowstep, string[] recipientowners, string[] referenceowners, string notes, FilesInfo[] attachements, string data = null, string issueref = null) {
            var result = new Result<string>();
            var originator = Registration.UserRegInfo.InstallationName;
            // A non-primary installation sends its originator as PrimaryAFM followed by "/" and
            // the installation name.
            if (!Registration.UserRegInfo.IsPrimaryOwner)
                originator = Registration.UserRegInfo.PrimaryAFM + "/" + originator;
            //
            var stype = Aws.uploadS3_reason.notifications;
            var tasktempfilename = FileSystem.CombineAndNormalize(Configuration.app_temp_dir, Aws.UploadToS3.CreateS3Filename(true, stype, null, "json", timestamp_now));

            // notif_kind must have a value, because Value throws InvalidOperationException on
            // null. A null notif_level becomes the enum default.
            var cmd = new Notification {
                Visible = true,
                DateCreated = timestamp_now,
                Type = NotificationTypesEnum.SyncPrivate,
                Kind = notif_kind.Value,
                Level = notif_level.GetValueOrDefault(),
                Originator = originator,

                Notes = notes,
                Attachments = attachements,//files/logs/screenshots
                ReferenceOwners = referenceowners,//list of one element
                RecipientsOwners = recipientowners,
                Flowstep = (int)flowstep,
                Status = NotificationStatusEnum.Pending,

                Data = data,
                ReferenceIssueId=issueref
            };

            var strtask = cmd.SerializeObject();
            File.AppendAllText(tasktempfilename, strtask);

            // Each recipient gets its own upload folder, decided from the flow.
            foreach (var recipient in recipientowners) {
                //UPLOAD NEW 
                var AmazonUserObjectFolder = AwsFlows.DecideAmazonUserObjectFolder(flow, recipient);

                var r_upload = AsyncHelper.BlockUntilCompletion(async () => await Aws.UploadToS3.UploadObject(AmazonUserObjectFolder, tasktempfilename));
                // Object is overwritten by each upload that passes CheckValue, so with several
                // recipients it holds the token of the last successful one.
                if (result.CheckValue(r_upload).Finished) {
                    result.Object = r_upload.Object.FilenameToken;
                }
            }
            return result;
        }

        public static Notification GetLatestNotification(NotificationKindEnum? kind=null) {
            var fld_Created = ORMField<Notification>.Get(x => x.DateCreated);
            var fld_Kind = ORMField<Notification>.Get(x => x.Kind);
            var conn = Configuration.conn;
            // The kind parameter goes in as a database parameter with an empty where clause, and
            // results are ordered by creation date descending so the newest comes first.
            var notifs = conn.ORMObject<Notification>(new[] { conn.Db.GetDbParameter<NotificationKindEnum>(fld_Kind,kind) },where: "",
                    orderby: conn.OrderByDesc(fld_Created.FieldName));
            return notifs;
        }
    }
}
