/*
 * Wraps a signing-box device driver of type T. Init creates the driver and reads its paths, and
 * CheckStatus probes candidate ports until one connects and passes the model and driver-version
 * checks. It then saves that port and serial number to a database record and marks the shared
 * SignBox.Status as CONNECTED. Later calls use the stored ComPort: signing an invoice file or a
 * POS request, writing company details, Z reports and uploading files. Failures are kept in Error,
 * which is static and shared by every SignBox<T> with the same T, and in per-instance warning
 * fields; most device calls are wrapped in the start-working and end-working events.
 */
namespace tornevo.Core.SignBox;
using System;
using System.Linq;
using System.Threading.Tasks;
using alneria.Connectivity;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.API.POS;
using tornevo.Core.ORM.Model;
using tornevo.Core.Model.POS;
using myDATA = tornevo.Core.ORM.Model.myDATA;

public partial class SignBox<T> : ISignBox where T : IBox, new()
{
    /// <summary>
    /// Static, so every instance with the same T shares it: BoxError returns whichever error was
    /// set last by any of them.
    /// </summary>
    private static string Error = "";
    private bool ministrykey;

    #region Clear Stuff

    /// <summary>
    /// Both helpers pass code 0, so BoxErrorWarningNumber ends at 0 as well as the two texts being
    /// emptied.
    /// </summary>
    private void ClearAll()
    {
        ClearError();
        ClearWarning();
    }

    /// <summary>
    /// Passing 0 rather than null also resets BoxErrorWarningNumber, which is shared with errors,
    /// so clearing a warning wipes an error code too.
    /// </summary>
    private void ClearWarning() => SetWarning(0, "");

    private void ClearError() => SetError(0, "");

    #endregion Clear Stuff

    /// <summary>
    /// Code 0 is passed, so this overload resets BoxErrorWarningNumber to 0 as well as setting the
    /// text.
    /// </summary>
    private void SetError(string message) => SetError(0, message);

    private void SetError(short? code, string message)
    {
        SetCode(code);
        Error = message;
    }

    /// <summary>
    /// default here is a null short?, so unlike SetError(string) this overload leaves
    /// BoxErrorWarningNumber unchanged.
    /// </summary>
    private void SetWarning(string message) => SetWarning(default, message);

    private void SetWarning(short? code, string message)
    {
        SetCode(code);
        BoxWarning = message;
    }

    /// <summary>
    /// A null code keeps the previous number; only a value, including 0, overwrites it.
    /// </summary>
    private void SetCode(short? code)
    {
        if (code.HasValue)
            BoxErrorWarningNumber = code.Value;
    }

    public string BoxError => Error;

    public string BoxWarning { get; private set; }

    public short BoxErrorWarningNumber { get; private set; }

    /// <summary>
    /// The flag is read before each port in CheckStatus's loop, so a running probe stops at the
    /// next port; the status is set to disconnected at once.
    /// </summary>
    public void RequestStop()
    {
        _shouldstop = true;
        SignBox.Status = BoxStatusEnum.DISCONNECTED;
    }

    /// <summary>
    /// Volatile so a write from another thread, through RequestStop, is seen by a CheckStatus loop
    /// already running.
    /// </summary>
    private volatile bool _shouldstop = false;

    public string InputFilename { get; set; }

    public T BoxDll { get; private set; }

    public BoxStatusEnum BoxStatus => SignBox.Status;

    private string DllPath { get; set; }

    private string InitPath { get; set; }

    public string BoxFiles { get; private set; }
    public string BoxBackupFiles { get; private set; }

    public string ComPort { get; set; }
    /// <summary>
    /// Constant box type used in the database filters and written to box_type in CheckStatus.
    /// </summary>
    private int BoxType => 1;

    public int ChangesLeft { get; set; }

    public string SerialNo { get; set; }

    public string VersionInfo { get; set; }
    public long CurrentVersion { get; set; }

    public SignBox(string appdir = null)
    {
        Init(appdir);
        SignBox.Status = BoxStatusEnum.DISCONNECTED;
    }

