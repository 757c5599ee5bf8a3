  /*
   * Shows the startup splash window that decides between a local or remote database, asks for a
   * password when one is needed, and then runs a fixed chain of startup steps as background
   * actions. The constructor queues the steps. Either the Load handler or the login button starts
   * ProcessNextCommand, which runs one step at a time and resumes from each action's
   * ActionFinished event, putting each step's description in the window title. Metadata decides
   * whether the registration panel and Continue button appear, and FinishProgress stops the
   * marquee and may close the form itself. Closing the window ends the whole process unless
   * ExitAppOnClose was cleared first.
   */
  using DaltaVio.Mod.Registration;
  using DaltaVio.Model;
  using DevExpress.XtraEditors;
  using DevExpress.XtraSplashScreen;
  using DevExpress.Utils;
  using System;
  using System.IO;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Configuration;
  using System.Data;
  using System.Data.SqlServerCe;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;
  using DevExpress.Utils.Menu;
  using DevExpress.XtraPrinting;

namespace DaltaVio
{
    public class SplashScreen1 : SplashScreen
    {

        #region Private fields

        /// <summary>
        /// Ordered queue of startup steps, filled in the constructor and read by ProcessNextCommand
        /// through the static commandindex. The object half of every pair added here is null and is
        /// never read.
        /// </summary>
        List<KeyValuePair<SplashScreenCommand, object>> Commands = new List<KeyValuePair<SplashScreenCommand, object>>();
        /// <summary>
        /// While true, FormClosing cancels the close and calls Environment.Exit(0), which ends the
        /// process. continueButton_Click and the closeOnFinish path set it false first, so the form
        /// closes normally and startup continues.
        /// </summary>
        bool ExitAppOnClose = true;
        /// <summary>
        /// Set by Metadata when the registration is ACTIVE with more than 30 days left.
        /// FinishProgress then closes the splash without waiting for the Continue button.
        /// </summary>
        bool closeOnFinish = false;

        #endregion
        #region Enumerations

        /// <summary>
        /// Step identifiers for the startup chain. ProcessNextCommand reads their Description texts
        /// through Utils.GetDescription and shows them in the window title.
        /// </summary>
        public enum SplashScreenCommand
        {
            [Description("Command_CheckDB")]
            CheckDB,
            [Description("Command_Metadata")]
            Metadata,
            [Description("Command_Login")]
            Login,
            [Description("Command_HandleRegistration")]
            HandleRegistration,
            [Description("")]
            Preload,
            [Description("")]
            DummyChange,
            [Description("Command_FinishProgress")]
            FinishProgress
        }

        #endregion

        IContainer components = null;
        private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControl1;
        private DaltaVio.Helpers.LabelIconControl labelControl1;
        private Helpers.LabelIconControl progressLabel;
        private RegistrationPanel registrationPanel1;
        private SimpleButton continueButton;
        DaltaVio.Mod.Registration.LoginPassword loginPassword1;
        DevExpress.MailClient.Win.MyPictureEdit pictureEdit2;
        private SimpleButton bTouchMode;
        private LabelControl contactsupportL;
        private ucConnection ucConnection1;

        public SplashScreen1()
        {
            InitializeComponent();
            // Switches to the culture named by Program.culture_name before Resource1 strings such
            // as VersionShort are read just below.
            if (Application.CurrentCulture == null || Application.CurrentCulture.Name != Program.culture_name)
                Application.CurrentCulture = new System.Globalization.CultureInfo(Program.culture_name);
            this.labelControl1.Text = string.Format("{0} {1}", Resource1.VersionShort, Program.publishversion);
            this.Text = "i-spirit";
            this.ShowInTaskbar = true;
            this.ShowIcon = true;
            this.Properties.UseFadeOutEffect = false;
            this.Properties.UseFadeInEffect = false;
            this.Icon = Resource1.appicon;
            // In local mode the DB_INIT.sdf template is put into the app data folder when it is
            // absent. CheckDB repeats a similar check later.
            if (!Conn.RemoteDB && !File.Exists(Program.app_data_dir + "\\DB_INIT.sdf"))
                Deployment.CopyDbInit();
            MetaData metadata = new MetaData(this, null, this, false, true);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;

            this.MaximizeBox = false;

            this.SizeChanged += SplashScreen1_SizeChanged;
            continueButton.Click += continueButton_Click;

            // The registration panel, Continue button and login box all start hidden. Either Load
            // or Metadata reveals the one that applies.
            registrationPanel1.Visible = false;
            continueButton.Visible = false;
            loginPassword1.Visible = false;

            // If the remote connection string names a server, that server is prefilled and the
            // server field is shown. A non-empty field later sends LoginButton_Click down the
            // remote path.
            string s = Conn.GetDBServer(Properties.Settings.Default.DBConnectionStringRemote);
            if (!string.IsNullOrWhiteSpace(s))
            {
                loginPassword1.ConnectionServer.EditValue = s;
                loginPassword1.ShowConnectToServer();
            }
            // contactsupportL_Click reads this Tag back when the label is clicked.
            contactsupportL.Tag = Resource1.ContactSupportURL;
            // Sets the compact starting height. FinishProgress enlarges it to a DPI-scaled 440
            // once the steps are done.
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width,SetHeightWithDPI(350));

