/*
 * SimBox implements IBox as a simulated fiscal signing box that answers from fixed values instead
 * of talking to hardware. Connection, version, Z-report, signing, serial-number and detail calls
 * report success with canned data. Header/footer, VAT, payment-type, EFTPOS, Z-status and token
 * calls all return an error result built by NotSimulated. The only instance state is the e-record
 * header, the tax-file flag and the ministry key, which the setters store. Of these, only the
 * header is read back, by get_eRecord, which returns null until set_eRecord has run.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Serialization;
using tornevo.Core.API.External.FiscalBox;
using tornevo.Core.ProviderService.NSPs.Raiffeisen.Box;

namespace tornevo.Core.SignBox {
    public class SimBox : IBox {

        /// <summary>
        /// Public, static and writable, so it is shared by every instance. It is used as the model
        /// name in BoxAttempt and as the prefix of log and error messages. CheckModelVersion
        /// compares against a literal rather than this field, so changing it does not change what
        /// version text is accepted.
        /// </summary>
        public static string Name = "SimBox";
        /// <summary>
        /// typeof(SimBox).Name yields the class name, so each folder ends in that name plus a
        /// trailing backslash. GetDllPath hands both folders out together.
        /// </summary>
        private string boxfilespath = string.Format(@"c:\BBox\{0}\", typeof(SimBox).Name);
        private string boxfilesbackuppath = string.Format(@"c:\BBoxBackup\{0}\", typeof(SimBox).Name);
        private eFilesHeader edata = null;
        private bool createtaxfiles = false;
        private string ministryKey = "";

        public SimBox() {
        }

        /// <summary>
        /// Static and unconditionally true, because the simulator loads no native library.
        /// </summary>
        public static bool CheckDllInstalled() {
            return true;
        }

        public bool CheckModelVersion(string versioninfo) {
            if (versioninfo != null) {
                // A two-line text from GetVersionInfo splits into ["SimBox", "Version 0123"]. The
                // first element trims to "SimBox" and the check passes. A null input or any other
                // first line falls through to the log call and returns false.
                string[] verinfo = versioninfo.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                if (verinfo.Length > 0 && verinfo[0].Trim() == "SimBox")
                    return true;
            }

            Log.WriteLine(Name + ": Wrong version info for model.", true);
            return false;
        }

		/// <summary>
		/// Returns a freshly constructed VersionsCheck with its default values. The versioninfo
		/// argument is not inspected.
		/// </summary>
		public API.VersionsCheck CheckDllVersion(string versioninfo) {
			return new API.VersionsCheck();
		}

        /// <summary>
        /// The first item is the version line and the second the model line, which is the reverse
        /// of the order GetVersionInfo writes them.
        /// </summary>
        public (string, string) ExpectedVersion => ("Version 0123", "SimBox");

        public void setActivationKey(string serialkey) {
        }

        /// <summary>
        /// dllpath points at the current directory, and boxfiles carries the main and backup
        /// folders joined by a semicolon.
        /// </summary>
        public void GetDllPath(ref string dllpath, ref string boxfiles) {
            dllpath = ".";
            boxfiles = boxfilespath + ";" + boxfilesbackuppath;
        }

        public bool CheckBoxSystem_PositiveIsWarning { get; private set; }

        /// <summary>
        /// Success depends only on Port matching one fixed string. Any other value, including null,
        /// gets Result -3 with "No answer" and Connected left at its default. No error is added to
        /// ret in either case, so callers must read Object.Result or Connected.
        /// </summary>
        public API.Result<BoxAttempt> ConnectDevice(string Port) {

            API.Result<BoxAttempt> ret = new API.Result<BoxAttempt>();
            ret.Object = new BoxAttempt(Name);
            ret.Object.Port = Port;

            if (Port == "192.168.0.99") {
                ret.Object.Result = 0;
                ret.Object.ResultMessage = "";
                ret.Object.Connected = true;

            } else {
                ret.Object.Result = -3;
                ret.Object.ResultMessage = "No answer";
            }

            ret.Object.Model = Name;

            return ret;
        }

        public eFilesHeader get_eRecord() {
            return edata;
        }

    
        public void set_eRecord(eFilesHeader value) {
            edata = value;
        }
    
        public string get_webServer() {
            return null;
        }

        /// <summary>
        /// Port, SupressError_ and Pass are ignored. Result is always 0, and Exresult holds the
        /// model line, a newline, then the version line.
        /// </summary>
        public void GetVersionInfo(ref string Port, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass) {

            Result = 0;
            Exresult = "SimBox" + Environment.NewLine + @"Version 0123";
        }

        /// <summary>
        /// Adapts the ref-based overload by seeding locals and passing them by reference. Only
        /// exresult is copied into the result; the returned code in result is discarded.
        /// </summary>
        public API.Result<string> GetVersionInfo(string Port) {
            var r = new API.Result<string>();
            short result = 0; var exresult = ""; var supresserror = true; var pass = "";
            GetVersionInfo(ref Port, ref result, ref exresult, ref supresserror, ref pass);
            r.Object = exresult;
            return r;
        }
   
        /// <summary>
        /// clearPendingTOKEN is ignored, and the call always reports success with empty text.
        /// </summary>
        public void MakeZReport(ref string Port, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass, ref short clearPendingTOKEN) {

           Result = 0;
           Exresult = "";
        }
   
        public void SendCommand_(ref string Port, ref string CmdString, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass) {

            // Only the exact command "a/" gets the fixed reply. For any other command Result and
            // Exresult keep whatever values the caller passed in.
            if (CmdString == "a/") {
                Result = 0;
                Exresult = "0/0/0/FGSIM00001";
            }
        }

        public void set_createTaxFiles(bool value) {
            createtaxfiles = value;
        }
    
        public void set_QRServer(ref string value) {
        }
    
        public void set_webServer(ref string value) {
        }

        /// <summary>
        /// Filename_ is never opened. The same fixed code is returned both through Exresult and as
        /// the result Object. qrcodeurl, dos and sPayments are left as passed.
        /// </summary>
        public API.Result<string> Sign_(ref string Port, string Filename_, ref short Result, ref string Exresult, ref string qrcodeurl, ref bool dos, ref string sPayments) {

            string qrcode = "QWERTYUIOP123";
            Result = 0;
            Exresult = qrcode;
            return new API.Result<string>() { Object = qrcode };
        }
    
        public void set_sendTaxFiles(bool? value) {
        }

        /// <summary>
        /// The serial number argument is ignored; the single key is kept for the whole instance and
        /// replaced on each call.
        /// </summary>
        public void set_setMinistryKey(ref string eafdssSerialNumber, string value) {
            ministryKey = value;
        }

        public bool PromptForMinistryKey => false;

        public bool DetailsOnPopup => false;

        /// <summary>
        /// Static list offering only Ethernet, so the only connection setting offered is the
        /// network one ConnectDevice receives as Port.
        /// </summary>
        public static ORM.Model.ConnectionTypeEnum[] AllowedConnectionTypes = new[] { ORM.Model.ConnectionTypeEnum.Ethernet };

        public void InvokePopupDetails(ref string port, ref short result, ref string exresult) {
        }

        public API.Result<string> GetBoxSerialNumber(bool forceget, string boxIp) {
            return new API.Result<string>() { Object = "ABC02000001" };
        }

        /// <summary>
        /// boxdetails is both written through the ref parameter and returned as Object, so either
        /// path sees the same text. changesleft is always 99.
        /// </summary>
        public API.Result<string> GetDetails(string Port, ref short Result, ref string boxdetails, ref int changesleft, bool SupressError, string Pass) {
            Result = 0;
            boxdetails = "SIMULATION DEMO DETAILS\r\n:)";
            changesleft = 99;
            return new API.Result<string>() { Object = boxdetails };
        }

        public API.Result<short> UpdateEsend(string port, string boxsn, ref bool supresserror) {
            return new API.Result<short>() { Object = 0 };
        }

        public void eFilesView(string eafdssSerialNumber) {

        }

        public void zStatusView(string eafdssSerialNumber) {

        }

        /// <summary>
        /// Delegates to eFilesView, whose body is empty, and returns a result with no errors added.
        /// </summary>
        public API.Result ViewEFiles(string serialNumber) {
            eFilesView(serialNumber);
            return new API.Result();
        }

        /// <summary>
        /// Separate from the ref-based MakeZReport and does not call it. It returns a result with
        /// no errors whatever request and clearPendingTOKEN hold.
        /// </summary>
        public API.Result MakeZReport(BoxBaseRequest request, bool clearPendingTOKEN) {
            return new API.Result();
        }

        /// <summary>
        /// The simulator has no fiscal memory, EFTPOS, tokens, payment types or print lines: these
        /// calls answer with an error.
        /// </summary>
        private static R NotSimulated<R>(string call) where R : API.Result, new() {
            // R must derive from API.Result and have a parameterless constructor, so the
            // constructor is callable and AddError is available. For GetZStatus the message
            // becomes "SimBox: GetZStatus is not simulated."
            var r = new R();
            r.AddError(Name + ": " + call + " is not simulated.");
            return r;
        }

        /// <summary>
        /// nameof passes each member's own name, so every error message identifies the exact call
        /// that was refused.
        /// </summary>
        public API.Result<ZStatus> GetZStatus(string serialNumber) => NotSimulated<API.Result<ZStatus>>(nameof(GetZStatus));
        public API.Result<HeaderResponse> GetHeaderInfo(HeaderRequest request) => NotSimulated<API.Result<HeaderResponse>>(nameof(GetHeaderInfo));
        public API.Result UpdateHeader(HeaderRequest request) => NotSimulated<API.Result>(nameof(UpdateHeader));
        public API.Result<FooterResponse> GetFooterInfo(FooterRequest request) => NotSimulated<API.Result<FooterResponse>>(nameof(GetFooterInfo));
        public API.Result UpdateFooter(FooterRequest request) => NotSimulated<API.Result>(nameof(UpdateFooter));
        public API.Result<EftposInfo> GetEftposTID(string boxIp, short eftposNumber) => NotSimulated<API.Result<EftposInfo>>(nameof(GetEftposTID));
        public API.Result<string> GetBoxVatRate(short vatCategory) => NotSimulated<API.Result<string>>(nameof(GetBoxVatRate));
        public API.Result<VatCategoriesInfo> GetVatCategories(BoxBaseRequest request) => NotSimulated<API.Result<VatCategoriesInfo>>(nameof(GetVatCategories));
        public API.Result UpdateVatCategories(VatCategoryRequest request) => NotSimulated<API.Result>(nameof(UpdateVatCategories));
        public API.Result<PaymentTypeInfo> GetPaymentTypeInfo(BoxBaseRequest request, short paymentNumber) => NotSimulated<API.Result<PaymentTypeInfo>>(nameof(GetPaymentTypeInfo));
        public API.Result UpdatePaymentType(PaymentTypeRequest request) => NotSimulated<API.Result>(nameof(UpdatePaymentType));
        public API.Result DeletePaymentType(BoxBaseRequest request, short paymentNumber) => NotSimulated<API.Result>(nameof(DeletePaymentType));
        /// <summary>
        /// The async token members wrap the same error result in an already completed Task through
        /// Task.FromResult, so awaiting them returns at once.
        /// </summary>
        public Task<API.Result<EcrToken>> IssueToken(TokenRequest request) => Task.FromResult(NotSimulated<API.Result<EcrToken>>(nameof(IssueToken)));
        public Task<API.Result<FiscalBoxToken>> ReadToken(string boxIp, string documentGuid) => Task.FromResult(NotSimulated<API.Result<FiscalBoxToken>>(nameof(ReadToken)));
        public Task<API.Result<List<FiscalBoxToken>>> ListTokens(string boxIp, string termainalId, string documentGuid) => Task.FromResult(NotSimulated<API.Result<List<FiscalBoxToken>>>(nameof(ListTokens)));
        public API.Result CloseToken(CloseTokenRequest request) => NotSimulated<API.Result>(nameof(CloseToken));
        public API.Result CancelToken(TokenRequest request) => NotSimulated<API.Result>(nameof(CancelToken));
        public API.Result ClearAllTokens(BoxBaseRequest request) => NotSimulated<API.Result>(nameof(ClearAllTokens));
        public API.Result<EftposInfo> GetEftposConfig(EftposRequest request) => NotSimulated<API.Result<EftposInfo>>(nameof(GetEftposConfig));
        public API.Result UpdateEftposConfig(EftposConfigRequest request) => NotSimulated<API.Result>(nameof(UpdateEftposConfig));
        public API.Result DeleteEftpos(BoxBaseRequest request, short eftposNumber) => NotSimulated<API.Result>(nameof(DeleteEftpos));
        public API.Result<string> CheckEftpos(BoxBaseRequest request, short eftposNumber, byte init) => NotSimulated<API.Result<string>>(nameof(CheckEftpos));
        public API.Result<string> ProcessEftPayment(EftPaymentRequest request) => NotSimulated<API.Result<string>>(nameof(ProcessEftPayment));
        public API.Result UpdateEftposErp(EftposErpRequest request) => NotSimulated<API.Result>(nameof(UpdateEftposErp));
    }
}
