/*
 * Panel that shows the licensing state and lets the user enter an activation key. On Load outside
 * the designer it calls ShowRegistration, which first runs HandleActivation to query
 * Configuration.AuthKeys and the internet check, derive Status and initialise module access, then
 * sets label texts and button visibility from that Status. CheckInternet is a static genuineness
 * check run through MetaData.InternetAction; it raises ConnectionStatusChanged and records the
 * last result. The key button opens RegistrationKey in a modal form, and the label hyperlink
 * starts the registration URL from settings.
 */
using DaltaVio;
using DaltaVio.DX;
using DaltaVio.DX.Controls.DXLayout;
using DaltaVio.DX.Forms;
using DaltaVio.DX.Helpers;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using tornevo.Core;
using tornevo.Core.API.Utils;
using tornevo.Core.Registration;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Tlk.API.Licensing;
using Tlk.API.Utils;
using wyDay.TurboActivate;

namespace DaltaVio
{
    public partial class RegistrationPanel : DevExpress.XtraEditors.XtraUserControl, INotifyPropertyChanged
    {

        /// <summary>
        /// Static, so subscribers hear every panel's checks; the sender is the InternetResult
        /// value, not a panel.
        /// </summary>
        public static event EventHandler ConnectionStatusChanged;

        public MetaData Metadata { get; set; }

        private int originalHeight;
        public bool IsActivated { get; private set; }
        public uint TrialDaysRemaining { get; private set; }
        /// <summary>
        /// Backed by the shared UserRegInfo.Status; the setter raises PropertyChanged only when the
        /// stored value actually changes.
        /// </summary>
        public StatusEnum Status
        {
            get
            {
                return UserRegInfo.Status;
            }
            private set
            {
                if (UserRegInfo.Status != value) { UserRegInfo.Status = value; OnPropertyChanged("PersonName"); }
                else
                    UserRegInfo.Status = value;
            }
        }
        /// <summary>
        /// Static and set only on the activated path when UserRegInfo.Expires is not
        /// DateTime.MinValue; otherwise the previous value stays.
        /// </summary>
        public static DateTime Expires { get; private set; }

        
        public RegistrationPanel()
        { 
            InitializeComponent(); 
            IsActivated = false;
            TrialDaysRemaining = 0;
            this.BackColor = System.Drawing.Color.Transparent;
            // Captured after InitializeComponent so ShowRegistration can restore this height on
            // every call.
            originalHeight = this.Height; 
        }

        /// <summary>
        /// HandleActivation runs first so that Status and TrialDaysRemaining are current; the
        /// button's text, color and Enabled state are reset on each call before the status branches
        /// run.
        /// </summary>
        public void ShowRegistration()
        {
            this.HandleActivation();
            enterkey_button.Enabled = true;
            this.Height = originalHeight;
            enterkey_button.Text = Resource1.Enter_key;
            enterkey_button.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Danger;
            enterkey_button.Appearance.Options.UseBackColor = true;
            registration_label2.Text = Resource1.You_can_register_online_and_then_submit_your_key_to_activate_the_full_version;
            if (this.Status == StatusEnum.NOT_ACTIVATED || this.Status == StatusEnum.BLOCKED)
            {
                // Example: NOT_ACTIVATED with 12 days left shows the countdown in neutral color;
                // NOT_ACTIVATED with 0 days, or BLOCKED, shows the expired text in red.
                if (this.Status == StatusEnum.NOT_ACTIVATED && TrialDaysRemaining > 0)
                    registration_label1.Text = EditorHelper.HTMLText(false, String.Format(Resource1.Your_trial_version_expires_in_days, TrialDaysRemaining), EditorHelper.ColorEnum.Neutral, true, false, 10, false);
                else
                    registration_label1.Text = EditorHelper.HTMLText(false, tornevo.Core.Misc.ToUpper2(Resource1.Your_trial_version_has_been_expired), EditorHelper.ColorEnum.Red, true, false, 10, false);
            }
            else
            {
                // ACTIVE shows the expiry date as dd/MM/yyyy in orange; every other status
                // reaching this branch, such as EXPIRED, shows the installation name and the date
                // in red, and both hide the key button.
                if (this.Status == StatusEnum.ACTIVE)
                {
                    registration_label1.Text = EditorHelper.HTMLText(false, String.Format(tornevo.Core.Misc.ToUpper2(Resource1.You_can_use_the_full_version_until), Expires.ToString("dd/MM/yyyy")), EditorHelper.ColorEnum.Orange, true, true, 8, false);
                }
                else
                {
                    registration_label1.Text = EditorHelper.HTMLText(false, String.Format(tornevo.Core.Misc.ToUpper2(Resource1.Your_registration_has_been_expired_since), UserRegInfo.InstallationName, Expires.ToString("dd/MM/yyyy")), EditorHelper.ColorEnum.Red,true,false,10,false);
                }
                registration_label2.Text = Resource1.Update_your_registration;
                enterkey_button.Visible = false;
            }
        }