            loginPassword1.LoginButton.Click += LoginButton_Click;
            FormClosing += SplashScreen1_FormClosing;
            // The order matters: the database check runs first, then licensing, then Metadata,
            // which reads MetaData.Status and RegistrationPanel.Expires, then FinishProgress.
            // FinishProgress assigns no Func, so nothing re-enters the chain after it.
            Commands.Add(new KeyValuePair<SplashScreenCommand, object>(SplashScreenCommand.CheckDB, null));
            Commands.Add(new KeyValuePair<SplashScreenCommand, object>(SplashScreenCommand.HandleRegistration, null));
            Commands.Add(new KeyValuePair<SplashScreenCommand, object>(SplashScreenCommand.Metadata, null));
            Commands.Add(new KeyValuePair<SplashScreenCommand, object>(SplashScreenCommand.FinishProgress, null));
            Commands.Add(new KeyValuePair<SplashScreenCommand, object>(SplashScreenCommand.Login, null));
            Properties.Settings.Default.SettingsLoaded += Default_SettingsLoaded;
            Properties.Settings.Default.PropertyChanged += Default_PropertyChanged;
            RegistrationPanel.PreHandleActivation();

            TurboActivate.VersionGUID = "YOUR_TURBOACTIVATE_VERSION_GUID";
            // new Bitmap throws if the image file is missing, and that exception would escape the
            // constructor.
            pictureEdit2.Image =new Bitmap(Program.startup_dir + "\\Images\\login5.png");
        }

        /// <summary>
        /// Scales a height by DpiY/72, but only when DpiY is above 96. For example, at DpiY 120 a
        /// value of 350 becomes 350*120/72 ≈ 583.3, which truncates to 583. At 96 or below, p is
        /// returned unchanged.
        /// </summary>
        private int SetHeightWithDPI(int p)
        {
            if (MetaData.Graphics.DpiY > 96)
            {
                return (int)(p * (MetaData.Graphics.DpiY / 72));
            }

            return p;
        }