    /// <summary>
    /// Creates the device driver and reads its folders: GetDllPath gives the driver path and
    /// the box files as "main;backup".
    /// </summary>
    public void Init(string appdir = null)
    {
        BoxDll = new T();
        // dllpath starts as appdir (or empty) and is passed by ref, so the driver can read it as a
        // starting value and overwrite it.
        var dllpath = appdir ?? ""; var boxfiles = "";
        BoxDll.GetDllPath(ref dllpath, ref boxfiles);
        DllPath = dllpath;
        InitPath = appdir ?? "";
        // Example: "main;bak" gives BoxFiles "main" and BoxBackupFiles "bak"; a value without ';',
        // or null turned into "", gives a single element and an empty backup path.
        var folders = (boxfiles ?? "").Split(';');
        BoxFiles = folders[0];
        BoxBackupFiles = folders.Length > 1 ? folders[1] : "";
    }

    /// <summary>
    /// The type name of T serves as the model name in logs and as the box_model value stored and
    /// queried in CheckStatus.
    /// </summary>
    private string GetBoxName()
    {
        return typeof(T).Name;
    }

    public void SetMinistryKey(string key)
    {
        // A local copy of SerialNo is passed by ref, so any value the driver writes back does not
        // reach the SerialNo property.
        var _serialno = SerialNo;
        BoxDll.set_setMinistryKey(ref _serialno, key);
    }

    public bool PromptForMinistryKey
    {
        get
        {
            return false;
        }
    }
    /// <summary>
    /// Acts only when the active model version is 2 and idata is a myDATA.Doc; in every other case
    /// it returns an empty result with no errors and a null Object.
    /// </summary>
    public async Task<API.Result<(string signature96, string signatureQR)?>> SignInvoicePOS<InvData>(InvData idata, Invoice invorm, POSTerminal posTerminal, API.TransmissionTypes requestType) where InvData : ISignBoxInvoiceData
    {
        myDATA.Doc invoicedoc;
        var r = new API.Result<(string signature96, string signatureQR)?>();
        string inputfilename = "";
        if (AlgoBox.AlgoBox.ActiveModelVersion == 2 && (invoicedoc = idata as myDATA.Doc) != null)
        {
            // CHANGED: Version 2 - prepare 4 sign box with that data
            invoicedoc.PrepareForSignBox();
            inputfilename = invoicedoc.InputFilename;
            if (posTerminal != null)
            {
                // The POS request is built from the invoice, the document and the terminal, and
                // ComPort is handed to it as the fiscal box IP.
                var purchpos = new ERP_ECR_POS(invorm, invoicedoc, posTerminal);
                purchpos.SetFiscalBoxIp(ComPort);
                var res_execute = await purchpos.ExecuteInner<myDATA.Doc, tornevo.Core.WebRequests.Parochos.EFTPOSResultResponse>(invoicedoc, requestType);
                r.MergeItems(res_execute);
                // On errors the result is returned without an Object; otherwise the pair from the
                // POS response becomes the Object.
                if (r.HasErrors)
                {
                    return r;
                }
                r.Object = res_execute.Object;
                return r;

            }
            else
            {
                r.AddError("POS Terminal is null");
                return r;
            }
        }

        return r;
    }
    /// <summary>
    /// Chooses how to prepare the data from the active model version and the runtime type of idata,
    /// then signs the prepared file through SendInvoiceCommon. Only the version 2 branches set a
    /// file name, so for version 1, or for any other combination, the method returns null rather
    /// than a result. Callers must handle null.
    /// </summary>
    public API.Result<(string signature96, string signatureQR)?> SignInvoice<InvData>(InvData idata, Invoice invorm) where InvData : ISignBoxInvoiceData
    {
        var filename = "";
        API.Result prepared = null;

        if (AlgoBox.AlgoBox.ActiveModelVersion == 1 && idata is API.InvoiceData idata1)
        {
            // CHANGED: Version 1 - prepare 4 sign box with that data //
            idata1.PrepareForSignBox();
        }
        else if (AlgoBox.AlgoBox.ActiveModelVersion == 2 && idata is myDATA.Doc idata2)
        {
            // CHANGED: Version 2 - prepare 4 sign box with that data
            prepared = idata2.PrepareForSignBox();
            filename = idata2.InputFilename;
        }
        else if (AlgoBox.AlgoBox.ActiveModelVersion == 2 && idata is API.InvoiceData idata3)
        {
            // CHANGED: Version 2 - prepare 4 this data
            prepared = idata3.PrepareForSignBox();
            filename = idata3.InputFilename;
        }

        // A file that could not be written is not signed (the box would sign what the file
        // held before).
        if (prepared != null && !prepared.Finished)
        {
            var r = new API.Result<(string signature96, string signatureQR)?>();
            r.MergeItems(prepared);
            return r;
        }

        // An empty file name means nothing was prepared for the box, and the null return at the
        // end is reached.
        if (!string.IsNullOrEmpty(filename))
        {
            var f = SendInvoiceCommon(filename);
            return f;
        }

        return null;
    }

