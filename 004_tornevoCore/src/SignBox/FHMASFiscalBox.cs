/*
 * Talks to a fiscal device's HTTP API and turns its slash-separated replies into typed results. A
 * DeviceCommandRequest subclass fixes a command code, and PrepareRequestContent puts the packet
 * built from it into cmd. DeviceApiClient.Common then posts the request as JSON to DeviceUrl plus
 * a route, optionally re-sending while the reply is InProgress. PostInvoice_00 and SendCommand add
 * a wait and a GetResult call after an accepted post. ExtractValues splits a reply's Description;
 * DeviceCommandResponse consumes the reply code and two hex status bytes and leaves the remaining
 * fields to subclasses. BoxAttempt separately records one client box's connection attempt.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.API.Utils.URI;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests;
using tornevo.Core.WebRequests.Parochos;
using tornevo.External.API.Parochos;
using Newtonsoft.Json;
using System.Threading.Tasks;
using tornevo.Core.API.Networking;
using tornevo.Core.ORM;
using System.Net.Sockets;
using System.Net.Http;

namespace tornevo.Core.SignBox
{
    /// <summary>
    /// Represents a logging attempt from a client during sign box operations
    /// </summary>
    public class BoxAttempt
    {
        /// <summary>
        /// Initializes an empty BoxAttempt
        /// </summary>
        public BoxAttempt()
        {
        }

        /// <summary>
        /// Initializes a BoxAttempt while setting the time of the call to the current time
        /// </summary>
        /// <param name="model">The type of interface the box requires</param>
        public BoxAttempt(string model)
        {
            // Timestamp is taken from Configuration.Now at construction; the parameterless
            // constructor leaves it at default(DateTime).
            Timestamp = Configuration.Now;
            Model = model;
        }

        /// <summary>
        /// The server's time when the attempt was logged
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// The provided IP on the network identifying the calling client box
        /// </summary>
        public string IP { get; set; }

        /// <summary>
        /// The provided IP on the network identifying the calling client box, parsed as an endpoint
        /// </summary>
        public NetworkEndPoint NetIP => NetworkEndPoint.ParseIP_Port(IP);

        /// <summary>
        /// The provided Port on the network identifying the calling client box
        /// </summary>
        public string Port { get; set; }

        /// <summary>
        /// The IP or Port where the client application sent the attempt
        /// </summary>
        public string PortOrIp
        {
            get
            {
                // An empty IP string still wins; Port is used only when IP is null.
                return IP ?? Port;
            }
        }

        /// <summary>
        /// The type of box connecting
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// The result of the sign box attempt
        /// </summary>
        public short Result { get; set; }

        /// <summary>
        /// The message returned from the sign box server
        /// </summary>
        public string ResultMessage { get; set; }

        /// <summary>
        /// Whether the client was previously successfully connected on this server
        /// </summary>
        public bool Connected { get; set; }

        /// <summary>
        /// Whether this client request is from a client that needs activation from the fiscal's clock-in interface
        /// </summary>
        public bool NeedsActivation { get; set; }

        /// <summary>
        /// The serial number of the fiscal device
        /// </summary>
        public string SerialNumber { get; set; }
    }

    public class Cmd
    {
        public string data { get; set; }
    }

    /// <summary>
    /// Subclasses pass a fixed command code, and the packet built from it travels in cmd inside the
    /// JSON body.
    /// </summary>
    public abstract class DeviceCommandRequest : DeviceCommonRequest
    {
        protected DeviceCommandRequest() { }

        /// <summary>
        /// A totalReserved of zero or less leaves Reserved null, so no filler is added to the
        /// packet; a positive value gives that many empty strings.
        /// </summary>
        protected DeviceCommandRequest(string[] requestCode, int? parameterType = null, int totalReserved = 0)
        {
            RequestCode = requestCode;
            if (totalReserved > 0) Reserved = Enumerable.Repeat("", totalReserved).ToArray();
            ParameterType = parameterType;
        }

        /// <summary>
        /// Call this before sending, because Common serializes the object as it stands; without it
        /// cmd stays null and is left out of the body, since the client's JSON settings ignore
        /// nulls.
        /// </summary>
        public void PrepareRequestContent()
        {
            cmd = new Cmd { data = SerializeRequestPacket() };
        }
        public virtual string SerializeRequestPacket()
        {
            // Parts go in a fixed order: the command code parts, then the parameter type as a
            // number, then any filler.
            List<string> requestpar = new List<string>();
            if (RequestCode != null) requestpar.AddRange(RequestCode);
            if (ParameterType != null) requestpar.Add(ParameterType.ToString());
            // When Reserved has entries, the helper is given the parts list and empty-string
            // filler.
            if (Reserved != null && Reserved.Any()) Utils.AddItemsUntilTotalNumberIsX(requestpar, 100, 11, "");
            // The parts are joined with "/" and a closing "/" is appended, so code "a" with no
            // parameter type gives "a/".
            return requestpar.ToText("/") + "/";
        }
        public string[] Reserved { get; set; }
        protected string[] RequestCode { get; }
        public int? ParameterType { get; set; }

        public Cmd cmd { get; set; }
    }

    public class DeviceCommonRequest
    {
        public DeviceCommonRequest()
        {

        }
    }

    /// <summary>
    /// Status records the call outcome, and the Description of Response holds the raw
    /// slash-separated reply fields.
    /// </summary>
    public class DeviceCommonResponse
    {
        public DeviceCommonResponse()
        {
            Status = null;
        }

        /// <summary>
        /// The status of the entire function call that may return a plethora of return codes.
        /// </summary>
        public RequestStatusEnum? Status { get; set; }

        /// <summary>
        /// The response returned by the device service
        /// </summary>
        [JsonIgnoreSerialization]
        public Response Response { get; set; }

        /// <summary>
        /// Splits the description of the response into its slash-separated values
        /// </summary>
        public virtual string[] ExtractValues()
        {
            // A missing Response or Description gives an empty array instead of null, so readers
            // see zero fields.
            return Response?.Description?.Split('/') ?? new string[] { };
        }
        /// <summary>
        /// Returns the trimmed field at idx, or null when the array is too short.
        /// </summary>
        protected string GetValueAt(string[] values, int idx, bool trimValue = true)
        {
            if (values.Length > idx) return values[idx]?.Trim();
            return null;
        }
    }

    /// <summary>
    /// Field 0 is a two-character reply code, fields 1 and 2 are hex device and fiscal status
    /// bytes, and later fields depend on the command.
    /// </summary>
    public abstract class DeviceCommandResponse : DeviceCommonResponse
    {
        public string ReplyCode { get; set; }
        /// <summary>
        /// DeviceStatus and FiscalStatus are kept out of JSON and are filled only by ExtractValues.
        /// </summary>
        [JsonIgnore]
        public DeviceStatus DeviceStatus { get; set; }
        [JsonIgnore]
        public FiscalStatus FiscalStatus { get; set; }

        /// <summary>
        /// Example: "00/05/82/X/Y" sets ReplyCode "00" and Status Completed, DeviceBusy and
        /// PaperEnd, FiscalFileFull and DayOpen. It then returns ["X","Y"], so subclasses read
        /// their fields from index 0.
        /// </summary>
        public override string[] ExtractValues()
        {
            var ret = base.ExtractValues();
            ReplyCode = GetValueAt(ret, 0, true);
            // Any other code, including a missing one, marks the call Failed.
            if (ReplyCode == "00") Status = RequestStatusEnum.Completed;
            else Status = RequestStatusEnum.Failed;

            // Unlike ReplyCode, these fields are not trimmed, so surrounding spaces fail the
            // two-character check and throw.
            var reply = ElementAtOrDefault(ret, 1);
            if (reply != null) DeviceStatus = ConvertHexDeviceStatus(reply);
            var hexstatus = ElementAtOrDefault(ret, 2);
            if (hexstatus != null) FiscalStatus = ConvertHexFiscalStatus(hexstatus);
            // Skipping the three header fields re-bases the indexes for subclasses; a reply with
            // fewer fields yields an empty array.
            return ret.Skip(3).ToArray();
        }
        private string ElementAtOrDefault(string[] values, int idx)
        {
            if (values.Length > idx) return values[idx];
            return null;
        }

        /// <summary>
        /// Each bit maps to one flag, bit 0 being DeviceBusy; for example "0C" (12) sets PaperEnd
        /// and PrinterOffline. Non-hex text makes Convert.ToInt32 throw FormatException, which
        /// escapes ExtractValues.
        /// </summary>
        public static DeviceStatus ConvertHexDeviceStatus(string hexStatus)
        {
            if (hexStatus.Length != 2)
                throw new ArgumentException("Invalid hex status length. Must be 2 characters.");

            int status = Convert.ToInt32(hexStatus, 16);
            DeviceStatus deviceStatus = new DeviceStatus
            {
                DeviceBusy = (status & 0x01) != 0,
                SdDisconnected = (status & 0x02) != 0,
                PaperEnd = (status & 0x04) != 0,
                PrinterOffline = (status & 0x08) != 0,
                InMenu = (status & 0x10) != 0,
                FiscalDisconnected = (status & 0x20) != 0,
                BatteryWarning = (status & 0x40) != 0,
                Reserved = (status & 0x80) != 0
            };

            return deviceStatus;
        }

        /// <summary>
        /// The same two-character rule applies, with flags read from bit 7 down; for example "06"
        /// sets SignatureOpen and DayOpen.
        /// </summary>
        public static FiscalStatus ConvertHexFiscalStatus(string hexStatus)
        {
            if (hexStatus.Length != 2)
                throw new ArgumentException("Invalid hex status length. Must be 2 characters.");

            int status = Convert.ToInt32(hexStatus, 16);
            FiscalStatus fiscalStatus = new FiscalStatus
            {
                FiscalFileFull = (status & 0x80) != 0,   // bit 7 (MSB)
                MaxDailyInvoices = (status & 0x40) != 0, // bit 6
                ReservedBit5 = (status & 0x20) != 0,     // bit 5
                ReservedBit4 = (status & 0x10) != 0,     // bit 4
                ReservedBit3 = (status & 0x08) != 0,    // bit 3
                SignatureOpen = (status & 0x04) != 0,    // bit 2
                DayOpen = (status & 0x02) != 0,          // bit 1
                ReservedBit0 = (status & 0x01) != 0     // bit 0 (LSB)
            };

            return fiscalStatus;
        }
    }

    /// <summary>
    /// Every call goes through Common, which joins DeviceUrl and a route, so DeviceUrl must name
    /// the device before any call.
    /// </summary>
    public class DeviceApiClient : ParochosInvoicingClient
    {
        private readonly HttpClient _httpClient;

        public DeviceApiClient(HttpClient httpClient)
        {
            // The settings are built once per instance, with enableMaskForSensitive left true, and
            // are reused for every request body.
            JsonSettings = GetJsonSettings();
            _httpClient = httpClient;
        }
        private static string sendcommand_url = "http://203.0.113.10/";

        /// <summary>
        /// Base address of the fiscal device's HTTP API (the device on the LAN); the class default
        /// until the caller sets the device's address.
        /// </summary>
        public string DeviceUrl { get; set; } = sendcommand_url;

        /// <summary>
        /// Builds a client on the shared Configuration.HttpClient and registers it as
        /// Configuration.APIClient, replacing the previous one.
        /// </summary>
        public static DeviceApiClient SetApiClient()
        {
            var http_client = Configuration.HttpClient;
            DeviceApiClient deviceApi_client = new DeviceApiClient(http_client);
            Configuration.APIClient = deviceApi_client;
            return deviceApi_client;
        }

        public static JsonSettings GetJsonSettings(bool enableMaskForSensitive = true)
        {
            // The two resolvers go into JsonUtils.GetSettings along with the date format; null
            // properties are ignored, so unset fields are left out of the body.
            var resolvers = new Newtonsoft.Json.Serialization.IContractResolver[] { new JsonIgnoreSerializationResolver(), new JsonIgnoreDeserializationResolver() };
            var settings = tornevo.Core.API.Utils.Serialization.JsonUtils.GetSettings(enableMaskForSensitive,
                new API.Utils.Serialization.JsonResolverSettings(false, false, true, dateFormatString: "yyyy-MM-ddTHH:mm:ssZ", false, false, null, resolvers),
                preserveReferencesHandling: Newtonsoft.Json.PreserveReferencesHandling.None,
                Newtonsoft.Json.NullValueHandling.Ignore);
            settings.Get().Formatting = Newtonsoft.Json.Formatting.Indented;
            return settings;
        }

        //POST api/PostInvoice_00
        public async Task<ParochosResult<Tres>> PostInvoice_00<Treq, Tres>(Treq request, InvRequestKind? reqkind = null, HttpMethods? method = null, int max_retries = 0) where Treq : DeviceCommandRequest where Tres : DeviceCommonResponse
        {
            // The outcome is fetched from api/GetResult only when this call finished and its
            // Response.Result is 0; otherwise the first result is returned as is.
            var common = await Common<Treq, Tres>("api/PostInvoice_00", request, reqkind, method, max_retries);
            if (common.Finished && common.Content?.Response?.Result == 0)
            {
                // Waits a fixed two seconds before GetResult; SendCommand waits four.
                Thread.Sleep(2000);
                var getresult = await Common<GetResultRequest, Tres>("api/GetResult", new GetResultRequest(), reqkind, method, max_retries);
                // Merge and MergeItems fold the GetResult outcome into the first result, which
                // remains the returned object.
                common.Merge(getresult);
                common.MergeItems(getresult);
                // Only a finished GetResult replaces Object. Its fields are parsed here, outside
                // Common's try block, so a malformed status byte throws out of this method.
                if (getresult.Finished)
                {
                    getresult.Object?.ExtractValues();
                    common.Object = getresult.Object;
                }
            }
            return common;
        }

        //POST api/SendCmd
        public async Task<ParochosResult<Tres>> SendCommand<Treq, Tres>(Treq request, InvRequestKind? reqkind = null, HttpMethods? method = null, int max_retries = 0) where Treq : DeviceCommandRequest where Tres : DeviceCommonResponse
        {
            // Same flow as PostInvoice_00, but against api/SendCmd and with a four-second wait.
            var common = await Common<Treq, Tres>("api/SendCmd", request, reqkind, method, max_retries);
            if (common.Finished && common.Content?.Response?.Result == 0)
            {
                Thread.Sleep(4000);
                var getresult = await Common<GetResultRequest, Tres>("api/GetResult", new GetResultRequest(), reqkind, method, max_retries);
                common.Merge(getresult);
                common.MergeItems(getresult);
                if (getresult.Finished)
                {
                    getresult.Object?.ExtractValues();
                    common.Object = getresult.Object;
                }
            }
            return common;
        }

        /// <summary>
        /// Posts the request as JSON to DeviceUrl + url with password authorization. Each attempt
        /// replaces result, so only the last attempt's outcome and TotalExecutions remain. Example:
        /// with max_retries 2 and replies InProgress, InProgress, Completed, there are three
        /// executions and TotalExecutions is 3. With max_retries 0 there is at most one attempt.
        /// </summary>
        public async Task<ParochosResult<Tres>> Common<Treq, Tres>(string url, Treq request, InvRequestKind? reqkind = null, HttpMethods? method = null, int max_retries = 0) where Treq : DeviceCommonRequest where Tres : DeviceCommonResponse
        {
            string username = "DEVICE_USERNAME_PLACEHOLDER";
            string password = "DEVICE_PASSWORD_PLACEHOLDER";

            ParochosResult<Tres> result = new ParochosResult<Tres>(reqkind);
            try
            {
                // An invalid combined URL is recorded on result by Check and returned before any
                // request is made.
                Result<string> res_url = result.Check(URIUtils.NormalizeURL(DeviceUrl + url));
                if (res_url.HasErrors) return result;
                url = res_url.Object;
                // The request details are built once and re-sent on each attempt.
                var reqapi = new AlgosBoxRequestDetailsAPI<Treq>(url, method ?? HttpMethods.POST, new RequestAuthorizationPassword(username, password), request, JsonSettings, new Dict<string>());
                for (int i = 0; i <= max_retries; i++)
                {
                    if (Logrequests) Log.LogWebRequest(Logrequests, reqapi);
                    result =
                        await DeviceFHMASWebRequest.Execute<Treq, Tres>(reqapi, reqkind, Logrequests);
                    result.TotalExecutions = i + 1;
                    result.Proccess();
                    if (!result.Finished) return result;
                    if (max_retries > 0)
                    {
                        Type typeRes = typeof(Tres);
                        if (!ReflectionUtils.ImplementsInterface<IResponseStatus>(typeRes))
                            result.AddError("Retrying is not supported for response type " + typeRes.Name + ".");
                        // Another attempt follows only a finished reply whose Status is
                        // InProgress, after a two-second wait.
                        if (!(result.Finished && result.Object?.Status == RequestStatusEnum.InProgress)) break;
                        Thread.Sleep(2000);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from URL handling, request building or execution are stored on result
                // rather than thrown.
                result.AddException(ex);
            }
            return result;
        }

        public async Task<ParochosResult<ReadGsisSettingsResponse>> ReadGsisSettingsAsync(ReadGsisSettingsRequest request)
        {
            // An empty route posts to DeviceUrl itself.
            return await Common<ReadGsisSettingsRequest, ReadGsisSettingsResponse>("", request);
        }

        public async Task<ParochosResult<ProgramGsisSettingsResponse>> ProgramGsisSettingsAsync(ProgramGsisSettingsRequest request)
        {
            return await Common<ProgramGsisSettingsRequest, ProgramGsisSettingsResponse>("", request);
        }
    }
}