        public static InternetActionResult CheckInternet(bool? forceinternet)
        {
            InternetActionResult InternetResult = MetaData.InternetAction(_Program.Splash, delegate(object a)
            {
                // InternetError is turned into an InternetException thrown out of the delegate, so
                // no bool is returned for it.
                IsGenuineResult result = Configuration.AuthKeys.IsGenuine();
                if (result == IsGenuineResult.InternetError)
                    throw new InternetException();
                // This result gets one automatic Activate call followed by a single recheck.
                if (result == IsGenuineResult.NotGenuineLockingSoda)
                {
                    Log.WriteLine("AuthKeys: Auto re-activated");
                    Configuration.AuthKeys.Activate();
                    result = Configuration.AuthKeys.IsGenuine();
                }
                // GenuineFeaturesChanged counts as genuine; the delegate returns true only for
                // these two results.
                if (result == IsGenuineResult.Genuine || result == IsGenuineResult.GenuineFeaturesChanged)
                    result = IsGenuineResult.Genuine;

                return (result == IsGenuineResult.Genuine);


            }, text: Resource1.Internet_is_required_to_confirm_your_registration_status, requiresinternet: forceinternet);
            // Raised after every check, whatever the outcome, before the result is stored in
            // Internet.LastInternetResult.
            if (ConnectionStatusChanged != null)
                ConnectionStatusChanged(InternetResult.InternetResult, EventArgs.Empty);
            Internet.LastInternetResult = InternetResult.InternetResult;
            return InternetResult;
        }

        /// <summary>
        /// Proxy setup precedes the checks; in design mode the local AuthKeys queries are skipped
        /// and IsActivated keeps its value.
        /// </summary>
        public void HandleActivation()
        {
            Internet.PreHandleActivation();
            Internet.SetProxy();
            if (!this.DesignMode)
                this.IsActivated = Configuration.AuthKeys.IsActivated();
            var result = Internet.CheckKeyInternet(this.IsActivated, false);


            tornevo.Core.Properties.Settings.Default.Save();

            if (result.InternetResult == InternetResultEnum.Abandoned)
            {
                // Abandoned ends the whole process with exit code 0, so nothing below runs.
                Environment.Exit(0);
            }

            // Activated if the internet check returned true or the local check already said so; a
            // non-bool ActionResult keeps the local answer.
            this.IsActivated = (result.ActionResult is bool && (bool)result.ActionResult) || this.IsActivated;

            if (!this.IsActivated)
            {
                if (!this.DesignMode)
                {
                    try
                    {
                        Configuration.AuthKeys.UseTrial(Tlk.API.Licensing.AuthKeys.trialFlags);
                        this.TrialDaysRemaining = Configuration.AuthKeys.TrialDaysRemaining(Tlk.API.Licensing.AuthKeys.trialFlags);
                    }
                    catch (Exception ex) { Log.Exc(ex); }
                }

                // If UseTrial throws, the error is logged and TrialDaysRemaining keeps its earlier
                // value (0 from the constructor), which yields BLOCKED.
                if (this.TrialDaysRemaining > 0)
                    this.Status = StatusEnum.NOT_ACTIVATED;
                else
                    this.Status = StatusEnum.BLOCKED;

                tornevo.Core.ModulesAccess.Init(null, true);
            }
            else
            {
                var expire = UserRegInfo.Expires;

                // With MinValue neither Expires nor Status is changed here.
                if (expire != DateTime.MinValue)
                {
                    Expires = expire;

                    // DebugExpired forces EXPIRED; otherwise the status is EXPIRED only when
                    // Configuration.Now is later than Expires.
                    if (Configuration.DebugExpired || Configuration.Now.CompareTo(Expires) > 0)
                    {
                        this.Status = StatusEnum.EXPIRED;
                    }
                    else
                    {
                        this.Status = StatusEnum.ACTIVE;
                    }
                }
                // The activated path initialises module access from UserRegInfo.Mods, while the
                // unactivated path passes null and true.
                tornevo.Core.ModulesAccess.Init(UserRegInfo.Mods, false);
            }

        }

        private void RegistrationPanel_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                MetaData.DoSimpleButton(this.enterkey_button);
                this.ShowRegistration();
            }

        }

        private void enterkey_button_Click(object sender, EventArgs e)
        {
            using (MySimpleForm f1 = MetaData.CreateModalForm(Metadata))
            {
                // Falls back to this panel's own form when no top form is found, and TopMost is
                // copied so the modal is not hidden behind its owner.
                var topform = FormUtils.GetTopForm() ?? FindForm();
                f1.Owner = topform;
                if (topform.TopMost) f1.TopMost = true;
                f1.FormBorderStyle = FormBorderStyle.FixedSingle;
                f1.Text = Resource1.Activate_Registration_Key;

                // The using block disposes the modal form once this call returns.
                MetaData.OpenUserControlInModal(typeof(RegistrationKey), f1.MyPanel, null, f1, this);
            }
        }

        #region "INotifyPropertyChanged"

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(String name)
        {
            // The handler is copied to a local before the null check so an unsubscribe between
            // check and call cannot leave it null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }


        #endregion

        private void registration_label2_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            ProcessUtils.StartProcess(tornevo.Core.Properties.Settings.Default.REGISTER_URL);
        }
    }
}