    /// <summary>
    /// Sends a prepared invoice file to the driver's Sign_ on ComPort. exresult and qrcodeurl come
    /// back by ref, and result is the driver's numeric status. On failure exresult becomes the
    /// error text and result the error code.
    /// </summary>
    private API.Result<(string signature96, string signatureQR)?> SendInvoiceCommon(string filename)
    {

        var r = new API.Result<(string signature96, string signatureQR)?>();
        SignBox._OnStartWorking(this, new System.EventArgs());
        // entersqn and sharelink are passed to the driver by ref, but their returned values are
        // not used here.
        var port = ComPort; short result = 0; var exresult = ""; var qrcodeurl = ""; var sharelink = ""; var entersqn = false;
        SimpleLog(nameof(BoxDll.Sign_) + " call",
             " port: " + port,
             " filename: " + filename
            );
        var ok = BoxDll.Sign_(ref port, filename, ref result, ref exresult, ref qrcodeurl, ref entersqn, ref sharelink);
        SimpleLog(nameof(BoxDll.Sign_) + " call",
             " result: " + result.ToString(),
             " exresult: " + exresult + " qrcodeurl: " + qrcodeurl
            );
        // Recorded on both outcomes, so InputFilename holds the last file sent, whether signing
        // worked or not.
        InputFilename = filename;
        // On success the pair is stored as (exresult, qrcodeurl): the signature and the QR URL.
        if (r.Check(ok).Finished)
        {
            ClearError();
            SignBox._OnEndWorking(this, new System.EventArgs());
            r.Object = (exresult, qrcodeurl);
        }
        else
        {
            // SetError stores result as the code and exresult as the static Error text read
            // through BoxError.
            SetError(result, exresult);
            BoxErrorWarningNumber = result;
            SignBox._OnEndWorking(this, new System.EventArgs());
        }
        return r;
    }

    public bool DetailsOnPopup => BoxDll.DetailsOnPopup;

    public short InvokeDetailsPopup()
    {
        // result starts at -10, so -10 is returned if the driver leaves it unchanged.
        var port = ComPort; short result = -10; var exresult = "";
        BoxDll.InvokePopupDetails(ref port, ref result, ref exresult);
        return result;
    }

