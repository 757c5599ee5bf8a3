/*
 * Drives a fiscal signing device through the DocMsign wrapper as an IBox implementation.
 * ConnectDevice sets library options, creates the working and backup folders, selects the device
 * by connection type and turns the return code into a BoxAttempt. MakeZReport, Sign_,
 * GetBoxSerialNumber and InvokePopupDetails each release the device, call ConnectDevice, issue
 * their command, and turn positive codes into text with VB_FSL_ErrorToString. Setters fill shared
 * state (tax-file flag, eRecord, web server, ministry key) that Sign_ and updateServer read, and a
 * cached serial number feeds ConnectDevice and updateServer. The explicitly implemented IBox
 * members all throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using tornevo.Core.API;
using tornevo.Core.ProviderService.NSPs.Raiffeisen.Box;
using System.Data.SqlClient;
using System.IO;
using tornevo.Core.ORM.Model;
using System.Windows.Forms;

namespace tornevo.Core.SignBox.ESDProt
{
    [System.ComponentModel.Description(Name)]
    public class RBSBox : IBox
    {
        /// <summary>
        /// The same string labels the class through the Description attribute and names every
        /// BoxAttempt built in ConnectDevice.
        /// </summary>
        public const string Name = "RBSBox";
        /// <summary>
        /// Working folder handed to CVB_FSL_SelectDevice, and the parent of the per-serial folders
        /// that GetEFilesRange reads; it is public and writable, so a change before ConnectDevice
        /// moves both.
        /// </summary>
        public string boxfilespath = string.Format(@"c:\BBox\{0}\", typeof(RBSBox).Name);
        /// <summary>
        /// Backup folder, created on demand in ConnectDevice and registered with FSL_SetBackup.
        /// </summary>
        string boxfilesbackuppath = string.Format(@"c:\BBoxBackup\{0}\", typeof(RBSBox).Name);
        /// <summary>
        /// Set through set_eRecord; Sign_ sends its fields to CVB_FSL_InvData only when this is
        /// non-null and createtaxfiles is true.
        /// </summary>
        eFilesHeader edata = null;
        bool createtaxfiles = false;
        string qrserver = "";
        /// <summary>
        /// Stored by set_webServer and used by updateServer as the upload host on port 80;
        /// get_webServer does not return it.
        /// </summary>
        string webserver = "";
        bool sendtaxfiles = false;
        /// <summary>
        /// Stored by set_setMinistryKey and passed as the last argument of Upload_STXT_FILE.
        /// </summary>
        string ministrykey = "";
        /// <summary>
        /// Serial-number cache, filled only by GetBoxSerialNumber from the first token of
        /// CVB_FSL_GetStat's output; ConnectDevice passes it as the device serial and updateServer
        /// falls back to it when BSN is null.
        /// </summary>
        string boxserialnumber = "";

        public RBSBox() { }
        public static bool CheckDllInstalled()
        {
            return true;
        }

        /// <summary>
        /// Accepts only an empty version string; any other text returns false.
        /// </summary>
        public bool CheckModelVersion(string versioninfo)
        {
            return versioninfo == "";
        }

        public VersionsCheck CheckDllVersion(string versioninfo)
        {
            return new VersionsCheck();
        }

        /// <summary>
        /// The short code from CRegisterDevice is dropped, so the caller gets no indication of
        /// whether the key was accepted.
        /// </summary>
        public void setActivationKey(string serialkey)
        {
            short Result=DocMsign.CRegisterDevice(serialkey,0);
        }
        /// <summary>
        /// With the default folders, boxfiles becomes "c:\BBox\RBSBox\;c:\BBoxBackup\RBSBox\", the
        /// two paths joined by a semicolon.
        /// </summary>
        public void GetDllPath(ref string dllpath, ref string boxfiles)
        {
            dllpath = ".";
            boxfiles = boxfilespath + ";" + boxfilesbackuppath;
        }
        /// <summary>
        /// Result starts at -10, so a connection type that matches no case returns -10 with
        /// Connected false and an empty message. The returned Result&lt;BoxAttempt&gt; never
        /// carries errors, so callers must read BoxAttempt.Result. Port is taken by ref but only
        /// read.
        /// </summary>
        public Result<BoxAttempt> ConnectDevice(ref string Port)
        {
            var result = new Result<BoxAttempt>();

            BoxAttempt ret = new BoxAttempt(Name);
            ret.Result = -10;
            ret.ResultMessage = "";
            string tmpExresult = "";

            DocMsign.VB_FSL_DisableCheckZFiles(0); //NO CHECK
            DocMsign.VB_FSL_SetDebug(1); //DEBUG ON
            DocMsign.FSL_SetLanguage(0); //Loges in English
            DocMsign.VB_FSL_SetProgress(0); //NO ProgressBar
            DocMsign.VB_FSL_ErrorsUI(0);

            // Both folders must exist before FSL_SetBackup gets the backup path and SelectDevice
            // gets the working path.
            if (!Directory.Exists(boxfilespath)) Directory.CreateDirectory(boxfilespath);
            if (!Directory.Exists(boxfilesbackuppath)) Directory.CreateDirectory(boxfilesbackuppath);
            DocMsign.FSL_SetBackup(boxfilesbackuppath);

            // A blank cache is replaced by a fixed string of asterisks, so selection still gets a
            // non-empty serial argument.
            var tmpSerialnumber = string.IsNullOrWhiteSpace(boxserialnumber) ? "***********" : boxserialnumber;
            // The second argument of CVB_FSL_SelectDevice is 1 for serial, 2 for Ethernet and 3
            // for proxy; only serial passes a port number, the others pass Port as the address
            // string.
            switch (BoxDetails.DecideConnectionType(Port))
            {
                case ConnectionTypeEnum.Serial:
                    byte b = 0;
                    // "COM3" becomes "com3", then "3", so b is 3; text that is not a number from 0
                    // to 255 fails TryParse and leaves b at 0.
                    byte.TryParse(Port.ToLower().Trim().Replace("com", ""), out b);
                    ret.Port = b.ToString();
                    ret.Result = DocMsign.CVB_FSL_SelectDevice(tmpSerialnumber, 1, "", boxfilespath, b);
                    break;
                case ConnectionTypeEnum.Ethernet:
                    string ipstring = Port;
                    ret.IP = ipstring;
                    ret.Result = DocMsign.CVB_FSL_SelectDevice(tmpSerialnumber, 2, ipstring, boxfilespath, 0);
                    break;
                case ConnectionTypeEnum.Proxy:
                    string tcpstring = Port;
                    ret.IP = tcpstring;
                    ret.Result = DocMsign.CVB_FSL_SelectDevice(tmpSerialnumber, 3, tcpstring, boxfilespath, 0);
                    break;
            }

            // Zero marks the device connected. A positive code fetches its text with a
            // 100-character limit and releases the device. A negative code leaves Connected unset
            // and ResultMessage empty.
            if (ret.Result == 0)
            {
                ret.Connected = true;
            }
            else if (ret.Result > 0)
            {
                DocMsign.VB_FSL_ErrorToString(ret.Result, ref tmpExresult, 100 );
                ret.ResultMessage = tmpExresult+"\r\n";
                DocMsign.CVB_FSL_ReleaseDevice();
                // Code 6 is still reported as Connected with NeedsActivation set, even though the
                // device was released just above; every other positive code clears
                // NeedsActivation.
                if (ret.Result == 6)
                {
                    ret.Connected = true;
                    ret.NeedsActivation = true;
                }
                else
                {
                    ret.NeedsActivation = false;
                }
            }

            result.Object=ret;
            return result;
        }
        public eFilesHeader get_eRecord()
        {
            return edata;
        }
        public void set_eRecord(eFilesHeader value)  
        {
            edata = value;
        }
        public string get_webServer()
        {
            return null;
        }

        /// <summary>
        /// Leaves every ref argument as it was passed in.
        /// </summary>
        public void GetVersionInfo(ref string Port, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass)
        {
        }

        /// <summary>
        /// The connection's result and message are copied out, but Result is then replaced by
        /// CVB_FSL_IssueZreport's code whatever the connection returned. Exresult keeps the
        /// connection message unless the Z report itself returns a positive code.
        /// </summary>
        public void MakeZReport(ref string Port, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass)
        {
            short tmp = DocMsign.CVB_FSL_ReleaseDevice();
            var bret = ConnectDevice(ref Port);
            Result = bret.Object.Result;
            Exresult = bret.Object.ResultMessage;
            Result = DocMsign.CVB_FSL_IssueZreport();
            if (Result > 0)
            {
                DocMsign.VB_FSL_ErrorToString( Result, ref Exresult, 100 );
            }
        }

        public void SendCommand_(ref string Port, ref string CmdString, ref short Result, ref string Exresult, ref bool SupressError_ , ref string Pass)
        {
        }

        public void set_createTaxFiles(bool value)
        {
            createtaxfiles = value;
        }

        public void set_QRServer(ref string value)
        {
            qrserver = value;
        }
        public void set_webServer(ref string value)
        {
            webserver = value;
        }
        /// <summary>
        /// Signs only when the fresh connection returns 0. tmp first receives the output of
        /// CVB_FSL_SignDocument and is then reused for the output of CVB_FSL_InvData. dos and
        /// sPayments are never touched.
        /// </summary>
        public void Sign_(ref string Port, string Filename_, ref short Result, 
            ref string Exresult, ref string qrcodeurl, ref bool dos, ref string sPayments)
        {
            string tmp = "";
            short Res2;
            Res2 = DocMsign.CVB_FSL_ReleaseDevice();
            var bret = ConnectDevice(ref Port);
            Result = bret.Object.Result;
            Exresult = bret.Object.ResultMessage;
            if (Result == 0)
            {
                Result = DocMsign.CVB_FSL_SignDocument(Filename_, ref tmp);
                // The conversion also runs when Result is 0, so on success Exresult holds the
                // library's text for code 0.
                DocMsign.VB_FSL_ErrorToString(Result, ref Exresult, 100);
                if (createtaxfiles && edata !=null) 
                {
                    // Amounts are formatted with two decimals in the english culture, so 12.5 is
                    // sent as "12.50". Null text fields become "", and a null currency becomes
                    // "EUR".
                    Result = DocMsign.CVB_FSL_InvData(
                        edata.vatNumberIssue ?? "", edata.vatNumberReceive ?? "", edata.nCitizenCard ?? "",
                        edata.sDocumentType ?? "", edata.sSeiraTheorisis ?? "", edata.nDocumentNumber ?? "",
                        edata.netVatA.ToString("0.00", Configuration.english_culture), edata.netVatB.ToString("0.00", Configuration.english_culture), edata.netVatC.ToString("0.00", Configuration.english_culture),
                        edata.netVatD.ToString("0.00", Configuration.english_culture), edata.netVatE.ToString("0.00", Configuration.english_culture), edata.sumVatA.ToString("0.00", Configuration.english_culture),
                        edata.sumVatB.ToString("0.00", Configuration.english_culture), edata.sumVatC.ToString("0.00", Configuration.english_culture), edata.sumVatD.ToString("0.00", Configuration.english_culture),
                        edata.sumDocument.ToString("0.00", Configuration.english_culture), edata.nCurrencyID ?? "EUR", ref tmp);
                    if (Result == 0 && tmp != null)
                    {
                        string[] arr = tmp.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                        if (arr.Length > 0)
                            Exresult = arr[0]?.Trim() ?? "";

                        arr = tmp.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                        if (arr.Length > 1)
                        {
                            qrcodeurl = arr[1]?.Trim() ?? "";
                            if (!string.IsNullOrWhiteSpace(qrcodeurl) && qrcodeurl.IndexOf("?") > -1 && qrcodeurl.Length > qrcodeurl.IndexOf("?") + 1)
                            {
                                qrcodeurl = qrcodeurl.Substring(qrcodeurl.IndexOf("?") + 1);
                            }
                        }
                    }
                    else if (Result != 0)
                    {
                        DocMsign.VB_FSL_ErrorToString(Result, ref Exresult, 100);
                    }
                    // The device is released only on this tax-file path; the plain sign path
                    // leaves it selected.
                    Res2 = DocMsign.CVB_FSL_ReleaseDevice();
                }
            }
        }

        bool UserSetting_SendTaxFiles
        {
            // Reads the SIGNBOX_SENDFILES application setting on each access.
            get { return Properties.Settings.Default.SIGNBOX_SENDFILES; }
        }

        public void set_sendTaxFiles(bool? value)
        {
            // A null argument falls back to the application setting instead of clearing the flag.
            sendtaxfiles = value ?? UserSetting_SendTaxFiles;
        }
        /// <summary>
        /// eafdssSerialNumber is ignored; only the key value is kept.
        /// </summary>
        public void set_setMinistryKey(ref string eafdssSerialNumber,string value)
        {
            ministrykey = value;
        }

        public bool PromptForMinistryKey 
        {
            get { return true; }
        }

        /// <summary>
        /// Goes through the cache (forceget false), so no device access happens once a serial is
        /// known; any non-zero result yields "".
        /// </summary>
        public string GetSerialNo(string port)
        {
            short result = -10;
            string extra_result = "";
            GetBoxSerialNumber(false , ref port, ref result, ref extra_result);
            if (result == 0) return extra_result;
            else return "";
        }

        /// <summary>
        /// With a cached serial and forceget false, it answers from memory without touching the
        /// device. Otherwise it clears the cache before connecting, so ConnectDevice uses the
        /// asterisk placeholder. A stat output of "ABC123 rest" caches "ABC123". The device is
        /// released at the end on every device path, and a failure leaves the cache empty.
        /// </summary>
        public void GetBoxSerialNumber(bool forceget , ref string Port, ref short Result, ref string Exresult)
        {
            string tmp = "";
            if (!forceget && !string.IsNullOrWhiteSpace(boxserialnumber))
            {
                Result = 0;
                Exresult = boxserialnumber;
            }
            else
            {
                boxserialnumber = "";
                short tmpint = DocMsign.CVB_FSL_ReleaseDevice();
                var bret = ConnectDevice(ref Port);
                Result = bret.Object.Result;
                Exresult = bret.Object.ResultMessage;
                boxserialnumber = "";
                if (Result == 0)
                {
                    Result = DocMsign.CVB_FSL_GetStat(ref tmp);
                    if (Result > 0)
                    {
                        DocMsign.VB_FSL_ErrorToString(Result, ref Exresult, 100);
                    }
                    else if (Result == 0 && !string.IsNullOrWhiteSpace(tmp))
                    {
                        Exresult = tmp.Split(' ')[0];
                        boxserialnumber = Exresult;
                    }
                }
                tmpint = DocMsign.CVB_FSL_ReleaseDevice();
            }
        }
        public bool DetailsOnPopup 
        {
            get { return true;  }
        }
        (string,string) IBox.ExpectedVersion => throw new NotImplementedException();
        /// <summary>
        /// Runs release, connect, popup and release. Both the returned value and result end as the
        /// final release code, so a popup failure shows only as text in exresult. Without a popup
        /// failure, exresult keeps the connection message.
        /// </summary>
        public short InvokePopupDetails(ref string port, ref short result, ref string exresult)
        {
            short tmpint = DocMsign.CVB_FSL_ReleaseDevice();
            var bret = ConnectDevice(ref port);
            result = bret.Object.Result;
            exresult = bret.Object.ResultMessage;
            result = DocMsign.CVB_FSL_PopupControl();
            if (result > 0)
            {
                DocMsign.VB_FSL_ErrorToString(result, ref exresult, 100);
            }
            result = DocMsign.CVB_FSL_ReleaseDevice();
            return result;
        }

        public void GetDetails(ref string Port, ref short Result, ref string boxdetails, ref int changesleft, ref bool SupressError, ref string Pass)
        {
            // Reports success without filling boxdetails, changesleft or any other argument.
            Result = 0;
        }
        /// <summary>
        /// This overload throws, while the one-argument overload and zStatusView return without
        /// doing anything.
        /// </summary>
        public void eFilesView(string eafdssSerialNumber, string wndName)
        {
            throw new NotImplementedException();
        }
        public void eFilesView(string eafdssSerialNumber)
        {
        }

        public void zStatusView(string eafdssSerialNumber)
        {
        }

        public static string Description = "RBS 101-NET";
        /// <summary>
        /// Lists only Ethernet, although ConnectDevice also handles serial and proxy port strings.
        /// </summary>
        public static ConnectionTypeEnum[] AllowedConnectionTypes = new ConnectionTypeEnum[] { ConnectionTypeEnum.Ethernet };

        /// <summary>
        /// BSN only gates the upload: null falls back to the cached serial, and a blank value
        /// returns "Empty Box Serial number" without uploading. The BSN itself is not sent. Object
        /// holds the upload code; zero or negative returns with no error. Exceptions are logged and
        /// reported with code -999.
        /// </summary>
        public Result<short> updateServer(string BSN, ref bool SupressError_)
        {
            var msgResult = new Result<short>();
            BSN= BSN ?? boxserialnumber;
            if (!string.IsNullOrWhiteSpace(BSN))
            {
                try
                {
                    int ggps_response_code = 0;
                    string sMinistryKey = this.ministrykey;
                    msgResult.Object = DocMsign.Upload_STXT_FILE(ref ggps_response_code, this.webserver, 80, "", "", sMinistryKey);
                    if (msgResult.Object > 0)
                    {
                        // The error text joins the resource title, the library's text for the
                        // code, and, when known, the reason for ggps_response_code. The numeric
                        // code goes into the error as a string.
                        string strMsg = Resource1.SignBox_Title_UploadError + ":" + Environment.NewLine + Environment.NewLine;
                        string sTmp = "";
                        DocMsign.VB_FSL_ErrorToString(msgResult.Object, ref sTmp, 100);
                        if (ggps_reasons.ContainsKey(ggps_response_code))
                            sTmp = sTmp + Environment.NewLine + ggps_reasons[ggps_response_code];
                        strMsg += sTmp;
                        msgResult.AddError(strMsg, null, null, null, 0, msgResult.Object.ToString());
                        return msgResult;
                    }
                    else
                    {
                        return msgResult;
                    }
                }
                catch (Exception e)
                {
                    Log.Exc(e);
                    msgResult.AddError(e.Message, null, null, null, 0, (-999).ToString());
                    return msgResult;
                }
            }
            else
            {
                msgResult.AddError("Empty Box Serial number");
                return msgResult;
            }
        }
        /// <summary>
        /// Reads e-file data from boxfilespath plus the serial. usedates true sends mode 0 and
        /// false sends mode 1, with dates written as six-digit yyMMdd. When the folder is missing,
        /// it returns an empty Result with neither Object nor error.
        /// </summary>
        internal Result<string> GetEFilesRange(string serialno, bool usedates, DateTime date_start, DateTime date_end, string zno_start, string zno_end)
        {
            var res = new Result<string>() ;

            string datapath = Path.Combine(boxfilespath, serialno);
            if (Directory.Exists(datapath))
            {
                short ret = DocMsign.N_FSL_Get_E_Range(datapath, date_start.ToString("yyMMdd"), date_end.ToString("yyMMdd"), zno_start, zno_end, usedates ? 0 : 1);
                string a = "";
                // A positive range code adds an error but does not stop the flow; the release
                // still runs. results.csv is looked up only when the release returns 0.
                if (ret > 0)
                {
                    DocMsign.VB_FSL_ErrorToString( ret, ref a, 100);
                    res.AddError(a);
                }
                ret = DocMsign.CVB_FSL_ReleaseDevice();
                if (ret == 0)
                {
                    a = Path.Combine(datapath, "results.csv");
                    if (File.Exists(a)) res.Object = a;
                    else res.AddError("result file not available");
                }
            }
            return res;
        }
        /// <summary>
        /// Maps response codes returned through Upload_STXT_FILE's ref argument to English text
        /// that updateServer appends; an unknown code adds nothing.
        /// </summary>
        private static Dictionary<int, string> ggps_reasons = new Dictionary<int, string>() { {16, "Wrong submitted file name"},
            {17, "The device is not registered in GSIS."},
            {18, "Z has already been submitted to GSIS."},
            {19, "Missing the previous Z "},
            {20, "Incorrect IV size"},
            {21, "Incorrect password size"},
            {22, "Very fast data transmission, try again."},
            {50, "Temporary receipts file [_s.tmp] not found."}};
        /// <summary>
        /// The explicit IBox members from here on throw NotImplementedException. They differ in
        /// parameters or return type from the public methods of the same names, so only calls typed
        /// as RBSBox reach working code.
        /// </summary>
        Result<BoxAttempt> IBox.ConnectDevice(string Port)
        {
            throw new NotImplementedException();
        }
        Result<string> IBox.GetBoxSerialNumber(bool forceget, string boxIp)
        {
            throw new NotImplementedException();
        }
        Result<string> IBox.GetVersionInfo(string Port)
        {
            throw new NotImplementedException();
        }
        Result<HeaderResponse> IBox.GetHeaderInfo(HeaderRequest request)
        {
            throw new NotImplementedException();
        }
        Result IBox.UpdateHeader(HeaderRequest request)
        {
            throw new NotImplementedException();
        }
        Result<FooterResponse> IBox.GetFooterInfo(FooterRequest request)
        {
            throw new NotImplementedException();
        }
        Result IBox.UpdateFooter(FooterRequest request)
        {
            throw new NotImplementedException();
        }
        Result<API.External.FiscalBox.EftposInfo> IBox.GetEftposTID(string boxIp, short eftposNumber)
        {
            throw new NotImplementedException();
        }
        Result<string> IBox.GetBoxVatRate(short vatCategory)
        {
            throw new NotImplementedException();
        }
        Result<API.External.FiscalBox.VatCategoriesInfo> IBox.GetVatCategories(BoxBaseRequest request)
        {
            throw new NotImplementedException();
        }
        Result IBox.UpdateVatCategories(API.External.FiscalBox.VatCategoryRequest request)
        {
            throw new NotImplementedException();
        }
        Result<PaymentTypeInfo> IBox.GetPaymentTypeInfo(BoxBaseRequest request, short paymentNumber)
        {
            throw new NotImplementedException();
        }
        Result IBox.UpdatePaymentType(PaymentTypeRequest request)
        {
            throw new NotImplementedException();
        }
        Result IBox.DeletePaymentType(BoxBaseRequest request, short paymentNumber)
        {
            throw new NotImplementedException();
        }
        System.Threading.Tasks.Task<Result<EcrToken>> IBox.IssueToken(TokenRequest request)
        {
            throw new NotImplementedException();
        }
        System.Threading.Tasks.Task<Result<FiscalBoxToken>> IBox.ReadToken(string boxIp, string documentGuid)
        {
            throw new NotImplementedException();
        }
        System.Threading.Tasks.Task<Result<List<FiscalBoxToken>>> IBox.ListTokens(string boxIp, string termainalId, string documentGuid)
        {
            throw new NotImplementedException();
        }
        Result IBox.CloseToken(API.External.FiscalBox.CloseTokenRequest request)
        {
            throw new NotImplementedException();
        }
        Result IBox.CancelToken(TokenRequest request)
        {
            throw new NotImplementedException();
        }
        Result IBox.ClearAllTokens(BoxBaseRequest request)
        {
            throw new NotImplementedException();
        }
        Result<API.External.FiscalBox.EftposInfo> IBox.GetEftposConfig(API.External.FiscalBox.EftposRequest request)
        {
            throw new NotImplementedException();
        }
        Result IBox.UpdateEftposConfig(API.External.FiscalBox.EftposConfigRequest request)
        {
            throw new NotImplementedException();
        }
        Result IBox.DeleteEftpos(BoxBaseRequest request, short eftposNumber)
        {
            throw new NotImplementedException();
        }
        Result<string> IBox.CheckEftpos(BoxBaseRequest request, short eftposNumber, byte init)
        {
            throw new NotImplementedException();
        }
        Result<string> IBox.ProcessEftPayment(API.External.FiscalBox.EftPaymentRequest request)
        {
            throw new NotImplementedException();
        }
        Result IBox.UpdateEftposErp(API.External.FiscalBox.EftposErpRequest request)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Interface-typed calls to MakeZReport, Sign_, InvokePopupDetails and GetDetails land here
        /// and below and throw, unlike the public overloads above.
        /// </summary>
        void IBox.MakeZReport(ref string Port, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass, ref short clearPendingTOKEN)
        {
            throw new NotImplementedException();
        }
        Result IBox.MakeZReport(BoxBaseRequest request, bool clearPendingTOKEN)
        {
            throw new NotImplementedException();
        }
        Result<API.External.FiscalBox.ZStatus> IBox.GetZStatus(string serialNumber)
        {
            throw new NotImplementedException();
        }
        Result IBox.ViewEFiles(string serialNumber)
        {
            throw new NotImplementedException();
        }
        Result<string> IBox.Sign_(ref string Port, string Filename_, ref short Result, ref string Exresult, ref string qrcodeurl, ref bool dos, ref string sPayments)
        {
            throw new NotImplementedException();
        }
        void IBox.InvokePopupDetails(ref string port, ref short result, ref string exresult)
        {
            throw new NotImplementedException();
        }
        Result<short> IBox.UpdateEsend(string port, string boxsn, ref bool supresserror)
        {
            throw new NotImplementedException();
        }
        Result<string> IBox.GetDetails(string port, ref short result2, ref string exresult2, ref int changesleft, bool supresserror2, string pass2)
        {
            throw new NotImplementedException();
        }
    }
}
