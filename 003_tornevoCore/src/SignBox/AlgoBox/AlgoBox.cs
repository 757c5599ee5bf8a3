/*
 * Wraps a single vendor driver object (AlgoDll3.Box, held in _box) behind the IBox interface, so
 * each public method turns a driver call into an API.Result. A typical method fills ref locals
 * from the request, calls one driver method, and then reads the driver's numeric result code and
 * text. Some methods pass these through HandleRequest or HandleRequestInner, which log and treat
 * any non-zero code as an error; the others check the code themselves and fail only on negative
 * codes. Two pieces of state are shared: boxserialnumber, cached by GetBoxSerialNumber and read by
 * setActivationKey, updateServer and GetBoxVatRate, and BoxIp, set by ConnectDevice. The static
 * helpers convert the driver's fiscal record header to and from the app's eFilesHeader.
 */
using tornevo.Core.API.External.FiscalBox;
using tornevo.Core.ProviderService.NSPs.Raiffeisen.Box;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.Properties;
using tornevo.Core.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace tornevo.Core.SignBox.AlgoBox
{
    /// <summary>
    /// Adapter between the app's IBox contract and the driver object in _box. Every call here goes
    /// through that one driver instance, and results come back in API.Result wrappers instead of
    /// raw codes.
    /// </summary>
    [Description(Name)]
    public class AlgoBox : IBox
    {

        /// <summary>
        /// Used both as the Description attribute text on this class and as the box name stamped on
        /// each BoxAttempt that ConnectDevice builds.
        /// </summary>
        public const string Name = "AlgoBox";

        /// <summary>
        /// CheckDllVersion compares Version_Expected with the version line the driver reports.
        /// Version_Expected_User is the readable form shown in the update message when the two
        /// differ.
        /// </summary>
        public (string Version_Expected, string Version_Expected_User) ExpectedVersion
        {
            get => (Version_Expected: "9.9.0", Version_Expected_User: "Algodriver 3.10");
        }

        (string, string) IBox.ExpectedVersion => ExpectedVersion;

        public static int ActiveModelVersion => 2;

		/// <summary>
		/// Copies every header field one to one from the driver's record type into eFilesHeader,
		/// with no null handling. A null record throws NullReferenceException. get_eRecord is the
		/// only caller shown.
		/// </summary>
		static eFilesHeader To_eFilesHeader(eFiles3.clsrecordHeader c)
        {
            eFilesHeader xx = new eFilesHeader();
            xx.issueDateTime = c.issueDateTime;
            xx.nCitizenCard = c.nCitizenCard;
            xx.nCurrencyID = c.nCurrencyID;
            xx.nDailySignsCounter = c.nDailySignsCounter;
            xx.nDocumentNumber = c.nDocumentNumber;
            xx.nEAFDSSSerialNumber = c.nEAFDSSSerialNumber;
            xx.netVatA = c.netVatA;
            xx.netVatB = c.netVatB;
            xx.netVatC = c.netVatC;
            xx.netVatD = c.netVatD;
            xx.netVatE = c.netVatE;
            xx.nProgressiveSignsCounter = c.nProgressiveSignsCounter;
            xx.retValue = c.retValue;
            xx.sDocumentType = c.sDocumentType;
            xx.sSeiraTheorisis = c.sSeiraTheorisis;
            xx.sSign = c.sSign;
            xx.sumDocument = c.sumDocument;
            xx.sumVatA = c.sumVatA;
            xx.sumVatB = c.sumVatB;
            xx.sumVatC = c.sumVatC;
            xx.sumVatD = c.sumVatD;
            xx.vatNumberIssue = c.vatNumberIssue;
            xx.vatNumberReceive = c.vatNumberReceive;
            xx.zNumber = c.zNumber;
            return xx;
        }

        /// <summary>
        /// Reverse of To_eFilesHeader. Each string field is coalesced to "" so the driver's record
        /// never receives a null string, while the numeric and return-value fields are copied as
        /// they are. For example, a null sSign becomes "" and a netVatA of 12.5 stays 12.5.
        /// </summary>
        public static eFiles3.clsrecordHeader To_ClsRecordHeader(eFilesHeader e)
        {
            eFiles3.clsrecordHeader x = new eFiles3.clsrecordHeader();
            x.issueDateTime = e.issueDateTime ?? "";
            x.nCitizenCard = e.nCitizenCard ?? "";
            x.nCurrencyID = e.nCurrencyID ?? "";
            x.nDailySignsCounter = e.nDailySignsCounter ?? "";
            x.nDocumentNumber = e.nDocumentNumber ?? "";
            x.nEAFDSSSerialNumber = e.nEAFDSSSerialNumber ?? "";
            x.netVatA = e.netVatA;
            x.netVatB = e.netVatB;
            x.netVatC = e.netVatC;
            x.netVatD = e.netVatD;
            x.netVatE = e.netVatE;
            x.nProgressiveSignsCounter = e.nProgressiveSignsCounter ?? "";
            x.retValue = e.retValue;
            x.sDocumentType = e.sDocumentType ?? "";
            x.sSeiraTheorisis = e.sSeiraTheorisis ?? "";
            x.sSign = e.sSign ?? "";
            x.sumDocument = e.sumDocument;
            x.sumVatA = e.sumVatA;
            x.sumVatB = e.sumVatB;
            x.sumVatC = e.sumVatC;
            x.sumVatD = e.sumVatD;
            x.vatNumberIssue = e.vatNumberIssue ?? "";
            x.vatNumberReceive = e.vatNumberReceive ?? "";
            x.zNumber = e.zNumber;
            return x;
        }

        /// <summary>
        /// Probes whether the driver can be loaded by constructing a throwaway instance. Any
        /// exception thrown while constructing it is logged and turned into false; otherwise the
        /// result is true. The probe instance is not kept.
        /// </summary>
        public static bool CheckDllInstalled()
        {
            try
            {
                AlgoDll3.Box c = new AlgoDll3.Box();

            }
            catch (Exception e)
            {
                Log.Exc(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The one driver instance that every method uses. It is created in the constructor and is
        /// never replaced afterwards.
        /// </summary>
        protected AlgoDll3.Box _box = null;
        /// <summary>
        /// Cached box serial number. It stays empty until GetBoxSerialNumber succeeds, and
        /// setActivationKey and updateServer only act on it once it is filled.
        /// </summary>
        string boxserialnumber = "";
        /// <summary>
        /// Creates the driver and switches on tax file creation in it before any other call.
        /// set_sendTaxFiles(null) then resolves the send setting from the user settings.
        /// </summary>
        public AlgoBox()
        {
            this._box = new AlgoDll3.Box();
            this.set_createTaxFiles(true);
            this.set_sendTaxFiles(null);
        }


        /// <summary>
        /// Only the shape of the text is checked, not its content. After splitting on
        /// Environment.NewLine and trimming, there must be exactly four lines. Because
        /// StringSplitOptions.None keeps empty entries, a trailing newline produces a fifth, empty
        /// line and the check fails. For example, "a\r\nb\r\nc\r\nd" on Windows passes, while
        /// "a\r\nb\r\nc\r\nd\r\n" does not. Null also fails, and every failure writes a log line.
        /// </summary>
        public bool CheckModelVersion(string versioninfo)
        {
            if (versioninfo != null)
            {
                var vinfos = versioninfo.Split(new string[] { Environment.NewLine }, StringSplitOptions.None).Select(x => x.Trim()).ToArray();

                if (vinfos.Length == 4)
                    return true;
            }

            Log.WriteLine("AlgoBox: Wrong version info for model.");
            return false;
        }

        /// <summary>
        /// Returns a VersionsCheck that always carries the expected version. Version_Found is set,
        /// and the comparison made, only when the driver text has exactly four lines. For null or
        /// wrongly shaped text, no error is added.
        /// </summary>
        public API.VersionsCheck CheckDllVersion(string foundVersionInfo)
        {
            var vc = new API.VersionsCheck()
            {
                Version_Expected = ExpectedVersion.Version_Expected
            };

            if (foundVersionInfo != null)
            {
                // Same four-line split as CheckModelVersion. Empty entries are kept, so the count
                // is exact.
                var vinfos = foundVersionInfo.Split(new string[] { Environment.NewLine }, StringSplitOptions.None).Select(x => x.Trim()).ToArray();

                if (vinfos.Length == 4)
                {
                    // The third line (index 2) holds the driver version. For example, with lines
                    // "x", "y", "9.9.0", "z", Version_Found becomes "9.9.0" and matches the
                    // expected value.
                    var version = vinfos[2];
                    vc.Version_Found = version;
                    if (!vc.VersionsMatch())
                    {
                        // The message shown to the user names the readable driver release, not the
                        // internal version number.
                        var errmsg = string.Format(API.Resource1.SignBox_Update_DllVersion, ExpectedVersion.Version_Expected_User);
                        vc.AddError(errmsg);
                        var msg = "AlgoBox log: AlgoDll_webUpdate.dll versions mismatch, " + vc.VersionsToString();
                        Log.WriteLine(msg);

                        // Sends a support notification carrying both the user message and the log
                        // text. The returned VersionsCheck does not depend on whether this upload
                        // succeeds.
                        var nres = API.Notifications.UploadNotification(
                            Configuration.Now,
                            ORM.Model.NotificationKindEnum.SyncPrivate_Support_NotifyForError,
                            ORM.Model.NotificationLevel.Info,
                            ORM.Model.FlowsEnum.SignBox,
                            ORM.Model.FlowStepsEnum.SignBoxDllVersion,
                            API.Admin.SendData.SUPPORT_RECIPIENTS,
                            new string[] { Registration.UserRegInfo.InstallationName },
                            errmsg + API.CommonAPI.NEWLINE + msg, null);
                    }
                }
            }

            return vc;
        }

        /// <summary>
        /// Document type for complimentary documents
        /// </summary>
        /// <returns></returns>
        public API.Result<Dict<string>> GetDocumentTypes(string boxId)
        {
            // The boxId argument plays no part in the call. The driver's own connection state
            // decides which box is asked.
            var res = new API.Result<Dict<string>>();
            try
            {
                var r = _box.loadDocumentType();
                if (r != null)
                {
                    // The driver text is a "~"-separated list of "key-value" entries, so "1-A~2-B"
                    // becomes {"1":"A","2":"B"}. Only the parts before the first and second hyphen
                    // are used. An entry without a hyphen raises IndexOutOfRangeException, and a
                    // repeated key makes ToDictionary throw. Both are caught below and reported as
                    // errors on the result.
                    var dict = r?.Split("~", StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split("-")).ToDictionary(x => x[0], x => x[1]);
                    if (dict != null)
                        res.Object = new Dict<string>(dict);
                }
            }
            catch (Exception e)
            {
                res.AddException(e, "Error in GetDocumentTypes");
            }
            return res;

        }

        /// <summary>
        /// Asks the driver for its version text with errors suppressed. HandleRequest logs the call
        /// and, on code 0, already places the text in Object. The assignment below repeats that
        /// when the result is finished.
        /// </summary>
        public API.Result<string> GetVersionInfo(string Port)
        {
            var res = new API.Result<string>();
            short Result = 0;
            string Exresult = "";
            bool SupressError_ = true;
            string Pass = "";
            _box.GetVersionInfo(ref Port, ref Result, ref Exresult, ref SupressError_, ref Pass);
            HandleRequest("GetVersionInfo (GetVersionInfo)", res, Result, Exresult);

            if (res.Finished)
                res.Object = Exresult;

            return res;
        }

        /// <summary>
        /// Activates using the cached serial number, not the serialkey argument. The call therefore
        /// does something only after GetBoxSerialNumber has cached a non-blank serial.
        /// </summary>
        public void setActivationKey(string serialkey)
        {
            if (!String.IsNullOrWhiteSpace(this.boxserialnumber))
                this._box.activateApplication(this.boxserialnumber);
        }

        /// <summary>
        /// Steps in order: validate the address (Ethernet only), strip any port, run the driver's
        /// system check, record whether the target is a serial port or an IP, log the outcome, and
        /// then build the BoxAttempt. A code of 0 or above marks the attempt as connected and
        /// stores BoxIp.
        /// </summary>
        public API.Result<BoxAttempt> ConnectDevice(string boxip)
        {
            set_sendTaxFiles(null);
            var res = new API.Result<BoxAttempt>();

            // A serial port name (com1) is no endpoint: it is not parsed.
            var isSerial = ORM.Model.BoxDetails.DecideConnectionType(boxip) == ORM.Model.ConnectionTypeEnum.Serial;
            // For a serial target, an empty result with no errors stands in for parsing. Its
            // Object is null, so the port-stripping step below leaves the name untouched.
            var tryParse = isSerial ? new API.Result<API.Networking.NetworkEndPoint>() : API.Networking.NetworkEndPoint.Validate(boxip);
            if (res.Check(tryParse).HasErrors)
                return res;

            // When boxip parses as an endpoint, only the address goes to the driver and the port
            // is dropped. A serial port name goes through as it is.
            var np = tryParse.Object;
            if (np != null)
                boxip = np.Address.ToString();

            var boxAttempt = new BoxAttempt(Name);

            // Starts at a negative value, so the attempt reads as failed unless the driver writes
            // a code back through the ref.
            short sc = -10;
            string sm = "";
            bool ss = true;
            String pass = "";
            _box.CheckBoxSystem(ref boxip, ref sc, ref sm, ref ss, ref pass);

            // Classification runs on boxip after the driver call, because the driver takes it by
            // ref and may rewrite it. Any other connection type leaves both Port and IP unset.
            switch (ORM.Model.BoxDetails.DecideConnectionType(boxip))
            {
                case ORM.Model.ConnectionTypeEnum.Serial:
                    boxAttempt.Port = boxip;
                    break;
                case ORM.Model.ConnectionTypeEnum.Ethernet:
                    boxAttempt.IP = boxip;
                    break;
                default:
                    break;
            }

            // Runs before the code-62 remap below. A 62, like any non-zero code, is therefore
            // logged and recorded as an error on res, even though the BoxAttempt will report
            // success.
            HandleRequest("ConnectDevice (CheckBoxSystem)", res, sc, sm, extramessage: "boxip: " + boxip);

            // Code 62 is non-negative, so BoxIp is stored for it as well. Positive codes count as
            // a connection here, even though HandleRequest has flagged them.
            if (sc >= 0)
            {
                this.BoxIp = boxip;
            }

            if (sc == 62)
            // STATUS ERROR 62 WORKAROUND algo bug
            {
                // The message is cleared along with the code, so the attempt carries no trace of
                // the 62.
                sc = 0;
                sm = "";
            }

            boxAttempt.Result = sc;
            boxAttempt.ResultMessage = sm;

            if (sc >= 0)
            {
                boxAttempt.Connected = true;
            }

            // The attempt is attached even when res holds errors, so callers can inspect the
            // driver code and message either way. Only a failed address validation returns without
            // an attempt.
            res.Object = boxAttempt;
            return res;
        }

        /// <summary>
        /// Generic form of HandleRequestInner. When the code is 0 and T is string, it also copies
        /// the driver text into Object. For any other T, Object is left for the caller to fill.
        /// </summary>
        void HandleRequest<T>(string name, API.Result<T> result, short resultcode, string exResult, string extramessage = null)
           where T : class
        {
            this.HandleRequestInner(name, result, resultcode, exResult, extramessage);
            if (resultcode == 0)
            {
                if (typeof(T) == typeof(string))
                    result.Object = (exResult as T);

            }

        }
        /// <summary>
        /// Merges the driver outcome into result (any non-zero code becomes an error item) and
        /// always logs the code, the text and the optional extra message. The dialog type is
        /// Information for 0 and Error otherwise, and the entry is tagged with the SignBox debug
        /// area.
        /// </summary>
        void HandleRequestInner(string name, API.Result result, short resultcode, string exResult, string extramessage = null)
        {
            result.Check(FromResults(resultcode, exResult));
            var extra = API.Utils.TextUtils.ToText([

                extramessage != null ? "Extra message: " + extramessage : null,
                $"Result code :{resultcode}",
                $"ExResult: " + exResult]);

            Out.LogInfo(extra,
                subject: "AlgoBox " + name + " results",
                dialogtype: (resultcode == 0) ? DialogType.Information : DialogType.Error,
                debugarea: ORM.Model.Logging.DebugAreas.SignBox);
        }

        /// <summary>
        /// On success this returns null. On failure the driver's text becomes the message and the
        /// numeric code the item's code, as the other driver calls here report it.
        /// </summary>
        private API.ResultItem FromResults(short result, string exResult)
        {
            // Only 0 counts as success here. Positive codes fail too, which differs from the
            // methods below that fail only on negative codes.
            if (result != 0)
                return new API.ResultItem(exResult, code: result.ToString());
            return null;
        }

        API.Result<string> RemoverePort(string ip)
        {
            var r = new API.Result<string>();

            string[] ch = ip.Split(':');
            if (ch.Length > 0)
                r.Object = ch[0];
            else
                r.AddError("Invalid IP address");
            return r;

        }

        API.Result<string> EnsurePort(string ip, string port)
        {
            var r = new API.Result<string>();

            var ch = ip.Split(':');
            if (ch.Length > 0)
                r.Object = ch[0] + ":" + port;
            else
                r.AddError("Invalid IP address");

            return r;

        }

        /// <summary>
        /// Reads the driver's current record header and converts it, so the returned object is
        /// separate from the driver's record.
        /// </summary>
        public eFilesHeader get_eRecord()
        {
            eFiles3.clsrecordHeader r = _box.eRecord;
            return To_eFilesHeader(r);
        }

        /// <summary>
        /// Converts first so every string field reaching the driver is non-null, and then replaces
        /// the driver's record.
        /// </summary>
        public void set_eRecord(eFilesHeader e)
        {
            _box.eRecord = To_ClsRecordHeader(e);
        }

        /// <summary>
        /// Plain holder for the values that get_esend reads back from the driver, including its
        /// result code.
        /// </summary>
        public class GetInfoEsend
        {
            public string vatOwner { get; set; }
            public string companyName { get; set; }
            /// <summary>
            /// The driver returns a byte; it is widened to short when this object is filled.
            /// </summary>
            public short bActivate { get; set; }
            public string URLAddr_Port { get; set; }
            public string QRUrl { get; set; }
            public short Result { get; set; }

        }
        /// <summary>
        /// Unlike most calls here, this one passes SupressError_ as false. HandleRequestInner
        /// records any non-zero code as an error, and in that case no GetInfoEsend is built. On
        /// success, the whole result is logged as well.
        /// </summary>
        public API.Result<GetInfoEsend> get_esend(string port)
        {
            var res = new API.Result<GetInfoEsend>();

            string vatOwner = null;
            string companyName = null;
            byte bActivate = 0;
            string URLAddr_Port = null;
            string QRUrl = null;
            Int16 Result = 0;
            string Exresult = null;
            bool SupressError_ = false;

            _box.getESEND(port, ref vatOwner, ref companyName, ref bActivate, ref URLAddr_Port, ref QRUrl, ref Result, ref Exresult, ref SupressError_);
            this.HandleRequestInner("get_esend (getESEND)", res, Result, Exresult, extramessage: port);
            if (res.HasErrors)
                return res;

            res.Object = new GetInfoEsend
            {
                vatOwner = vatOwner,
                companyName = companyName,
                bActivate = bActivate,
                URLAddr_Port = URLAddr_Port,
                QRUrl = QRUrl,
                Result = Result
            };

            Out.LogInfo(res, "get_esend results");

            return res;
        }

        /// <summary>
        /// Direct pass-through. The driver writes its DLL path and box files location into the
        /// caller's refs.
        /// </summary>
        public void GetDllPath(ref string DllPath, ref string boxfiles)
        {
            _box.GetDllPath(ref DllPath, ref boxfiles);
        }


        /// <summary>
        /// Raw pass-through with the driver's own ref signature. Nothing is logged or converted,
        /// unlike GetVersionInfo(string).
        /// </summary>
        public void GetVersionInfo(ref string Port, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass)
        {
            _box.GetVersionInfo(ref Port, ref Result, ref Exresult, ref SupressError_, ref Pass);

        }

        /// <summary>
        /// Opens the driver's Z status view for the given serial number; nothing is read back.
        /// </summary>
        public void zStatusView(string eafdssSerialNumber)
        {

            _box.zStatusView(eafdssSerialNumber);
        }

        //Visualizer or not 
        public void eFilesView(string eafdssSerialNumber)
        {
            _box.eFilesView(eafdssSerialNumber, "");
        }

        /// <summary>
        /// The driver can report success (code 0) while its text equals the upload-error resource
        /// string. That case is rewritten to -100 so callers that look at Result see a failure.
        /// </summary>
        public void MakeZReport(ref string Port, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass, ref short clearPendingTOKEN)
        {
            _box.MakeZReport(ref Port, ref Result, ref Exresult, ref SupressError_, ref Pass, ref clearPendingTOKEN);

            if (Result == 0 && Exresult != null && Exresult == API.Resource1.SignBox_AlgoBox_UploadError)
            {
                Result = -100;
            }

        }

        /// <summary>
        /// Raw command channel. GetBoxSerialNumber and GetDetails use it with the command strings
        /// "a/" and "h/".
        /// </summary>
        public void SendCommand_(ref string Port, ref string CmdString, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass)
        {
            _box.SendCommand_(ref Port, ref CmdString, ref Result, ref Exresult, ref SupressError_, ref Pass);
        }

        #region Properties
        /// <summary>
        /// Writes the flag straight into the driver. The constructor sets it to true.
        /// </summary>
        public void set_createTaxFiles(bool value)
        {
            _box.createTaxFiles = value;
        }

        /// <summary>
        /// Has no effect on the driver. The value is neither read nor changed.
        /// </summary>
        public void set_QRServer(ref string value)
        {

        }

        /// <summary>
        /// Passes RequestType to the driver as currentRow with a plain byte cast. UpdateEftposErp,
        /// by contrast, maps PRINTINFO to 0 and everything else to 1. HandleRequest fails on any
        /// non-zero code and, on 0, returns the driver text as Object. Exceptions become result
        /// errors.
        /// </summary>
        public API.Result<string> setEFTPOS_ERP(EftposErpRequest request)
        {
            var res = new API.Result<string>();
            try
            {
                short result_code = -1;
                string exResult = "";
                bool supressError = true;

                _box.setEFTPOS_ERP(boxIp: request.BoxIp,
                                   EftposNumber: request.EftposNumber,
                                   currentRow: (byte)request.RequestType,
                                   printSummary: request.PrintSummary,
                                   TerminalId: request.TerminalId,
                                   result_code: ref result_code,
                                   exResult: ref exResult,
                                   supressError_: ref supressError);

                HandleRequest("setEFTPOS_ERP (setEFTPOS_ERP)", res, result_code, exResult, request.ToJsonString());

            }
            catch (Exception e)
            {
                res.AddException(e);
            }
            return res;
        }
        #endregion Properties

        /// <summary>
        /// Only a negative nAction counts as failure, reported with resultmessage as its text. Zero
        /// or positive values are returned as the result. The supresserror flag goes to the driver
        /// through the caller's own ref.
        /// </summary>
        public API.Result<Int16> UpdateEsend(string port, string boxsn, ref bool supresserror)
        {
            var res = new API.Result<Int16>();
            short nAction = 0;
            string sMessageerror = null;
            string sUrlUpdate = null;

            string resultmessage = "";
            _box.getEsendUpdate(port, ref sMessageerror, ref sUrlUpdate, ref nAction, ref resultmessage, ref supresserror);
            if (nAction < 0)
                res.AddError(resultmessage, code: nAction.ToString());
            else
                res.Object = nAction;


            return res;
        }

        /// <summary>
        /// The out-style refs (result_code, exResult, qrcodeurl, dos) are reset before the call, so
        /// stale caller values never reach the driver. Errors are always suppressed and QR errors
        /// are treated as fatal. A non-zero code returns early with the raw qrcodeurl. On success,
        /// the "_?" prefix is stripped from the QR URL. Any exception is wrapped in a
        /// FormatException.
        /// </summary>
        public API.Result<string> Sign_(ref string Port, string Filename_, ref short result_code, ref string exResult, ref string qrcodeurl, ref bool dos, ref string sPayments)
        {
            var res = new API.Result<string>();

            try
            {
                var SupressError_ = true;
                dos = false;
                var QRErrorNotFatal = false;
                qrcodeurl = "";
                exResult = "";
                result_code = 0;
                this.set_sendTaxFiles(null);
                var prefix = "_";
                // The replacement is case-sensitive: "com3" becomes "usb3", while "COM3" is passed
                // unchanged.
                Port = Port.Replace("com", "usb");

                Log.WriteLineDebug("Sign_ call: ", Port, Filename_, result_code.ToDefaultString(), exResult, SupressError_.ToDefaultString(), qrcodeurl, dos.ToDefaultString());

                _box.Sign_(ref Port, Filename_, ref result_code, ref exResult, ref SupressError_, ref qrcodeurl, ref dos, ref sPayments, ref QRErrorNotFatal);
                HandleRequestInner("Sign_ (Sign_)", res, result_code, exResult, "Filename: " + Filename_);

                Log.WriteLineDebug("Sign_ result: ", result_code.ToDefaultString(), exResult, SupressError_.ToDefaultString(), qrcodeurl, dos.ToDefaultString());

                if (res.HasErrors)
                    return res;

                // Returns the driver text and the payments string joined by one space, so "ABC"
                // and "P1" give "ABC P1". After this, a QR URL such as "_?xyz" is trimmed to
                // "xyz", and only when the prefix starts the string.
                res.Object = (exResult + " " + sPayments);
                // the algo driver returns for rel 2 prefix "_" before the json url
                if (!String.IsNullOrWhiteSpace(qrcodeurl) && qrcodeurl.IndexOf(prefix + "?") == 0)
                    qrcodeurl = qrcodeurl.Substring((prefix + "?").Length);
            }
            catch (Exception e)
            {
                res.AddException(new FormatException("Error in Sign_", e));
            }
            return res;
        }

        /// <summary>
        /// Read from the application settings on each access, so a changed setting is seen on the
        /// next call.
        /// </summary>
        bool UserSetting_SendTaxFiles => Settings.Default.SIGNBOX_SENDFILES;

        /// <summary>
        /// A null argument falls back to the SIGNBOX_SENDFILES user setting; a non-null value takes
        /// precedence over it.
        /// </summary>
        public void set_sendTaxFiles(bool? value)
        {
            var _temp_user_value = value ?? this.UserSetting_SendTaxFiles;
        }

        public void set_webServer(ref string value)
        {
        }

        public bool PromptForMinistryKey => false;

        /// <summary>
        /// Looked up from Configuration on each use, so logging follows whatever console output is
        /// configured at that moment.
        /// </summary>
        AnsiConsoleOut Out => Configuration.ConsoleOut;


        /// <summary>
        /// Returns the cached serial number unless forceget is set or nothing is cached yet.
        /// Otherwise it sends the "a/" command, and on success takes the fourth slash-separated
        /// field of the reply as the serial number and caches it. If the reply has fewer than four
        /// fields, IndexOutOfRangeException is not caught here and reaches the caller. On failure
        /// the cache is left as it was.
        /// </summary>
        public API.Result<string> GetBoxSerialNumber(bool forceget, string boxIp)
        {
            var res = new API.Result<string>();
            if (!forceget && !String.IsNullOrWhiteSpace(this.boxserialnumber))
            {
                res.Object = this.boxserialnumber;
                return res;
            }

            string CmdString = "a/";
            string Exresult = "";
            // The box IP doubles as the driver's port argument for this command.
            var Port = boxIp;
            short Result = 0;
            string serial = "";
            var SupressError_ = true;
            string Pass = "";

            _box.SendCommand_(ref Port, ref CmdString, ref Result, ref Exresult, ref SupressError_, ref Pass);
            HandleRequest("GetBoxSerialNumber (SendCommand_)", res, Result, Exresult, boxIp);

            if (res.Finished)
            {
                // Index 3 is the fourth field, so "a/x/y/SN1/z" yields "SN1". This replaces the
                // raw text that HandleRequest put in Object.
                serial = Exresult.Split("/")[3]; //a/Port ok/webupdate/LNE000000xx/<exres>
                this.boxserialnumber = serial;
                res.Object = this.boxserialnumber;
            }
            else
                serial = Exresult;


            return res;
        }

        public bool DetailsOnPopup => false;

        /// <summary>
        /// Set only by ConnectDevice, and only when the driver code is 0 or above. It is null
        /// before any connection succeeds.
        /// </summary>
        public string BoxIp { get; private set; }

        public void InvokePopupDetails(ref string port, ref short result, ref string exresult)
        {
        }

        /// <summary>
        /// AlgoBox takes no ministry key (PromptForMinistryKey is false), so the key is not kept.
        /// </summary>
        public void set_setMinistryKey(ref string serialno, string key)
        {
        }

        /// <summary>
        /// Sends "h/" and rebuilds the slash-separated reply into six lines joined with CRLF, while
        /// changesleft receives the second-to-last field. The reply needs at least 15 fields. A
        /// shorter reply, or a non-numeric changes field, throws; the exception is caught and its
        /// message is copied into exresult.
        /// </summary>
        public API.Result<string> GetDetails(string Port, ref short Result, ref string exresult, ref int changesleft, bool SupressError, string Pass)
        {
            var res = new API.Result<string>();
            var CmdString = "h/";
            try
            {
                _box.SendCommand_(ref Port, ref CmdString, ref Result, ref exresult, ref SupressError, ref Pass);
                HandleRequest("GetDetails (SendCommand_)", res, Result, exresult, Port);

                if (res.Finished)
                {
                    var lines = new List<String>();

                    if (Result == 0)
                    {
                        string[] ln = exresult.Split('/');
                        // For example, with fields ".../5/end", ln[Length-2] is "5" and
                        // changesleft becomes 5.
                        changesleft = int.Parse(ln[(ln.Length - 2)]);
                        // Values sit at even indexes 4 to 14, each following the label field named
                        // in its comment. The trimmed values replace the raw text in both exresult
                        // and Object.
                        lines.Add(ln[4].Trim());//"SERIAL NUMBER:"
                        lines.Add(ln[6].Trim());//"MacAddress:"
                        lines.Add(ln[8].Trim());//"Minitry Key:"
                        lines.Add(ln[10].Trim());//"FirmWare:"
                        lines.Add(ln[12].Trim());//"AlgoWeb:"
                        lines.Add(ln[14].Trim());//"AlgoDriver:"
                        exresult = String.Join("\r\n", lines.ToArray());
                        res.Object = exresult;
                    }
                }
            }
            catch (Exception e)
            {
                exresult = e.Message;
                res.AddException("Error in GetDetails", e);
            }

            return res;
        }

        public API.Result<short> updateServer(string BSN, ref bool SupressError_)
        {
            var res = new API.Result<short>();
            // Only null falls back to the cached serial number. An empty string stays empty and
            // skips the block below.
            BSN = BSN ?? boxserialnumber;

            if (!String.IsNullOrWhiteSpace(BSN))
            {
                try
                {
                }
                catch (Exception e)
                {
                    Log.Exc(e);
                    res.AddError(e.Message, code: SignBoxResult.UpdateServerError.ToString());
                    return res;

                }
            }
            return res;
        }

        #region IBOX implementations

        /// <summary>
        /// Reads the eight header lines. Each line's text and print type are seeded from
        /// request.Lines, and the driver writes its values back through the refs. A request with
        /// fewer than eight entries throws IndexOutOfRangeException, which is caught into the
        /// result. Only a negative return value fails, and the remaining change count is returned
        /// with the lines.
        /// </summary>
        public API.Result<HeaderResponse> GetHeaderInfo(HeaderRequest request)
        {
            var res = new API.Result<HeaderResponse>();
            try
            {
                var response = new HeaderResponse();
                response.Lines = new HeaderFooterLine[8];

                var lines = new string[8];
                var printTypes = new short[8];

                for (int i = 0; i < 8; i++)
                {
                    // A null entry sends "" with print type 0 instead of failing.
                    lines[i] = request.Lines[i]?.Text ?? "";
                    printTypes[i] = request.Lines[i]?.PrintType ?? 0;
                }

                var retval = (short)0;
                var extext = "";
                var suppressError = true;
                short remining_Changes = 0;

                // Passing array elements by ref lets the driver write straight into lines and
                // printTypes, so no copying back is needed after the call.
                _box.getHeader(request.BoxIp,
                                ref lines[0], ref printTypes[0],
                                ref lines[1], ref printTypes[1],
                                ref lines[2], ref printTypes[2],
                                ref lines[3], ref printTypes[3],
                                ref lines[4], ref printTypes[4],
                                ref lines[5], ref printTypes[5],
                                ref lines[6], ref printTypes[6],
                                ref lines[7], ref printTypes[7],
                ref retval, ref remining_Changes, ref extext, ref suppressError);

                // Positive return values count as success here and are not logged.
                if (retval < 0)
                {
                    res.AddError(extext, code: retval.ToString());
                    return res;
                }
                // The index i keeps each text paired with its print type, so lines[3] goes with
                // printTypes[3].
                response.Lines = lines.Select((t, i) => new HeaderFooterLine()
                {
                    Text = t,
                    PrintType = printTypes[i]
                })?.ToArray();

                response.RemainingChanges = remining_Changes;
                res.Object = response;

            }
            catch (Exception e)
            {
                res.AddException(e);
            }
            return res;
        }

        public API.Result UpdateHeader(HeaderRequest request)
        {
            var res = new API.Result();
            try
            {

                short result__ = 0;
                string exResult = "";
                bool suppressError = true;

                _box.setHeader(boxIp: request.BoxIp,
                                    s9: request.Lines[0]?.Text ?? "", printType9: request.Lines[0]?.PrintType ?? 0,
                                   s10: request.Lines[1]?.Text ?? "", printType10: request.Lines[1]?.PrintType ?? 0,
                                   s11: request.Lines[2]?.Text ?? "", printType11: request.Lines[2]?.PrintType ?? 0,
                                   s12: request.Lines[3]?.Text ?? "", printType12: request.Lines[3]?.PrintType ?? 0,
                                   s13: request.Lines[4]?.Text ?? "", printType13: request.Lines[4]?.PrintType ?? 0,
                                   s14: request.Lines[5]?.Text ?? "", printType14: request.Lines[5]?.PrintType ?? 0,
                                   s15: request.Lines[6]?.Text ?? "", printType15: request.Lines[6]?.PrintType ?? 0,
                                   s16: request.Lines[7]?.Text ?? "", printType16: request.Lines[7]?.PrintType ?? 0,
                result: ref result__, exResult: ref exResult, supressError_: ref suppressError);

                if (result__ < 0)
                {
                    res.AddError(exResult, code: result__.ToString());
                    return res;
                }

                return res;
            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }

        /// <summary>
        /// Reads one payment slot. All totals come back as driver text, not numbers, and
        /// paymentNumber is echoed into the result as Number. Only a negative code fails.
        /// </summary>
        public API.Result<PaymentTypeInfo> GetPaymentTypeInfo(BoxBaseRequest request, short paymentNumber)
        {
            var res = new API.Result<PaymentTypeInfo>();
            try
            {
                string desc = "";
                string comments = "";
                string flags = "";
                string sumday = "";
                string sumtotal = "";
                string cashin = "";
                string cashout = "";


                short type = 0;
                short result = 0;
                string ExResult = "";
                bool suppressErrors = true;

                _box.getPaymentType(request.BoxIp,
                                    paymentNumber,
                                    ref desc, ref type, ref flags, ref comments,
                                    ref sumday, ref sumtotal, ref cashin, ref cashout,
                                    ref result, ref ExResult, ref suppressErrors);

                if (result < 0)
                {
                    res.AddError(ExResult, code: result.ToString());

                    return res;
                }

                res.Object = new PaymentTypeInfo()
                {
                    Number = paymentNumber,
                    Description = desc,
                    Type = type,
                    Flags = flags,
                    Comments = comments,
                    SumDaily = sumday,
                    SumTotal = sumtotal,
                    SumCashIn = cashin,
                    SumCashOut = cashout
                };
                return res;
            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }

        public async Task<API.Result<EcrToken>> IssueToken(TokenRequest request)
        {
            var res = new API.Result<EcrToken>();
            try
            {
                short result_code = 0;
                string exResult = "";
                bool suppressError = true;
                string pass = "";
                // The IP is copied because the driver takes it by ref; any rewrite stays in this
                // local and does not reach the request.
                var boxIp = request.BoxIp;

                _box.issueToken(boxIp: ref boxIp,
                                docuid: request.DocumentGuid,
                                documentType: request.DocumentCode.ToString(), //short to string
                                amount: request.AmountEncoded,
                                operatornumber: request.OperatorNumber,
                                documentorder: request.DocumentNumber,
                                terminalid: request.TerminalId,
                                transactiontype: (short)request.TransactionType,
                                result_code: ref result_code,
                                exResult: ref exResult,
                                supressError_: ref suppressError,
                                pass: ref pass);

                HandleRequestInner("IssueToken (issueToken)", res, result_code, exResult, request.ToJsonString());

                // Finished is checked instead of HasErrors, so parsing goes ahead only once the
                // driver call has fully succeeded.
                if (!res.Finished)
                    return res;

                var tokentext = API.External.POS.Services.EcrTokenParser.FixMessage(exResult);

                if (res.Check(tokentext).HasErrors)
                    return res;

                var ecr = API.External.POS.Services.EcrTokenParser.Parse(tokentext.Object);
                if (res.Check(ecr).HasErrors)
                    return res;

                var r = ecr.Object;
                // If parsing succeeds but yields null, the result has neither an object nor an
                // error.
                if (r != null)
                {
                    Out.LogInfo(ecr, "EcrToken");
                    r.TextValue = tokentext.Object;
                    res.Object = r;
                }

            }
            catch (Exception e)
            {
                res.AddException(e);
            }
            // Awaiting an already completed task keeps the method async without giving up the
            // thread.
            await Task.FromResult(0);
            return res;


        }

        /// <summary>
        /// Reads one EFTPOS slot. BoxIp and EftposNumber are the only inputs; every other argument
        /// is an output that the driver writes. Any non-zero code fails through HandleRequestInner.
        /// The EftposInfo is keyed by the requested number and filled from the connection, timeout,
        /// protocol and middleware fields that come back.
        /// </summary>
        public API.Result<EftposInfo> GetEftposConfig(EftposRequest request)
        {
            var res = new API.Result<EftposInfo>();

            try
            {

                string IpAddressPort = "";
                string descr = "";
                string mdwAcqId = "";
                string mdwTId = "";
                string EftTrans = "";

                byte isActive = 0;
                short connType = 0;
                short timeOut = 0;
                short protocolVar = 0;
                short bmp1 = 0;
                short bmp2 = 0;
                short bmp3 = 0;

                short bmp4 = 0;
                short bmp5 = 0;
                short bmp6 = 0;
                short result_code = 0;
                string exresult = "";


                bool suppresError = true;
                short conn_Type = 0;

                // Inputs and ref outputs are interleaved in the driver's order, so the positions
                // must follow the driver signature exactly.
                _box.getEFTPOS(request.BoxIp,
                               ref IpAddressPort,
                               request.EftposNumber,
                               ref isActive,
                               ref descr, ref result_code, ref exresult, ref suppresError,

                               ref connType,
                               ref timeOut,
                               ref protocolVar,
                               ref mdwAcqId,
                               ref mdwTId,
                               ref EftTrans,

                               ref bmp1,
                               ref bmp2,
                               ref bmp3,

                               ref bmp4,
                               ref bmp5,
                               ref bmp6,

                               ref conn_Type);

                HandleRequestInner("GetEftposConfig (getEFTPOS)", res, result_code, exresult, request.ToJsonString());

                if (res.HasErrors)
                    return res;

                var t = new EftposInfo(request.EftposNumber)
                {
                    IpAddressPort = IpAddressPort,
                    IsActive = isActive,
                    Description = descr,
                    ConnectionType = connType,
                    Timeout = timeOut,
                    ProtocolVariant = protocolVar,

                    MdwAcqId = mdwAcqId,
                    MdwTid = mdwTId,
                    EftTrans = EftTrans

                };

                res.Object = t;
                return res;
            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }


        /// <summary>
        /// Writes one EFTPOS slot. Missing middleware IDs and EftTrans are sent as "". BmpIndexes
        /// must have at least six entries, or the exception is caught into the result. Any non-zero
        /// code fails, and the request is logged as JSON.
        /// </summary>
        public API.Result UpdateEftposConfig(EftposConfigRequest request)
        {
            var res = new API.Result();
            try
            {
                short result_code = 0;
                string exResult = "";
                bool suppressError = true;

                var boxIpAddress = request.IpAddressPort;
                this._box.setEFTPOS(boxIp: request.BoxIp,
                                    boxIpAddress: boxIpAddress,
                                    EftposNumber: request.EftposNumber,
                                    isActive: request.IsActive,
                                    descr: request.Description,
                                    result_code: ref result_code,
                                    exResult: ref exResult,
                                    suppressError_: ref suppressError,
                                    conntype: (short)request.ConnectionType,
                                    timeOut: request.Timeout,
                                    protocolVar: request.ProtocolVariant,

                                    mdwAcqId: request?.ThroughMiddleware?.AcquirerId ?? "",
                                    mdwTId: request?.ThroughMiddleware?.TerminalId ?? "",
                                    EftTrans: request.EftTrans ?? "",

                                    bmp1: request.BmpIndexes[0],
                                    bmp2: request.BmpIndexes[1],
                                    bmp3: request.BmpIndexes[2],

                                    bmp4: request.BmpIndexes[3],
                                    bmp5: request.BmpIndexes[4],
                                    bmp6: request.BmpIndexes[5],
                                    conn_Type: 0);

                HandleRequestInner("UpdateEftposConfig (setEFTPOS)", res, result_code, exResult, request.ToJsonString());

                return res;
            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }

        /// <summary>
        /// Starts a payment on the given EFTPOS. Any non-zero driver code is an error, and the
        /// result carries no object on success. The box IP is copied because the driver takes it by
        /// ref.
        /// </summary>
        public API.Result<string> ProcessEftPayment(EftPaymentRequest request)
        {
            var res = new API.Result<string>();
            try
            {

                var boxIp = request.BoxIp;
                short result_code = 0;
                string exResult = "";
                bool suppressError = true;
                string pass = "";

                _box.doEftPayment(ref boxIp,
                                  request.DocType,
                                  request.DocNumber,
                                  request.Amount,
                                  request.PaymentDescription,
                                  request.EftPosNumber,
                                  request.TransactionType,
                                  ref result_code,
                                  ref exResult,
                                  ref suppressError,
                                  ref pass);

                HandleRequestInner("ProcessEftPayment (doEftPayment)", res, result_code, exResult, request.ToJsonString());

                return res;
            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }

        /// <summary>
        /// Maps the request type to the driver's row flag: 0 for PRINTINFO and 1 for every other
        /// type. Only a negative code fails, and nothing is logged.
        /// </summary>
        public API.Result UpdateEftposErp(EftposErpRequest request)
        {
            var res = new API.Result();
            try
            {

                var boxIp = request.BoxIp;
                short result_code = 0;
                string exResult = "";
                bool suppressError = true;

                _box.setEFTPOS_ERP(boxIp,
                                   request.EftposNumber,
                                   request.RequestType == POLType.PRINTINFO ? (byte)0 : (byte)1,
                                   request.PrintSummary,
                                   request.TerminalId,
                                   result_code: ref result_code,
                                   exResult: ref exResult,
                                   supressError_: ref suppressError);
                if (result_code < 0)
                {
                    res.AddError(exResult, code: result_code.ToString());
                    return res;
                }

                return res;
            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }

        /// <summary>
        /// Opens the driver's Z status view and returns a freshly constructed ZStatus; no values
        /// are read from the box.
        /// </summary>
        public API.Result<ZStatus> GetZStatus(string serialNumber)
        {
            var res = new API.Result<ZStatus>();
            try
            {
                _box.zStatusView(serialNumber);
                res.Object = new ZStatus();
                return res;
            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }

        /// <summary>
        /// Opens the driver's e-files view with an empty second argument; only exceptions become
        /// errors.
        /// </summary>
        public API.Result ViewEFiles(string serialNumber)
        {
            var res = new API.Result();
            try
            {
                _box.eFilesView(serialNumber, "");
                return res;
            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }


        /// <summary>
        /// Same round-trip as GetHeaderInfo, but for six footer lines and without a
        /// remaining-changes count. A request needs at least six entries, and only a negative
        /// return value fails.
        /// </summary>
        public API.Result<FooterResponse> GetFooterInfo(FooterRequest request)
        {
            var res = new API.Result<FooterResponse>();
            try
            {

                var lines = new string[6];
                var printTypes = new short[6];

                for (int i = 0; i < 6; i++)
                {
                    lines[i] = request.Lines[i]?.Text ?? "";
                    printTypes[i] = request.Lines[i]?.PrintType ?? 0;
                }

                var retval = (short)0;
                var extext = "";
                var suppressError = true;

                _box.getFooter(request.BoxIp,
                                ref lines[0], ref printTypes[0],
                                ref lines[1], ref printTypes[1],
                                ref lines[2], ref printTypes[2],
                                ref lines[3], ref printTypes[3],
                                ref lines[4], ref printTypes[4],
                                ref lines[5], ref printTypes[5],
                ref retval, ref extext, ref suppressError);

                if (retval < 0)
                {
                    res.AddError(extext, code: retval.ToString());
                    return res;
                }


                res.Object = new FooterResponse()
                {

                    Lines = lines.Select((t, i) => new HeaderFooterLine()
                    {
                        Text = t,
                        PrintType = printTypes[i]
                    })?.ToArray()
                };


                return res;

            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }

        public API.Result UpdateFooter(FooterRequest request)
        {
            var res = new API.Result();
            try
            {

                short result__ = 0;
                string exResult = "";
                bool suppressError = true;

                _box.setFooter(boxIp: request.BoxIp,
                                    s9: request.Lines[0]?.Text ?? "", printType9: request.Lines[0]?.PrintType ?? 0,
                                   s10: request.Lines[1]?.Text ?? "", printType10: request.Lines[1]?.PrintType ?? 0,
                                   s11: request.Lines[2]?.Text ?? "", printType11: request.Lines[2]?.PrintType ?? 0,
                                   s12: request.Lines[3]?.Text ?? "", printType12: request.Lines[3]?.PrintType ?? 0,
                                   s13: request.Lines[4]?.Text ?? "", printType13: request.Lines[4]?.PrintType ?? 0,
                                   s14: request.Lines[5]?.Text ?? "", printType14: request.Lines[5]?.PrintType ?? 0,
                result: ref result__, exResult: ref exResult, supressError_: ref suppressError);

                if (result__ < 0)
                    res.AddError(exResult, code: result__.ToString());

                return res;
            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }



        /// <summary>
        /// Builds an EFTPOS request from a combined "ip:port" text and reads the slot through
        /// GetEftposConfig. A zero or negative eftposNumber leaves the request's own default number
        /// in place. Errors from the inner call are copied over, and the info is returned only when
        /// that call finished.
        /// </summary>
        public API.Result<EftposInfo> GetEftposTID(string boxIp, short eftposNumber)
        {
            var res = new API.Result<EftposInfo>();
            try
            {
                var eftposRequest = new EftposRequest(API.Networking.NetworkEndPoint.ParseIP_Port(boxIp));
                if (eftposNumber > 0)
                    eftposRequest.EftposNumber = eftposNumber;
                var eftposInfo = GetEftposConfig(eftposRequest);

                if (res.Check(eftposInfo).Finished)
                    res.Object = eftposInfo.Object;
            }
            catch (Exception e)
            {
                res.AddException(e);
            }

            return res;
        }
        /// <summary>
        /// Looks up the VAT rate text for one category using the cached serial number. A failed
        /// category read is merged into the result and returned. Indexes 0 to 4 map to VatA to
        /// VatE, so 2 gives VatC; any other index, or a null rate for a valid index, yields
        /// "Invalid VAT category".
        /// </summary>
        public API.Result<string> GetBoxVatRate(short vatCategory)
        {
            var res = new API.Result<string>();
            try
            {
                var categoriesRes = GetVatCategories(new BoxBaseRequest(null, boxserialnumber));
                if (!categoriesRes.Finished)
                {
                    res.Merge(categoriesRes);
                    return res;
                }
                var categories = categoriesRes.Object;

                res.Object = vatCategory switch
                {
                    0 => categories.VatA,
                    1 => categories.VatB,
                    2 => categories.VatC,
                    3 => categories.VatD,
                    4 => categories.VatE,
                    _ => null
                };

                if (res.Object == null)
                    res.AddError("Invalid VAT category");

                return res;
            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }
        /// <summary>
        /// Reads the five VAT rate texts A to E in one driver call. Only a negative code fails, and
        /// the rates are returned as text.
        /// </summary>
        public API.Result<VatCategoriesInfo> GetVatCategories(BoxBaseRequest request)
        {
            var res = new API.Result<VatCategoriesInfo>();
            try
            {

                var cats = new VatCategoriesInfo();


                short result_code = 0;
                string exresult = "";
                bool suppresError = true;

                var vat_A = "";
                var vat_B = "";
                var vat_C = "";
                var vat_D = "";
                var vat_E = "";

                _box.getVatCategories(request.BoxIp, ref vat_A, ref vat_B, ref vat_C, ref vat_D, ref vat_E, ref result_code, ref exresult, ref suppresError);

                if (result_code < 0)
                {
                    res.AddError(exresult, code: result_code.ToString());
                    return res;
                }

                res.Object = new VatCategoriesInfo()
                {
                    VatA = vat_A,
                    VatB = vat_B,
                    VatC = vat_C,
                    VatD = vat_D,
                    VatE = vat_E
                };
                return res;
            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }

        /// <summary>
        /// Writes the five category rates in one driver call. Only a negative code fails, and
        /// nothing is logged.
        /// </summary>
        public API.Result UpdateVatCategories(VatCategoryRequest request)
        {
            var res = new API.Result();
            try
            {
                short result_code = 0;
                string exResult = "";
                bool suppressError = true;

                _box.setVatCategories(request.BoxIp,
                   request.Categories.VatA,
                   request.Categories.VatB,
                   request.Categories.VatC,
                   request.Categories.VatD,
                   request.Categories.VatE,
                   ref result_code,
                   ref exResult,
                   ref suppressError);
                if (result_code < 0)
                {
                    res.AddError(exResult, code: result_code.ToString());
                    return res;
                }

                return res;
            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }

        /// <summary>
        /// Reads one token by document GUID. Any non-zero code fails through HandleRequestInner. On
        /// success the driver text is split on "|" and each part handed to FiscalBoxToken.FromList,
        /// so "a|b|c" gives three parts. The method runs synchronously, as IssueToken does.
        /// </summary>
        public async Task<API.Result<FiscalBoxToken>> ReadToken(string boxIp, string documentGuid)
        {
            var res = new API.Result<FiscalBoxToken>();
            try
            {

                var result_code = (short)0;
                var exResult = "";
                var supressError = true;
                var pass = "";

                _box.readToken(ref boxIp,
                                  documentUqid: documentGuid,
                                  result_code: ref result_code,
                                  exResult: ref exResult,
                                  supressError_: ref supressError,
                                  pass: ref pass);

                HandleRequestInner("ReadToken (readToken)", res, result_code, exResult, new { boxIp, documentGuid }.ToJsonString());

                if (res.Finished && exResult != null)
                {
                    var tokenText = exResult;
                    var tokenPartList = exResult.Split("|");

                    if (tokenPartList != null)
                    {
                        res.Object = FiscalBoxToken.FromList(tokenPartList);
                        Out.LogInfo(res);
                    }
                }

                await Task.FromResult(0);
                return res;
            }
            catch (Exception ex)
            {
                res.AddException(ex);
                return res;
            }
        }

        /// <summary>
        /// Chooses its source by filter. With only terminalId set, it calls the driver's listToken
        /// and parses one token per line of the reply. When documentGuid is set, it delegates to
        /// ReadToken and wraps the one token in a list, and terminalId is not used. With neither
        /// set, no driver call is made and the empty exResult is what gets parsed.
        /// </summary>
        public async Task<API.Result<List<FiscalBoxToken>>> ListTokens(string boxIp, string terminalId = null, string documentGuid = null)
        {
            var res = new API.Result<List<FiscalBoxToken>>();
            try
            {
                var result_code = (short)0;
                var exResult = "";
                var supressError = true;
                var pass = "";

                if(terminalId != null && documentGuid == null)
                {
                    _box.listToken(ref boxIp,
                    terminalId,
                    result_code: ref result_code,
                    exResult: ref exResult,
                    supressError_: ref supressError,
                    pass: ref pass);

                    HandleRequestInner("ListTokens (listToken)", res, result_code, exResult, new { boxIp, terminalId, documentGuid }.ToJsonString());
                }
                else if(documentGuid != null)
                {
                    var res_token = await ReadToken(boxIp, documentGuid);
                    if (res.Check(res_token).HasErrors)
                        return res;
                    res.Object = new List<FiscalBoxToken>() { res_token.Object };
                    return res;
                }

                if (res.Finished)
                {
                    // Each line of the reply becomes one token from its "|" fields. For example, a
                    // reply of "t1|x" and "t2|y" on two lines gives two tokens.
                    var list = TextUtils.SplitLines(exResult)
                                .Select(x => x.Split('|')).Select(x => FiscalBoxToken.FromList(x)).ToList();

                    res.Object = list;
                    Out.LogInfo(res);


                }
                return res;
            }
            catch (Exception ex)
            {
                res.AddException(ex);
                return res;
            }
        }

        /// <summary>
        /// Closes a token for the given document and terminal, passing EftTransData through. The
        /// document type argument receives pendingToken, which is 0 here. Only a negative code
        /// fails.
        /// </summary>
        public API.Result CloseToken(CloseTokenRequest request)
        {
            var res = new API.Result();
            try
            {
                short result_code = 0;
                var exResult = "";
                var supressError = true;
                var pass = "";
                short pendingToken = 0;


                var boxIp = request.BoxIp;
                _box.closeToken(ref boxIp,
                    docuid: request.DocumentGuid,
                    documentType: pendingToken,
                    amount: request.AmountEncoded,
                    documentorder: request.DocumentNumber,
                    terminalid: request.TerminalId,
                    transactiontype: (short)request.TransactionType,
                    eftTransData: request.EftTransData,

                    result_code: ref result_code,
                    exResult: ref exResult,
                    supressError_: ref supressError,
                    pass: ref pass);

                if (result_code < 0)
                    res.AddError(exResult, code: result_code.ToString());

                return res;
            }
            catch (Exception ex)
            {
                res.AddException(ex);
                return res;

            }
        }

        /// <summary>
        /// Unlike CloseToken, the request's DocumentCode is sent as the document type, cast to
        /// short. Only a negative code fails, and nothing is logged.
        /// </summary>
        public API.Result CancelToken(TokenRequest request)
        {
            var res = new API.Result();
            try
            {
                var boxIp = request.BoxIp;
                short result_code = 0;
                var exResult = "";
                var supressError = true;
                var pass = "";

                _box.cancelToken(boxIp: ref boxIp,
                docuid: request.DocumentGuid,
                documentType: (short)request.DocumentCode,
                amount: request.AmountEncoded,
                documentorder: request.DocumentNumber,
                terminalid: request.TerminalId,
                transactiontype: (short)request.TransactionType,

                    result_code: ref result_code,
                    exResult: ref exResult,
                    supressError_: ref supressError,
                    pass: ref pass);

                if (result_code < 0)
                    res.AddError(exResult, code: result_code.ToString());

                return res;
            }
            catch (Exception ex)
            {
                res.AddException(ex);
                return res;

            }
        }

        /// <summary>
        /// Clears every token on the box in one call. Only a negative code fails.
        /// </summary>
        public API.Result ClearAllTokens(BoxBaseRequest request)
        {
            var res = new API.Result();
            try
            {

                var boxIp = request.BoxIp;
                short result_code = 0;
                var exResult = "";
                var supressError = true;
                var pass = "";

                _box.clearAllTokens(ref boxIp,
                    result_code: ref result_code,
                    exResult: ref exResult,
                    supressError_: ref supressError,
                    pass: ref pass);

                if (result_code < 0)
                    res.AddError(exResult, code: result_code.ToString());

                return res;
            }
            catch (Exception ex)
            {
                res.AddException(ex);
                return res;
            }
        }
        /// <summary>
        /// The driver takes eftposNumber by ref, so any value it writes back stays in this method's
        /// copy and is not returned.
        /// </summary>
        public API.Result DeleteEftpos(BoxBaseRequest request, short eftposNumber)
        {
            var res = new API.Result();

            try
            {
                short result_code = 0;
                string exResult = "";
                bool suppressError = true;

                _box.delEFTPOS(request.BoxIp, ref eftposNumber, ref result_code, ref exResult, ref suppressError);
                if (result_code < 0)
                {
                    res.AddError(exResult, code: result_code.ToString());
                    return res;
                }

                return res;
            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }

        /// <summary>
        /// Checks one EFTPOS slot, with init passed through as given. HandleRequest fails on any
        /// non-zero code, and on 0 it returns the driver text as Object.
        /// </summary>
        public API.Result<string> CheckEftpos(BoxBaseRequest request, short eftposNumber, byte init)
        {
            var res = new API.Result<string>();

            try
            {
                short result_code = 0;
                string exResult = "";
                bool suppressError = true;

                _box.checkEFTPOS(request.BoxIp, ref eftposNumber, init, ref result_code, ref exResult, ref suppressError);

                HandleRequest("CheckEftpos (box.checkEFTPOS)", res, result_code, exResult, request.ToJsonString());

                return res;
            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }

        /// <summary>
        /// The flag is turned into 1 or 0 for the driver. As in the ref overload, a success code
        /// paired with the upload-error text becomes -100, and that case then fails with the text
        /// as its message. Other positive codes are not treated as failures.
        /// </summary>
        public API.Result MakeZReport(BoxBaseRequest request, bool clearPendingTOKEN)
        {
            var res = new API.Result();
            try
            {

                var boxIp = request.BoxIp;
                var intclearPendingTOKEN = clearPendingTOKEN ? (short)1 : (short)0;
                var result_code = (short)0;
                var exResult = "";
                var supressError = true;
                var pass = "";

                _box.MakeZReport(ref boxIp,
                                ref result_code,
                                ref exResult,
                                ref supressError,
                                ref pass,
                                ref intclearPendingTOKEN);

                if (result_code == 0 && exResult != null && exResult == API.Resource1.SignBox_AlgoBox_UploadError)
                {
                    result_code = -100;
                }

                if (result_code < 0)
                {
                    res.AddError(exResult, code: result_code.ToString());
                    return res;
                }
            }
            catch (Exception e)
            {
                res.AddException(e);
            }

            return res;
        }

        /// <summary>
        /// The request fields are copied into locals because the driver takes them by ref; anything
        /// it writes back does not reach the request. Only a negative code fails.
        /// </summary>
        public API.Result UpdatePaymentType(PaymentTypeRequest request)
        {
            var res = new API.Result();
            try
            {
                var desc = request.Description;
                var flags = request.Flags;
                var comments = request.Comments;
                var boxIp = request.BoxIp;
                var type = request.Type;
                var result_code = (short)0;
                var exResult = "";
                var supressError = true;
                _box.setPaymentType(boxIp,
                request.Number,
                desc: ref desc,
                type: ref type,
                flags: ref flags,
                comments: ref comments,
                result_code: ref result_code,
                exResult: ref exResult,
                supressError_: ref supressError
                );

                if (result_code < 0)
                {
                    res.AddError(exResult, code: result_code.ToString());
                    return res;
                }

                return res;
            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }

        /// <summary>
        /// Removes one payment slot. Only a negative code fails.
        /// </summary>
        public API.Result DeletePaymentType(BoxBaseRequest request, short paymentNumber)
        {
            var res = new API.Result();
            try
            {
                short result_code = 0;
                string exResult = "";
                bool suppressError = true;

                _box.delPaymentType(request.BoxIp, paymentNumber, ref result_code, ref exResult, ref suppressError);
                if (result_code < 0)
                {
                    res.AddError(exResult, code: result_code.ToString());
                    return res;
                }

                return res;
            }
            catch (Exception e)
            {
                res.AddException(e);
                return res;
            }
        }

        #endregion

        /// <summary>
        /// Turns driver debugging on when query logging is configured or force is set, and
        /// otherwise turns it off. Each call therefore brings the driver in line with the current
        /// setting.
        /// </summary>
        internal void ActivateDebug(bool force=false)
        {
            if (Configuration.LogQueries | force)
                _box.activateDebug();
            else
                DeActivateDebug();
        }

        internal void DeActivateDebug()
        {
            _box.DeActivateDebug();
        }

        /// <summary>
        /// Real Name used by the app
        /// </summary>
        public static string Description = "ALGOBOX NET";

        /// <summary>
        /// The two connection kinds that ConnectDevice tells apart: Ethernet targets are validated
        /// as endpoints, and Serial targets are passed by port name.
        /// </summary>
        public static ORM.Model.ConnectionTypeEnum[] AllowedConnectionTypes = new[] { ORM.Model.ConnectionTypeEnum.Ethernet, ORM.Model.ConnectionTypeEnum.Serial };
    }
}
