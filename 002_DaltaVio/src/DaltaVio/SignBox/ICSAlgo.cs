/*
 * Drives a signing box on a serial port through the AlgoDll object and keeps a matching row in the
 * local BoxDetails table. CheckStatus must run first: it probes COM ports, stores the working port
 * in ComPort, reads the serial number and version, writes the row inside a ConnContext transaction
 * and sets Status to CONNECTED. The command methods then send slash-delimited commands to ComPort
 * through SendCommand_ and split the slash-delimited replies. Status and Error are static, so
 * every instance shares them. Events report each port probe, the result of the attempt, and the
 * start and end of SetDetails.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DaltaVio.Sql;
using System.Data.Common;
using alneria.Connectivity;
using tornevo.Core;
using tornevo.Core.SignBox;
using tornevo.Core.Sql;

namespace DaltaVio.SignBox
{
    public partial class ICSAlgo: IBox
    {
        /// <summary>
        /// Static, so one connection state is shared by all instances. The constructor and
        /// RequestStop set it to DISCONNECTED, and only a successful CheckStatus sets it to
        /// CONNECTED.
        /// </summary>
        static BoxStatusEnum Status = BoxStatusEnum.DISCONNECTED;
        /// <summary>
        /// Holds the reply text of the last failed command or port probe. A successful CheckStatus
        /// clears it.
        /// </summary>
        static string Error = "";

        #region "events"
        public event SignBoxEventHandler ConnectionAttempted;
        public event EventHandler ConnectionAttempting;
        public event SignBoxEventHandler ConnectionAttemptingStep;
        public event EventHandler StartWorking;
        public event EventHandler EndWorking;

        /// <summary>
        /// On success this fills the BoxDetails cache before the handlers run, but only when at
        /// least one handler is attached. GetDetails(false) returns the cache unchanged if it is
        /// already non-empty.
        /// </summary>
        protected virtual void OnConnectionAttempted(BoxConnectionArgs e)
        {
            // Copy to a temporary variable to be thread-safe.
            SignBoxEventHandler SomeEvent = ConnectionAttempted;
            if (SomeEvent != null)
            {
                if (e.ConnectionSuccess)
                {
                    GetDetails(false);
                    
                }
                SomeEvent(this, e);
            }
        }

        protected virtual void OnConnectionAttempting(EventArgs e)
        {
            EventHandler SomeEvent = ConnectionAttempting;
            if (SomeEvent != null)
            {
                SomeEvent(this, e);
            }
        }

        protected virtual void OnConnectionAttemptingStep(BoxConnectionArgs e)
        {
            SignBoxEventHandler SomeEvent = ConnectionAttemptingStep;
            if (SomeEvent != null)
            {
                SomeEvent(this, e);
            }
        }

        protected virtual void OnStartWorking(EventArgs e)
        {
            EventHandler SomeEvent = StartWorking;
            if (SomeEvent != null)
                SomeEvent(this, e);
        }

        protected virtual void OnEndWorking(EventArgs e)
        {
            EventHandler SomeEvent = EndWorking;
            if (SomeEvent != null)
            {
                SomeEvent(this, e);
            }
        }

        #endregion
        /// <summary>
        /// CheckStatus reads the flag before each port probe. When the flag is set, CheckStatus
        /// returns without raising ConnectionAttempted and without touching the database.
        /// </summary>
        public void RequestStop()
        {
            _shouldstop = true;
            Status = BoxStatusEnum.DISCONNECTED;
        }
        public string BoxError
        {
            get
            {
                return Error;
            }
        }

        #region "properties"
        /// <summary>
        /// Every box command goes through this object. CheckStatus reports failure at once if it is
        /// null.
        /// </summary>
        private AlgoDll_webUpdate.Box algodll = null;
        public AlgoDll_webUpdate.Box AlgoDll { get { return algodll; } }
        private bool ministrykey = false;
        private string DllPath 
        {
            get;set;
        }
        private string InitPath
        {
            get;set;
        }

        public string BoxFiles
        {
            get;
            private set;
        }
        public string BoxBackupFiles
        {
            get;
            private set;
        }
        private string ComPort
        {
            get;set;
        }
        /// <summary>
        /// Constant used in the BoxDetails SQL filters; the stored row's box_type is also written
        /// as 1.
        /// </summary>
        private int BoxType
        {
            get
            {
                return 1;
            }
        }
        /// <summary>
        /// Set by GetDetails from the second-to-last slash field of the "h/" reply.
        /// </summary>
        public int ChangesLeft
        {
            get;
            set;
        }
        public string SerialNo
        {
            get;
            set;
        }
        public string VersionInfo
        {
            get;
            set;
        }
        public BoxStatusEnum BoxStatus
        {
            get
            {
                return Status;
            }
        }
        public long CurrentVersion
        {
            get;
            set;
        }
        #endregion
        public ICSAlgo(string appdir)
        {
            Init(appdir);
            // Status is static, so constructing any instance marks the shared state as
            // disconnected.
            Status = BoxStatusEnum.DISCONNECTED;
           
        }
        public static void InstallBoxDriver()
        {
            
        }
        /// <summary>
        /// Expects at most six lines; a longer array makes Array.Copy throw. Missing lines are
        /// padded with "", and each line is prefixed by "1/". Example: {"A","B"} gives the command
        /// "H/1/A/1/B/1//1//1//1//". On an error code it stores the reply in Error and returns
        /// null. Otherwise it forces a fresh read so the cache holds what the box now reports.
        /// </summary>
        public string SetDetails(string[] lines)
        {
            OnStartWorking(new EventArgs());
            string[] fullLines = new string[6] { "", "", "", "", "", "" };
            Array.Copy(lines,0,fullLines,0,lines.Length);
            string port = ComPort;
            string cmd = "H/" + "1/"+String.Join("/1/",fullLines).Trim()+"/";
            short err = 0;
            string ans = "";
            bool opstatus = true;
            string reply = "";
            AlgoDll.SendCommand_(ref port, ref cmd,ref err ,ref ans, ref opstatus,ref reply);
            if (err != 0)
            {
                Error = ans;
                OnEndWorking(new EventArgs());
                return null;
            }
            string ret = GetDetails(true);
            OnEndWorking(new EventArgs());
            return ret;
        }
        private string boxdetails;
        public string BoxDetails { get { return boxdetails; } private set { boxdetails = value; } }
        /// <summary>
        /// Returns the cached text unless forceget is true. It returns "" when not connected and
        /// null when the box reports an error. The reply is split on '/', and the fields at indexes
        /// 4, 6, 8, 10, 12 and 14 become six CRLF-joined lines, so the reply needs at least 15
        /// fields. If the reply ends with '/', the last split element is empty and the
        /// second-to-last is the value before it.
        /// </summary>
        public string GetDetails(bool forceget = false)
        {
            if (!forceget && !string.IsNullOrEmpty(BoxDetails))
            {
                return BoxDetails;
            }
            if (Status != BoxStatusEnum.CONNECTED)
            {
                return "";
            }
            
            // err starts non-zero, so only a zero written back by the call counts as success.
            short err = -10;
            string reply = "";
            bool opstatus = true;
            string ret = "";
            string port = ComPort;
            List<string> details = new List<string>();
            string[] allDetails;
            string cmd = "h/";
            AlgoDll.SendCommand_(ref port, ref cmd, ref err, ref reply, ref opstatus, ref ret);
            if (err == 0)
            {
                allDetails = reply.Split('/');
                // int.Parse throws FormatException if that field is not a number.
                ChangesLeft = int.Parse(allDetails[allDetails.Length - 2]);
                details.Add(allDetails[4].Trim());
                details.Add(allDetails[6].Trim());
                details.Add(allDetails[8].Trim());
                details.Add(allDetails[10].Trim());
                details.Add(allDetails[12].Trim());
                details.Add(allDetails[14].Trim());
                BoxDetails = string.Join("\r\n", details);
                return BoxDetails;
            }
            Error = reply;
            return null;
        }
        /// <summary>
        /// Does not check Status. Fields 3 and 4 of the reply are joined and parsed as day, month,
        /// two-digit year, hour, minute and second. A different shape throws FormatException. It
        /// returns DateTime.MinValue when the box reports an error.
        /// </summary>
        public DateTime GetTime()
        {
            short err = -10;
            string reply = "";
            bool opstatus = true;
            string ret = "";
            string port = ComPort;
            string date="";
            string time="";
            
            string cmd = "t/";
            AlgoDll.SendCommand_(ref port, ref cmd, ref err, ref reply, ref opstatus, ref ret);
            if (err == 0)
            {
                string[] reply_split = reply.Split('/');
                date = reply_split[3];
                time = reply.Split('/')[4];

                return DateTime.ParseExact(date + time, "ddMMyyHHmmss", CultureInfo.InvariantCulture);
                
            }
            return DateTime.MinValue;
            
        }
        /// <summary>
        /// Uses the given port, or ComPort when none is passed. It returns "" on failure.
        /// </summary>
        private string GetVersionInfo(string port = null)
        {
            short err = -10;
            string reply = "";
            bool opstatus = true;
            string ret = "";
            port = port ?? ComPort;
            AlgoDll.GetVersionInfo(ref port, ref err, ref reply, ref opstatus, ref ret);
            if (err == 0)
            {
                return reply;
            }
            return "";
        }
        /// <summary>
        /// The serial number is the fourth slash field (index 3) of the "a/" reply. It returns ""
        /// on failure.
        /// </summary>
        private string GetSerialNo()
        {
            short err = -10;
            string reply = "";
            bool opstatus = true;
            string ret = "";
            string port = ComPort;
            string cmd = "a/";
            AlgoDll.SendCommand_(ref port, ref cmd, ref err, ref reply, ref opstatus, ref ret);
            if (err == 0)
            {
                return reply.Split('/')[3];
            }
            return "";
        }
        /// <summary>
        /// volatile so that a RequestStop from another thread is seen by the port loop.
        /// </summary>
        volatile bool _shouldstop = false;
        /// <summary>
        /// tryall adds com1 through com9 to the ports to probe. firesuccess controls whether
        /// success raises ConnectionAttempted; failure always raises it.
        /// </summary>
        public void CheckStatus(bool tryall,bool firesuccess)
        {
            
            BoxStatusEnum status = BoxStatusEnum.DISCONNECTED;
            OnConnectionAttempting(new EventArgs());
            if (AlgoDll == null)
            {
                OnConnectionAttempted(new BoxConnectionArgs() { ConnectionSuccess = false, BoxError = BoxError });
                Status = status;
                return;
            }
            List<string> testports = new List<string>();
            if (tryall)
                for (int i = 1; i < 10; i++)
                {
                    testports.Add("com" + i);
                }
            // The stored port of the active, visible row goes to the front, so it is probed first.
            // With tryall it may appear twice in the list.
            Dict bd = Program.conn.SelectLocalRecord("BoxDetails", "box_type = " + BoxType + " and box_visible = 1 and box_active = 1");
            if (bd.Count > 0)
                testports.Insert(0, bd["box_comport"].ToString());
            
            string foundport = "";

            // Starts negative, so an empty port list (tryall false and no stored row) takes the
            // failure branch.
            var error = (short)(-10);
             var reply = "";
             var opstatus = true;
             var ret = "";
            foreach (var c in testports)
            {
                
                 if (_shouldstop)
                 {
                     Status = status;
                     return;
                 }
                 OnConnectionAttemptingStep(new BoxConnectionArgs() {CheckingPort = c});
                 foundport = c;
                 Information.Debug.D("ALGOBOX: checking port: " + foundport);
                 AlgoDll.CheckBoxSystemA(ref foundport, ref error, ref reply, ref opstatus, ref ret);
                // A probe succeeds on any non-negative code. ComPort is assigned first because
                // GetSerialNo and GetVersionInfo read it.
                if (error >= 0)
                {
                     ComPort = foundport;
                     SerialNo = GetSerialNo();
                     VersionInfo = GetVersionInfo();
                    Information.Debug.D("Version: " + VersionInfo);
                    Information.Debug.D("ALGOBOX: checking port: " + foundport+" OK!");
                     break;
                }
                Information.Debug.D("ALGOBOX: checking port: " + foundport + " Result: " + error);
                // After a full failed scan, Error holds the reply from the last port tried.
                Error = reply;
            }
            try
            {
                if (CurrentVersion == 0)
                    CurrentVersion = Conn.CurrentVersion;
                using (ConnContext ctx = new ConnContext(CurrentVersion)) 
                {
                    // Begins its own transaction only when no current one exists.
                    if (Conn.CurrentTransaction == null)
                        ctx.BeginTransaction();
                    if (error >= 0)
                    {

                        // Looked up before the delete and without the box_active filter. A visible
                        // row is updated in place, and a new row is inserted only when none
                        // exists.
                        Dict usedDevice = Program.conn.SelectLocalRecord("BoxDetails", "box_type = " + BoxType + " and box_visible = 1");

                        Program.conn.DeleteLocalRecord("BoxDetails", "box_code", new int?(0), "box_active = 1", false, false, false, false);
                        List<DbParameter> param = new List<DbParameter>();
                        param.Add(Db.DbParameter("@box_type", (object)1));
                        param.Add(Db.DbParameter("@box_dllpath", (object)DllPath));
                        param.Add(Db.DbParameter("@box_inipath", (object)InitPath));
                        param.Add(Db.DbParameter("@box_active", (object)true));
                        param.Add(Db.DbParameter("@box_filespath", (object)BoxFiles));
                        param.Add(Db.DbParameter("@box_backupfilespath", (object)BoxBackupFiles));
                        param.Add(Db.DbParameter("@box_comport", (object)foundport));
                        param.Add(Db.DbParameter("@box_visible", (object)true));
                        param.Add(Db.DbParameter("@box_serialno", (object)SerialNo));
                        if (usedDevice.Count == 0)
                        {

                            int insertedID = Program.conn.InsertLocalRecord("BoxDetails", param.ToArray(), IdentityInsert.No);
                        }
                        else
                        {
                            Program.conn.UpdateLocalRecords("BoxDetails", "box_code = " + usedDevice["box_code"], param.ToArray<DbParameter>());
                        }

                        // Status becomes CONNECTED before the event is raised. This matters
                        // because OnConnectionAttempted calls GetDetails, which returns "" while
                        // not connected.
                        status = BoxStatusEnum.CONNECTED;
                        Status = status;
                        if (firesuccess)
                            OnConnectionAttempted(new BoxConnectionArgs() { ConnectionSuccess = true }); Error = "";
                    }
                    else
                    {
                        OnConnectionAttempted(new BoxConnectionArgs() { ConnectionSuccess = false });
                        Status = BoxStatusEnum.DISCONNECTED;
                    }

                    ctx.Commit();
                }
            }
            catch (Exception ex)
            {
                // Any database failure resets the static context and leaves the box disconnected.
                // ConnectionAttempted may already have been raised by then.
                ConnContext.ResetStatic();
                MetaData.HandleDBExceptions(ex);
                Status = BoxStatusEnum.DISCONNECTED;
            }
            // Runs on every path that reaches the end, including after a caught exception.
            CurrentVersion = Conn.AskForCurrentVersion();
        }

    }
}
