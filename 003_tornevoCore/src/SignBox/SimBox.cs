using SignBox;
using System;
using System.Xml.Serialization;
using tlk;

namespace tornevo.Core.SignBox {
    public class SimBox : IBox {

        public static string Name = "SimBox";
        /// <summary>
        /// The folder names come from the class name, so renaming SimBox moves both the box folder
        /// and the backup folder.
        /// </summary>
        private string boxfilespath = string.Format(@"c:\BBox\{0}\", typeof(SimBox).Name);
        private string boxfilesbackuppath = string.Format(@"c:\BBoxBackup\{0}\", typeof(SimBox).Name);
        /// <summary>
        /// Stays null until set_eRecord is called.
        /// </summary>
        private eFilesHeader edata = null;
        private bool createtaxfiles = false;
        private string ministryKey = "";

        public SimBox() {
        }

        public static bool CheckDllInstalled() {
            return true;
        }

        public bool CheckModelVersion(string versioninfo) {
            if (versioninfo != null) {
                // Splitting uses Environment.NewLine, so text joined with another line ending
                // stays one line and fails the match. A null versioninfo also logs and returns
                // false.
                string[] verinfo = versioninfo.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                if (verinfo.Length > 0 && verinfo[0].Trim() == "SimBox")
                    return true;
            }

            Log.WriteLine(Name + ": Wrong version info for model.", true);
            return false;
        }

		public API.VersionsCheck CheckDllVersion(string versioninfo) {
			return new API.VersionsCheck();
		}

        public void setActivationKey(string serialkey) {
        }

        public void GetDllPath(ref string dllpath, ref string boxfiles) {
            dllpath = ".";
            // Both folders go back as one string, separated by a semicolon, main folder first.
            boxfiles = boxfilespath + ";" + boxfilesbackuppath;
        }

        public bool CheckBoxSystem_PositiveIsWarning { get; private set; }

        public API.Result<BoxAttempt> ConnectDevice(ref string Port) {

            API.Result<BoxAttempt> ret = new API.Result<BoxAttempt>();
            ret.Object = new BoxAttempt(Name);
            ret.Object.Port = Port;

            // Only this exact string connects. Any other value, even with a port suffix or spaces,
            // gets Result -3 and "No answer", with Connected left unset.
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

        public void GetVersionInfo(ref string Port, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass) {

            Result = 0;
            // The first line must stay "SimBox", because CheckModelVersion accepts a model only
            // when the first line of this text, trimmed, equals that word.
            Exresult = "SimBox" + Environment.NewLine + @"Version 0123";
        }
   
        public void MakeZReport(ref string Port, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass) {

           Result = 0;
           Exresult = "";
        }
   
        public void SendCommand_(ref string Port, ref string CmdString, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass) {

            // Only the "a/" command answers; any other command leaves Result and Exresult exactly
            // as the caller passed them.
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

        public void Sign_(ref string Port, string Filename_, ref short Result, ref string Exresult, ref string qrcodeurl, ref bool dos, ref string sPayments) {

            string qrcode = "QWERTYUIOP123";
            Result = 0;
            Exresult = qrcode;
        }
    
        public void set_sendTaxFiles(bool? value) {
        }

        public void set_setMinistryKey(ref string eafdssSerialNumber, string value) {
            ministryKey = value;
        }

        public bool PromptForMinistryKey => false;

        public bool DetailsOnPopup => false;

        public static ORM.Model.ConnectionTypeEnum[] AllowedConnectionTypes = new[] { ORM.Model.ConnectionTypeEnum.Tcp, ORM.Model.ConnectionTypeEnum.Udp };

        public short InvokePopupDetails(ref string port, ref short result, ref string exresult) {
            return 0;
        }

        public void GetBoxSerialNumber(bool forceget, ref string Port, ref short Result, ref string Exresult) {
            Result = 0;
            Exresult = "ABC02000001";
        }

        public void GetDetails(ref string Port, ref short Result, ref string boxdetails, ref int changesleft,  ref bool SupressError, ref string Pass) {
            Result = 0;
            boxdetails = "SIMULATION DEMO DETAILS\r\n:)";
            changesleft = 99;
        }

        public void eFilesView(string eafdssSerialNumber) {

        }

        public void zStatusView(string eafdssSerialNumber) {

        }
    }
}