        /// <summary>
        /// Static, so the position in Commands belongs to no single form and is never reset here.
        /// </summary>
        static int commandindex = 0;
        /// <summary>
        /// Lets the close go ahead only when ExitAppOnClose is false. Otherwise it cancels the
        /// close and ends the process with exit code 0.
        /// </summary>
        private void SplashScreen1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.ExitAppOnClose == false)
            {
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
                Environment.Exit(0);
            }
        }

        private void SplashScreen1_SizeChanged(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Hides the marquee and the progress label, leaving the rest of the window as it is.
        /// </summary>
        public void PrepareAboutForm()
        {
            marqueeProgressBarControl1.Visible = progressLabel.Visible = false;
        }
              

        /// <summary>
        /// Copies any change to the ConnectionString setting into DBConnectionString, so both keys
        /// end up holding the same value.
        /// </summary>
        private void Default_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ConnectionString")
            {
                Properties.Settings.Default["DBConnectionString"] = Properties.Settings.Default[e.PropertyName];
            }
        }

        private void Default_SettingsLoaded(object sender, SettingsLoadedEventArgs e)
        {
        }

        /// <summary>
        /// Remote mode is chosen when the server field has text: the method connects and stops on
        /// failure. Otherwise it clears any stored remote server and uses the activation key as the
        /// database password, or the typed DB password when not activated. It returns silently if
        /// the user password is empty or CheckIfSQLDB fails.
        /// </summary>
        private void LoginButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(loginPassword1.ConnectionServer.EditValue as string))
            {                
                Conn.RemoteDB = true;                
                if (EnsureRemoteDBConnection())
                {                    
                }
                else return;             
            }
            else
            {
                if (!string.IsNullOrEmpty(Conn.GetDBServer(Properties.Settings.Default.DBConnectionStringRemote)))
                {
                    Conn.ResetRemoteServerConnectionString();
                }

                Conn.RemoteDB = false;

                if (TurboActivate.IsActivated())
                {
                    Conn.Password = TurboActivate.GetPKey();
                }
                else
                {
                    Conn.Password = loginPassword1.DBPasswordTextEdit.Text;
                }

                if (!string.IsNullOrEmpty(loginPassword1.PasswordTextEdit.Text) && Conn.CheckIfSQLDB(Conn.GetCS(), false))
                {
                }
                else
                    return;                
            }

            // Reads the Options row whose opt_password is set.
            var currentuser = Conn.SelectRecord(Conn.GetCS(), "Options", @"opt_password is not NULL");
            // Accepts the login when a row exists and one of these holds: the mode is remote,
            // where the typed password was already used by ConnectToRemote; or the stored value is
            // a string that decrypts with Conn.Password to the typed text; or the stored value
            // equals the typed text as plain text.
            if (currentuser.Count > 0 && 
                (Conn.RemoteDB ||
                ((currentuser["opt_password"] is string) && 
                 ((DBMaintenance.Encryption.AESThenHMAC.CheckIfEncrypted((string)currentuser["opt_password"], Conn.Password) &&
                   DBMaintenance.Encryption.AESThenHMAC.SimpleDecryptWithPassword((string)currentuser["opt_password"], Conn.Password) == loginPassword1.PasswordTextEdit.Text) ||
                   loginPassword1.PasswordTextEdit.Text == (string)currentuser["opt_password"])))
                )//ok
            {
                // On success the login box is swapped for the marquee and the step chain starts
                // from the current commandindex.
                loginPassword1.Visible = false;
                marqueeProgressBarControl1.Visible = true;
                this.bTouchMode.Visible = false;
                ProcessNextCommand(null, null);                
            }
            else
            {
                // On a wrong password the form stays open so the user can try again.
                DevExpress.XtraEditors.XtraMessageBox.Show(this, Resource1.Wrong_password, Resource1.Error);
            }

        }

        /// <summary>
        /// Clears ExitAppOnClose before Close, so FormClosing lets the form close instead of ending
        /// the process.
        /// </summary>
        void continueButton_Click(object sender, EventArgs e)
        {
            ExitAppOnClose = false;
            ucConnection1.Dispose();            
            Close();
        }

        public void SetProgressStatusText(string text)
        {
            // Runs on the label's UI thread and wraps the text in the PleaseWaitProgress format
            // string.
            MetaData.SafeControlInvoke(progressLabel, () => progressLabel.Text = String.Format(Resource1.PleaseWaitProgress, text));
        }
        
        public void ToggleCloseButton(bool enable)
        {
            // ControlBox controls the title bar buttons, including the close button.
            MetaData.SafeControlInvoke(this, () =>
            {
                this.ControlBox = enable;
            });
        }

        /// <summary>
        /// Runs as an AsyncAction, so all control changes go through SafeControlInvoke. The close
        /// decision works like this: ACTIVE status with an expiry 45 days after MetaData.Now gives
        /// 45 &gt; 30, so closeOnFinish is set; an expiry 20 days away shows the registration panel
        /// instead. Trials also show the connection status, and Continue stays disabled only for
        /// TRIAL_EXPIRED.
        /// </summary>
        public object Metadata(object o)
        {
             
                MetaData.SafeControlInvoke(continueButton, () =>
                    {
                        MetaData.DoSimpleButton(continueButton);
                        continueButton.Visible = true;
                        continueButton.Focus();
                        if (MetaData.Status == RegistrationPanel.StatusEnum.ACTIVE && RegistrationPanel.Expires.Subtract(MetaData.Now).TotalDays > 30)
                        {
                            closeOnFinish = true;
                        }
                        else
                        {
                            registrationPanel1.Visible = true;
                            if (MetaData.IsTrial())
                            {
                                ucConnection1.Visible = true;
                                ucConnection1.UpdateStatus();
                            }
                            if (MetaData.Status == RegistrationPanel.StatusEnum.TRIAL_EXPIRED)
                            {
                                continueButton.Enabled = false;
                                marqueeProgressBarControl1.Visible = progressLabel.Visible = false;
                            }
                            else
                            {
                                continueButton.Enabled = true;

                                marqueeProgressBarControl1.Visible = progressLabel.Visible = false;
                            }
                        }

                    });
                    this.UseWaitCursor = false;
                
            return null;
        }

         /// <summary>
         /// When activated, the product key becomes the database password. The template database is
         /// copied from the startup Data folder if it is missing, and messages are loaded. If
         /// Program.CheckDB fails, Continue is disabled. Both branches return null, so the chain
         /// still moves on.
         /// </summary>
         public object CheckDB(object o)
         {
             if (TurboActivate.IsActivated())
             {
                 Conn.Password = TurboActivate.GetPKey();
             }

             if (!File.Exists(Program.app_data_dir + "\\DB_INIT.sdf"))
                 File.Copy(Program.startup_dir + "\\Data\\DB_INIT.sdf", Program.app_data_dir + "\\DB_INIT.sdf", true);
             Data.PopulateMessages(false);
             if (!Program.CheckDB())
             {
                 continueButton.Enabled = false;
                 return null;
             }
             return null;
         }

        /// <summary>
        /// Commands sent to the splash are handed to the base SplashScreen handling.
        /// </summary>
        public override void ProcessCommand(Enum cmd, object arg)
        {
            base.ProcessCommand(cmd, arg);
            SplashScreenCommand command = (SplashScreenCommand)cmd;
        }

        /// <summary>
        /// Sets a control's text on that control's UI thread. ProcessNextCommand uses it on the
        /// form to put step names in the title.
        /// </summary>
        void Control_safetext(Control c, string text)
        {
            MetaData.SafeControlInvoke(c, () =>
                { c.Text = text; });
        }

        #region Properties

        public RegistrationPanel RegistrationPanel
        {
            get { return this.registrationPanel1; }
        }

        #endregion

        /// <summary>
        /// Handles RegistrationPanel.PropertyChanged, which HandleRegistration subscribes. Continue
        /// is enabled only for ACTIVE or TRIAL_ACTIVE.
        /// </summary>
        public void UpdateRegistration(object sender, EventArgs e)
        {
            if (MetaData.Status == RegistrationPanel.StatusEnum.ACTIVE || MetaData.Status == RegistrationPanel.StatusEnum.TRIAL_ACTIVE)
                continueButton.Enabled = true;
            else continueButton.Enabled = false;
            MetaData.RestoreCursor();
        }

        /// <summary>
        /// Returns false for local mode when DB.sdf is missing. In local mode, if the connection
        /// from GetCS(true) works, the user is prompted to set a password; if the plain GetCS()
        /// connection fails, the user is asked for one. In remote mode a null opt_password leads to
        /// the set-password prompt. Every other case returns true.
        /// </summary>
        public static bool HandleLogin(object o)
        {
            if (!Conn.RemoteDB && !File.Exists(Program.app_data_dir + "\\DB.sdf")) 
            {
                return false;
            }
            else
            {
                if (!Conn.RemoteDB)
                {
                    if (Conn.CheckIfSQLDB(Conn.GetCS(true)))
                    {
                        return PromptToSetPassword();
                    }
                    if (!Conn.CheckIfSQLDB(Conn.GetCS()))
                    {
                        return AskPassword();
                    }
                }
                else if (Conn.RemoteDB)
                {
                    if (Program.options.opt_password == null)
                    {
                        return PromptToSetPassword();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Opens ChangePassword in a modal form and returns true only when its result is OK.
        /// </summary>
        static bool PromptToSetPassword()
        {
            MySimpleForm x = MetaData.CreateModalForm();
            x.TopMost = true;
            x.FormBorderStyle = FormBorderStyle.FixedSingle;
            x.Focus();
            MetaData.OpenUserControlInModal(typeof(ChangePassword), x.MyPanel, null, x, false);
            if (x.DialogResult == DialogResult.OK) return true;
            return false;
        }

        /// <summary>
        /// When the splash has a window handle, the method only reveals the splash's login box and
        /// returns true at once, without waiting for input. Otherwise it shows LoginPassword
        /// modally and returns true only on OK.
        /// </summary>
        public static bool AskPassword(Form form = null)
        {
            if (Program.Splash.IsHandleCreated)
            {
                MetaData.SafeControlInvoke(Program.Splash,()=>{ Program.Splash.loginPassword1.Visible = true; });
                return true;
            }
            else
            {

                MySimpleForm x = MetaData.CreateModalForm();
                x.TopMost = true;
                x.FormBorderStyle = FormBorderStyle.FixedSingle;
                x.Focus();
                MetaData.OpenUserControlInModal(typeof(LoginPassword), x.MyPanel, null, x);
                if (x.DialogResult == DialogResult.OK) return true;
                return false;
            }
        }

        /// <summary>
        /// If activation throws, the error goes to Utils.Exc and Application.Exit is requested.
        /// Both paths return null.
        /// </summary>
        public object HandleRegistration(object o)
        {
        
            try
            {    
                    this.RegistrationPanel.HandleActivation();
                    // A new subscription is added each time this method runs.
                    this.RegistrationPanel.PropertyChanged += UpdateRegistration;
            }
            catch (Exception ex)
            {
                Utils.Exc(ex);
                Application.Exit();
                return null;
            }
           
            return null;
        }

        /// <summary>
        /// Remote mode connects, then builds Program.options from the owner record. A stored
        /// password shows the login box; no password starts the chain. Local mode shows the login
        /// box when DB.sdf exists but the plain connection fails, adding the DB password field when
        /// not activated; otherwise the chain starts.
        /// </summary>
        private void SplashScreen1_Load(object sender, EventArgs e)
        {
            this.TopMost = true;

            if (Conn.RemoteDB)
            {
                if (!EnsureRemoteDBConnection())
                {
                    // Returns with the splash left open and no step started.
                    XtraMessageBox.Show("No Internet or remote db connectivity failed.");
                    return;
                }

                Program.options = new Options(Deployment.CreateNewOwnerRecord());
                if (Program.options.opt_password !=null)
                {
                    loginPassword1.Visible = true;
                    marqueeProgressBarControl1.Visible = false;
                    MetaData.RestoreApp();
                    loginPassword1.PasswordTextEdit.Focus();
                    loginPassword1.PasswordTextEdit.Select();


                }
                else
                {
                    ProcessNextCommand(null, null);
                }
            }
            else if (!Conn.RemoteDB)
            {
                if (File.Exists(Program.app_data_dir + "\\DB.sdf") && !Conn.CheckIfSQLDB(Conn.GetCS()))
                {
                    loginPassword1.Visible = true;
                    marqueeProgressBarControl1.Visible = false;
                    MetaData.RestoreApp();
                    loginPassword1.PasswordTextEdit.Focus();
                    if (!TurboActivate.IsActivated())
                        loginPassword1.ShowDBPassword();
                    loginPassword1.PasswordTextEdit.Select();
                }
                else
                {
                    ProcessNextCommand(null, null);
                }
            }
            if (Program.IsRunningOnTablet())
            {
                WindowsFormsSettings.TouchUIMode = DevExpress.LookAndFeel.TouchUIMode.True;
                UpdateTouchUIMode();
            }

        }

        /// <summary>
        /// Connects using the server and password typed in the login box. Only on success does it
        /// hide the marquee and call RestoreApp.
        /// </summary>
        private bool EnsureRemoteDBConnection()
        {
            MetaData.LoadingApp();
            RegistrationPanel.SetProxy();
            if (Conn.ConnectToRemote(loginPassword1.ConnectionServer.EditValue as string, loginPassword1.PasswordTextEdit.EditValue as string))
            {
                marqueeProgressBarControl1.Visible = false;
                MetaData.RestoreApp();
                return true;
            }

            return false;
        }

        /// <summary>
        /// The signature matches ActionFinished, so this method is both the first entry, called
        /// with (null, null), and each step's completion callback. For example, with commandindex 0
        /// it starts CheckDB and moves to 1. When CheckDB finishes, the title shows CheckDB's
        /// description, then HandleRegistration's, and HandleRegistration starts.
        /// </summary>
        void ProcessNextCommand(object o, object result)
        {
            if (commandindex > 0)
                Control_safetext(this, Utils.GetDescription<SplashScreenCommand>(Commands[commandindex - 1].Key));

            if (Commands.Count > commandindex)
            {
                KeyValuePair<SplashScreenCommand, object> nextcommand = Commands[commandindex++];
                Control_safetext(this, Utils.GetDescription<SplashScreenCommand>(nextcommand.Key));
                SplashScreenCommand key = nextcommand.Key;
                AsyncAction<object, object> action = new AsyncAction<object, object>();
                if (key == SplashScreenCommand.Metadata)
                {
                    action.Func = Metadata;
                }
                else if (key == SplashScreenCommand.CheckDB)
                {
                    action.Func = CheckDB;
                }
                else if (key == SplashScreenCommand.HandleRegistration)
                {
                    action.Func = HandleRegistration;
                }
                else if (key == SplashScreenCommand.FinishProgress)
                {
                    // FinishProgress stops the marquee, grows the window and restores the cursor.
                    // With closeOnFinish set, it closes the form on the UI thread with
                    // ExitAppOnClose cleared, so the process keeps running.
                    MetaData.SafeControlInvoke(
                        marqueeProgressBarControl1,
                        () =>
                        {
                            marqueeProgressBarControl1.Properties.Stopped = true;
                            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, SetHeightWithDPI(440));
                            
                        });
                    MetaData.RestoreCursor();
                    if (closeOnFinish)
                    {
                        MetaData.SafeControlInvoke(this, () =>
                        {
                            ExitAppOnClose = false;
                            ucConnection1.Dispose();
                            Close();
                        });
                    }
                }
                // Only steps with a Func get the ActionFinished hookup, so a step without one ends
                // the chain.
                if (action.Func != null)
                {
                    action.ActionFinished += ProcessNextCommand;
                    action.Start();
                }
            }
        }

        #region Private Methods


        /// <summary>
        /// Adds 30 to both width and height when touch mode is on and subtracts 30 when it is off.
        /// For example, 400x350 becomes 430x380, then returns to 400x350 when touch mode is turned
        /// off.
        /// </summary>
        void UpdateTouchUIMode()
        {
            var multiplier = 30;
            if (!MetaData.IsTouchMode())
            {
                multiplier *= -1;
            }

            this.Size = new System.Drawing.Size(this.Size.Width + multiplier, this.Size.Height + multiplier);
            MyRibbonForm.UpdateTouchUIMode(this);
        }

        /// <summary>
        /// Flips the global touch mode, resizes the window to match, then returns focus to the
        /// login box.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            if (MetaData.IsTouchMode())
            {
                WindowsFormsSettings.TouchUIMode = DevExpress.LookAndFeel.TouchUIMode.False;                
            }
            else
            {
                WindowsFormsSettings.TouchUIMode = DevExpress.LookAndFeel.TouchUIMode.True;
            }

            UpdateTouchUIMode();
            loginPassword1.Focus();
        }

        /// <summary>
        /// Sends the Tag set in the constructor, as text, to the support email helper.
        /// </summary>
        private void contactsupportL_Click(object sender, EventArgs e)
        {
            string url = string.Format("{0}", (sender as LabelControl).Tag);           

            DaltaVio.DX.Modules.Desktop.Controls.OnLineHelpSimple.InvoiceDefaultEmailClientForSupport(url, false);
        }

        /// <summary>
        /// Disposes designer components when disposing, then defers to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        ///summary
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// summary
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen1));
            this.marqueeProgressBarControl1 = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.continueButton = new DevExpress.XtraEditors.SimpleButton();
            this.bTouchMode = new DevExpress.XtraEditors.SimpleButton();
            this.contactsupportL = new DevExpress.XtraEditors.LabelControl();
            this.loginPassword1 = new DaltaVio.Mod.Registration.LoginPassword();
            this.ucConnection1 = new DaltaVio.ucConnection();
            this.registrationPanel1 = new DaltaVio.RegistrationPanel();
            this.progressLabel = new DaltaVio.Helpers.LabelIconControl();
            this.labelControl1 = new DaltaVio.Helpers.LabelIconControl();
            this.pictureEdit2 = new DevExpress.MailClient.Win.MyPictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // marqueeProgressBarControl1
            // 
            resources.ApplyResources(this.marqueeProgressBarControl1, "marqueeProgressBarControl1");
            this.marqueeProgressBarControl1.Name = "marqueeProgressBarControl1";
            // 
            // continueButton
            // 
            resources.ApplyResources(this.continueButton, "continueButton");
            this.continueButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("continueButton.Appearance.Font")));
            this.continueButton.Appearance.Options.UseFont = true;
            this.continueButton.Name = "continueButton";
            // 
            // bTouchMode
            // 
            resources.ApplyResources(this.bTouchMode, "bTouchMode");
            this.bTouchMode.Image = global::DaltaVio.Properties.Resources.TouchMouseMode_16x16;
            this.bTouchMode.Name = "bTouchMode";
            this.bTouchMode.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // contactsupportL
            // 
            this.contactsupportL.AllowHtmlString = true;
            resources.ApplyResources(this.contactsupportL, "contactsupportL");
            this.contactsupportL.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("contactsupportL.Appearance.Font")));
            this.contactsupportL.Cursor = System.Windows.Forms.Cursors.Hand;
            this.contactsupportL.Name = "contactsupportL";
            this.contactsupportL.Click += new System.EventHandler(this.contactsupportL_Click);
            // 
            // loginPassword1
            // 
            this.loginPassword1.Activity = DaltaVio.ActivityEnum.None;
            resources.ApplyResources(this.loginPassword1, "loginPassword1");
            this.loginPassword1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("loginPassword1.Appearance.BackColor")));
            this.loginPassword1.Appearance.Options.UseBackColor = true;
            this.loginPassword1.Args = null;
            this.loginPassword1.Cancelled = false;
            this.loginPassword1.Changed = null;
            this.loginPassword1.CurrentVersion = ((long)(0));
            this.loginPassword1.EmptyTile = null;
            this.loginPassword1.ErrorDialogOpened = false;
            this.loginPassword1.HasFixedSize = false;
            this.loginPassword1.Metadata = null;
            this.loginPassword1.Name = "loginPassword1";
            this.loginPassword1.OrigSize = new System.Drawing.Size(0, 0);
            this.loginPassword1.Title = "";
            this.loginPassword1.TitlePrefix = null;
            this.loginPassword1.ToolTip = null;
            // 
            // ucConnection1
            // 
            resources.ApplyResources(this.ucConnection1, "ucConnection1");
            this.ucConnection1.HideConnected = true;
            this.ucConnection1.Name = "ucConnection1";
            // 
            // registrationPanel1
            // 
            resources.ApplyResources(this.registrationPanel1, "registrationPanel1");
            this.registrationPanel1.BackColor = System.Drawing.Color.Transparent;
            this.registrationPanel1.Metadata = null;
            this.registrationPanel1.Name = "registrationPanel1";
            // 
            // progressLabel
            // 
            this.progressLabel.IconState = DaltaVio.Helpers.LabelIconControl.IconStateEnum.Enabled;
            this.progressLabel.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            resources.ApplyResources(this.progressLabel, "progressLabel");
            this.progressLabel.Name = "progressLabel";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl1.IconState = DaltaVio.Helpers.LabelIconControl.IconStateEnum.Enabled;
            this.labelControl1.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            this.labelControl1.Name = "labelControl1";
            // 
            // pictureEdit2
            // 
            resources.ApplyResources(this.pictureEdit2, "pictureEdit2");
            this.pictureEdit2.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureEdit2.Name = "pictureEdit2";
            this.pictureEdit2.Properties.AllowFocused = false;
            this.pictureEdit2.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("pictureEdit2.Properties.Appearance.BackColor")));
            this.pictureEdit2.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit2.Properties.ShowMenu = false;
            this.pictureEdit2.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pictureEdit2.Properties.ZoomPercent = 70D;
            // 
            // SplashScreen1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = true;
            this.Controls.Add(this.loginPassword1);
            this.Controls.Add(this.ucConnection1);
            this.Controls.Add(this.contactsupportL);
            this.Controls.Add(this.bTouchMode);
            this.Controls.Add(this.continueButton);
            this.Controls.Add(this.registrationPanel1);
            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.marqueeProgressBarControl1);
            this.Controls.Add(this.pictureEdit2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashScreen1";
            this.Load += new System.EventHandler(this.SplashScreen1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion


    }
}