    /// <summary>
    /// Sends a request built with its parameterless constructor, through the overload that prepares
    /// content and uses SendCommand.
    /// </summary>
    private static async Task<API.Result<Tres>> CallAlgoBoxCommand<Treq, Tres>(string command_id, string command_desc, string command_name)
        where Treq : DeviceCommandRequest, new()
        where Tres : DeviceCommonResponse, new()
    {
        return await CallAlgoBoxCommand<Treq, Tres>(new Treq(), command_id, command_desc, command_name);
    }
    /// <summary>
    /// Same flow as CallAlgoBoxCommand, but it sends through PostInvoice_00 and does not call
    /// PrepareRequestContent first. Configuration.APIClient must be a DeviceApiClient: the as cast
    /// gives null for any other type, and the call on it then throws.
    /// </summary>
    private static async Task<API.Result<Tres>> CallAlgoBoxCommand_PostInvoice_00<Treq, Tres>(Treq request, string command_id, string command_desc, string command_name)
   where Treq : DeviceCommandRequest, new()
   where Tres : DeviceCommonResponse, new()
    {
        var r = new API.Result<Tres>();
        var client = Configuration.APIClient as DeviceApiClient;
        Configuration.ConsoleOut.LogInfo($"{command_id} {command_desc} {request.SerializeRequestPacket()?.AnsiColor(ConsoleColor.Yellow)}", "request", DialogType.Information);

        var res = await client.PostInvoice_00<Treq, Tres>(request);
        r.Merge(res);
        r.MergeItems(res);
        if (res.Finished)
        {
            r.Object = res.Object;
            var json = res.Object.ToJsonString(client.JsonSettings);
            AnsiConsoleFormat.AnsiJSON(json, command_id + " " + command_desc);
        }

        return r;
    }
    private static async Task<API.Result<Tres>> CallAlgoBoxCommand<Treq, Tres>(Treq request, string command_id, string command_desc, string command_name)
        where Treq : DeviceCommandRequest, new()
        where Tres : DeviceCommonResponse, new()
    {
        var r = new API.Result<Tres>();
        var client = Configuration.APIClient as DeviceApiClient;
        // The request is logged before PrepareRequestContent runs, so the logged packet is the one
        // before preparation.
        Configuration.ConsoleOut.LogInfo($"{command_id} {command_desc} {request.SerializeRequestPacket()?.AnsiColor(ConsoleColor.Yellow)}", "request", DialogType.Information);

        request.PrepareRequestContent();
        var res = await client.SendCommand<Treq, Tres>(request);
        r.Merge(res);
        r.MergeItems(res);
        // Only a finished response is copied to the Object and printed as formatted JSON;
        // otherwise only the merged messages come back.
        if (res.Finished)
        {
            r.Object = res.Object;
            var json = res.Object.ToJsonString(client.JsonSettings);
            AnsiConsoleFormat.AnsiJSON(json, command_id + " " + command_desc);
        }

        return r;
    }

    /// <summary>
    /// Writes up to six detail lines to the box as an "H" command, then re-reads the details. More
    /// than six lines makes Array.Copy throw, and fewer are padded with empty strings. Example:
    /// {"A","B"} becomes "H/1/A/1/B/1//1//1//1//".
    /// </summary>
    public string SetDetails(string[] lines)
    {
        SignBox._OnStartWorking(this, new System.EventArgs());
        var newlines = new string[] { "", "", "", "", "", "" };
        Array.Copy(lines, 0, newlines, 0, lines.Length);
        var port = ComPort;
        // Trim removes only whitespace at the ends, so the "/1/" separators of empty padding lines
        // stay in the command.
        var cmdstring = "H/1/" + string.Join("/1/", newlines).Trim() + "/";
        short result = 0;
        var exresult = "";
        var entersqn = true;
        var sharelink = "";
        SimpleLog(nameof(BoxDll.SendCommand_) + " call (set box details)",
             "port: " + port,
             "cmdstring: " + cmdstring
        );
        BoxDll.SendCommand_(ref port, ref cmdstring, ref result, ref exresult, ref entersqn, ref sharelink);
        SimpleLog(nameof(BoxDll.SendCommand_) + " call (set box details)",
             "result: " + result.ToString(),
             "exresult: " + exresult
            );
        // A non-zero result ends with null and the error set; zero leads to a forced GetDetails.
        if (result != 0)
        {
            SetError(result, exresult);
            SignBox._OnEndWorking(this, new System.EventArgs());
            return null;
        }
        else
        {
            // forceget bypasses the cached BoxDetails; the returned Object is null if GetDetails
            // fails, for example when not connected.
            var res = GetDetails(true); //refresh box info
            SignBox._OnEndWorking(this, new System.EventArgs());
            return res.Object;
        }
    }

    public void zStatusView()
    {
        // Only runs when a serial number was stored by a successful CheckStatus; otherwise nothing
        // happens.
        if (!SerialNo.IsNullOrWhiteSpace())
        {
            BoxDll.GetZStatus(SerialNo);
        }
    }

    public void eFilesView()
    {
        if (!SerialNo.IsNullOrWhiteSpace())
        {
            BoxDll.ViewEFiles(SerialNo);
        }
    }

    /// <summary>
    /// The serial number is read from the box on ComPort, but the upload goes to the given port;
    /// the driver's result is returned as it is.
    /// </summary>
    public API.Result<short> UpdateServer(string port)
    {
        var r = new API.Result<short>();
        var serialno = GetSerialNo();
        if (!serialno.IsNullOrWhiteSpace())
        {
            var entersqn = false;
            return BoxDll.UpdateEsend(port, serialno, ref entersqn);
        }
        else
        {
            r.AddError("Cannot read Box S/N");
        }
        return r;
    }

    /// <summary>
    /// A null report string counts as failure and carries the static Error text. A non-null string,
    /// including "ok" from the fallback branch, counts as success. Upload errors are merged in, but
    /// the report text stays in Object.
    /// </summary>
    public API.Result<string> MakeZReport(ZRequest zrequest)
    {
        var r = new API.Result<string>();
        var result = MakeZReportWithoutUpdate(zrequest);
        if (result is null)
        {
            r.AddError(Error);
            return r;
        }
        else
        {
            r.Object = result;
        }
        // SendFiles is read from the ZRequest type, not from the zrequest instance.
        if (ZRequest.SendFiles)
        {
            //Auto update
            var rx = UpdateServer();
            if (!rx.Finished)
            {
                r.MergeItems(rx);
            }
        }

        return r;
    }
    /// <summary>
    /// Returns early only when a serial number was read and the upload finished. In every other
    /// case, including a failed upload, the "Cannot read Box S/N" error is added after any merged
    /// upload result.
    /// </summary>
    public API.Result UpdateServer()
    {
        var r = new API.Result();
        var serialno = GetSerialNo();
        if (!serialno.IsNullOrWhiteSpace())
        {
            var entersqn = false;
            var rx = BoxDll.UpdateEsend(ComPort, serialno, ref entersqn);
            r.Merge(rx);
            if (rx.Finished)
            {
                return r;
            }
        }
        r.AddError("Cannot read Box S/N");
        return r;
    }
    /// <summary>
    /// Builds one of three requests. When both dates are set, a date range "f/" is sent with each
    /// date as six ddMMyy digits; dates win when numbers are also set. When both numbers are
    /// non-zero, a number range "z/" is sent, for example 5 and 7 give "z/5/7/". A null request
    /// issues a full Z report. Any other request returns "ok" without calling the device. A null
    /// return means failure, with the text in BoxError.
    /// </summary>
    public string MakeZReportWithoutUpdate(ZRequest zrequest)
    {
        SignBox._OnStartWorking(this, new System.EventArgs());
        if (zrequest != null && zrequest.DateEnd != DateTime.MinValue && zrequest.DateStart != DateTime.MinValue)
        {
            var port = ComPort; short result = -10; var request = "f/" + zrequest.DateStart.ToString("ddMMyy") + "/" + zrequest.DateEnd.ToString("ddMMyy") + "/"; var exresult = ""; var entersqn = true; var sharelink = "";
            SimpleLog(nameof(BoxDll.SendCommand_) + " (for z report 1)",
                "port: " + port,
                "cmdstring: " + request
            );
            BoxDll.SendCommand_(ref port, ref request, ref result, ref exresult, ref entersqn, ref sharelink);
            SimpleLog(nameof(BoxDll.SendCommand_) + " (for z report 1)",
                 "result: " + result.ToString(),
                 "exresult: " + exresult
                );
            if (result == 0)
            {
                ClearError();
                SignBox._OnEndWorking(this, new System.EventArgs());
                return exresult;
            }
            else
            {
                SetError(result, exresult);
                SignBox._OnEndWorking(this, new System.EventArgs());
                return null;
            }
        }
        else if (zrequest != null && zrequest.NumberStart != 0 && zrequest.NumberEnd != 0)
        {
            var port = ComPort; short result = -10; var request = "z/" + zrequest.NumberStart.ToString() + "/" + zrequest.NumberEnd.ToString() + "/"; var exresult = ""; var entersqn = true; var sharelink = "";
            SimpleLog(nameof(BoxDll.SendCommand_) + " (for z report 2)",
                "port: " + port,
                "cmdstring: " + request
            );
            BoxDll.SendCommand_(ref port, ref request, ref result, ref exresult, ref entersqn, ref sharelink);
            SimpleLog(nameof(BoxDll.SendCommand_) + " (for z report 2)",
                 "result: " + result.ToString(),
                 "exresult: " + exresult
                );
            if (result == 0)
            {
                ClearError();
                SignBox._OnEndWorking(this, new System.EventArgs());
                return exresult;
            }
            else
            {
                SetError(result, exresult);
                SignBox._OnEndWorking(this, new System.EventArgs());
                return null;
            }
        }
        else if (zrequest == null)
        {
            // Only this branch catches exceptions: a throwing driver call becomes result -99 with
            // the exception message as exresult.
            var port = ComPort; short result = -10; var exresult = ""; var entersqn = true; var sharelink = ""; short resultlen = 0;
            try
            {
                SimpleLog(nameof(BoxDll.MakeZReport),
                     "port: " + port
                    );
                var serialno = GetSerialNo();
                BoxDll.MakeZReport(ref port, ref result, ref exresult, ref entersqn, ref sharelink, ref resultlen);
                SimpleLog(nameof(BoxDll.MakeZReport),
                     "result: " + result.ToString(),
                     "exresult: " + exresult
                    );
            }
            catch (Exception ex) { result = -99; exresult = ex.Message; }

            if (result == 0)
            {
                ClearError();
                SignBox._OnEndWorking(this, new System.EventArgs());
                return exresult;
            }
            else
            {
                SetError(result, exresult);
                // Logs a failure message formatted from a resource string and the BoxError text
                // just set.
                tornevo.Core.Log.WriteLine(string.Format(API.Resource1.SignBox_ZReportTerminatedError, BoxError));
                SignBox._OnEndWorking(this, new System.EventArgs());
                return null;
            }

        }
        else
        {
            return "ok";
        }
    }
    /// <summary>
    /// Writes nothing unless Configuration.LogQueries is set. The log entry is "TypeName.funcname"
    /// on one line and then each argument on its own line.
    /// </summary>
    private void SimpleLog(string funcname, params string[] args)
    {
        if (Configuration.LogQueries)
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine(GetBoxName() + "." + funcname);
            foreach (var arg in args)
                sb.AppendLine(arg);
            tornevo.Core.Log.WriteLine(sb.ToString());
        }
    }

    /// <summary>
    /// Cached details text, set by a successful GetDetails and reused until a forced refresh.
    /// </summary>
    public string BoxDetails { get; private set; }

    /// <summary>
    /// An unforced call returns the cached text when there is one. Otherwise it needs the shared
    /// status to be CONNECTED and SignBox.ActiveSignBox, not necessarily this instance, to have no
    /// warning.
    /// </summary>
    public API.Result<string> GetDetails(bool forceget = false)
    {
        var r = new API.Result<string>();
        if (!forceget && !string.IsNullOrEmpty(BoxDetails))
        {
            r.Object = BoxDetails;
            return r;
        }
        if (SignBox.Status != BoxStatusEnum.CONNECTED || !SignBox.ActiveSignBox.BoxWarning.IsNullOrWhiteSpace())
        {
            r.AddError("Box is not connected.");
            return r;
        }
        short result = -10; var exresult = ""; var entersqn = true; var sharelink = ""; var k = ComPort; var companyaddress_type = -1;
        SimpleLog(nameof(BoxDll.SendCommand_) + " (GetDetails)",
                "port: " + k
        );
        var res = BoxDll.GetDetails(k, ref result, ref exresult, ref companyaddress_type, entersqn, sharelink);
        // On success the cache keeps exresult while this call returns res.Object, so a later
        // unforced call returns the exresult text.
        if (r.Check(res).Finished)
        {
            BoxDetails = exresult;
            r.Object = res.Object;
        }
        else
        {
            SetError(result, exresult);
            SimpleLog(nameof(BoxDll.SendCommand_) + " (GetDetails)",
                  "error: " + (res.GetFirstError?.Message ?? "-") + "result: " + res.Object
            );
        }

        return r;
    }

    /// <summary>
    /// Returns the application's configured time, not a time read from the box.
    /// </summary>
    public DateTime GetTime()
    {
        return Configuration.Now;
    }

    /// <summary>
    /// Returns "" when the driver call does not finish, so callers test for an empty serial.
    /// </summary>
    private string GetSerialNo()
    {
        var port = ComPort;
        var res = BoxDll.GetBoxSerialNumber(false, port);
        if (res.Finished)
            return res.Object;
        return "";
    }

    public void SetActivationKey(string serialkey)
    {
    }

    /// <summary>
    /// Probes ports in priority order and stops at the first that connects and passes the checks.
    /// The explicit ip comes first, then the port of the active database record for this box type
    /// and model, then com1 to com10 when tryallports is set and no ip is given. The stored port is
    /// skipped when tryallports is set and the record is an Ethernet one. It then updates the
    /// database record and the shared status in a transaction.
    /// </summary>
    public void CheckStatus(bool tryallports, string ip = null)
    {
        var status = BoxStatusEnum.DISCONNECTED;
        SignBox._OnConnectionAttempting(this, new System.EventArgs());
        if (BoxDll == null)
        {
            OnConnectionAttempted(new BoxAttempt(GetBoxName())
            {
                Connected = false,
                Result = -99,
                ResultMessage = BoxError
            });
            SignBox.Status = status;
            return;
        }
        var ports = new System.Collections.Generic.List<string>();
        if (tryallports && String.IsNullOrWhiteSpace(ip))
        {
            for (int i = 1; i <= 10; i++)
            {
                ports.Add("com" + i.ToString());
            }
        }
        //get comport from db

        var details = Configuration.conn.ORMObject<BoxDetails>(" box_type = " + BoxType + " and box_model = '" + GetBoxName() + "' and box_active = 1");
        if (details != null && (!tryallports || !details.IsEthernetIP)) ports.Insert(0, details.box_comport);
        // Example: with tryallports, no ip and a stored non-Ethernet com3, the order after
        // Distinct is com3, com1, com2, com4 and so on to com10; Distinct keeps the first
        // occurrence.
        if (!string.IsNullOrWhiteSpace(ip)) ports.Insert(0, ip);

        //box connection
        var port = "";
        BoxAttempt r = null;
        foreach (string p in ports.Distinct())
        {
            if (_shouldstop)
            {
                SignBox.Status = status;
                return;
            }
            // Blank entries, such as an empty stored port, are skipped without an attempt.
            if (p.IsNullOrWhiteSpace())
                continue;
            SignBox._OnConnectionAttemptingStep(this, new BoxAttempt(GetBoxName())
            {
                Port = p
            });
            port = p;
            tornevo.Core.Log.WriteLine(GetBoxName() + ": checking port: " + port);

            // A new client is made for each port and set as the global Configuration.APIClient,
            // which the CallAlgoBoxCommand methods read.
            var httpClient = tornevo.Core.Configuration.HttpClient;
            var client = new DeviceApiClient(httpClient);
            // The device API of a box on the network answers at the probed address.
            if (ORM.Model.BoxDetails.DecideConnectionType(p) == ORM.Model.ConnectionTypeEnum.Ethernet) client.DeviceUrl = "http://" + p + "/";
            Configuration.APIClient = client;
            // The GSIS settings read starts in the background and runs alongside ConnectDevice;
            // this method does not wait for it.
            var t1 = Task.Run(async () => await SignBox<T>.CallAlgoBoxCommand<ReadGsisSettingsRequest, ReadGsisSettingsResponse>("8.2.5", "Read GSIS settings", "ReadGsisSettings"));
            var res = BoxDll.ConnectDevice(port);
            r = res.Object;

            // A connected port must also report version info for the expected model (otherwise
            // -997) and a supported driver version (otherwise -998). A failure of either check
            // turns the attempt into a disconnected one.
            if (r.Connected)
            {
                var res1 = BoxDll.GetVersionInfo(port);

                VersionInfo = res1.Object;
                if (res1.Finished)
                {
                    if (!BoxDll.CheckModelVersion(VersionInfo))
                    {
                        r.Result = -997;
                        r.ResultMessage = string.Format(tornevo.Core.API.Resource1.SignBox_Wrong_Model, GetBoxName());
                        r.Connected = false;
                    }
                    else
                    {
                        var resc = BoxDll.CheckDllVersion(VersionInfo);
                        if (!resc.Finished)
                        {
                            r.Result = -998;
                            r.ResultMessage = resc.GetFirstError.Message;
                            r.Connected = false;
                        }
                    }
                }
            }

            // Success stores the port and serial and adds the attempt to AttemptedHosts before
            // breaking. The failure path adds it after the else, so each attempt is added exactly
            // once.
            if (r.Connected)
            {
                ComPort = port;
                SerialNo = GetSerialNo();
                tornevo.Core.Log.WriteLine(GetBoxName() + " Version: " + VersionInfo);
                tornevo.Core.Log.WriteLine(GetBoxName() + ": checking port: " + port + " OK!");
                r.SerialNumber = SerialNo;
                SignBox.AttemptedHosts.Add(r);
                break;
            }
            else
            {
                tornevo.Core.Log.WriteLine(GetBoxName() + ": checking port: " + port + " Result: " + r.Result.ToString() + " " + r.ResultMessage);
                ClearWarning();
                // A failed port clears the warning and records its result code and message as the
                // error; after the loop these hold the last failure.
                SetError(r.Result, r.ResultMessage);
            }
            r.SerialNumber = SerialNo;
            SignBox.AttemptedHosts.Add(r);
        }

        //update db
        try
        {
            // When CurrentVersion is 0 it is taken from ConnBase before the context opens.
            if (CurrentVersion == 0) CurrentVersion = ConnBase.CurrentVersion;
            using (var ctx = new Sql.ConnContext(this.CurrentVersion))
            {
                // A transaction is started only when none is already open, so an outer transaction
                // is joined rather than nested.
                if (ConnBase.CurrentTransaction == null)
                    ctx.BeginTransaction();

                // r is the last attempt and stays null when no port was tried, which is the value
                // then passed to OnConnectionAttempted.
                if (r != null && r.Connected)
                {
                    // Deletes every record of this box type except the one found; with no record
                    // found it deletes them all, so the saved record becomes the only one of its
                    // type.
                    Configuration.conn.DeleteLocalRecord(nameof(tornevo.Core.ORM.Model.BoxDetails), "box_code", where: (" box_type = " + BoxType + (details is not null ? " and box_code <> " + details.Code : "")));

                    if (details == null)
                    {
                        details = new BoxDetails();
                    }
                    details.box_type = (BoxDetailsTypeEnum)BoxType;
                    details.box_dllpath = DllPath;
                    details.box_inipath = InitPath;
                    details.box_active = true;
                    details.box_filespath = BoxFiles;
                    details.box_backupfilespath = BoxBackupFiles;
                    details.box_comport = port;
                    details.Visible = true;
                    details.box_serialno = SerialNo ?? "";
                    details.box_model = GetBoxName();
                    details.Save();
                    status = BoxStatusEnum.CONNECTED;
                    SignBox.Status = status;
                    SignBox.BoxDetails = details;
                    // The details are read after the status is set to CONNECTED, because
                    // GetDetails refuses to run while the box is not connected.
                    var box = GetDetails();
                    // Empty company details, with no driver popup to show them and an otherwise
                    // clean result, turn into result 98 with a warning message.
                    if (box.Object.IsNullOrWhiteSpace() && !BoxDll.DetailsOnPopup && r.Result == 0)
                    {
                        r.Result = 98;
                        r.ResultMessage = tornevo.Core.API.Resource1.SIGNBOX_WARNING_EMPTYCOMPANYDETAILS;
                    }
                    ClearError();
                    string errormsg2 = "";
                    // Example: result 98 gives the warning "98: " followed by the message text;
                    // result 0 gives an empty warning with code 0.
                    if (r.Result != 0)
                        errormsg2 = r.Result.ToString() + ": " + r.ResultMessage; else errormsg2 = "";
                    SetWarning(r.Result, errormsg2);
                    OnConnectionAttempted(r);
                }
                else
                {
                    OnConnectionAttempted(r);
                    SignBox.Status = BoxStatusEnum.DISCONNECTED;
                }

                ctx.Commit();
            }
        }
        catch (Exception ex)
        {
            // A database failure resets the connection context statics and leaves the status
            // disconnected, even when the device itself connected.
            Sql.ConnContext.ResetStatic();
            Translations.HandleDBExceptions(ex);
            SignBox.Status = BoxStatusEnum.DISCONNECTED;
        }
        // Runs after both outcomes and refreshes CurrentVersion from the connection.
        CurrentVersion = tornevo.Core.Configuration.conn.AskForCurrentVersion();
    }

    /// <summary>
    /// Forwards to the shared SignBox event with this instance as the sender.
    /// </summary>
    protected void OnConnectionAttempted(BoxAttempt e)
    {
        SignBox._ConnectionAttempted(this, e);
    }

}

public partial interface ISignBox : IActiveSignBox
{
    API.Result UpdateServer();

}
