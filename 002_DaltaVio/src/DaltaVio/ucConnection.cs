/*
 * A button that reports internet connectivity and opens the connection settings dialog when
 * clicked. UpdateStatus sets the button's text or visibility from either a forced status or a live
 * check. It is called after the settings dialog closes and whenever RegistrationPanel raises
 * ConnectionStatusChanged. In trial mode the button shows its settings label and its visibility is
 * left alone.
 */
using DaltaVio.DX.Forms;
using DaltaVio.Mod.Registration;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using tornevo.Core;
using tornevo.Core.Registration;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DaltaVio
{
    public partial class ucConnection : SimpleButton
    {
        public ucConnection()
        {
            RegistrationPanel.ConnectionStatusChanged += new System.EventHandler(RegistrationPanel_ConnectionStatusChanged);
            this.Click += new System.EventHandler(ucConnection_Click);
        }

        public bool HideConnected { get; set; }

        public void UpdateStatus(bool? forcestatus = null)
        {
            // The whole update runs as one delegate inside MetaData.SafeControlInvoke, so the
            // caller's thread does not touch the button directly.
            MetaData.SafeControlInvoke(this, new MethodInvoker(() =>
            {
                if (UserRegInfo.IsTrial())
                {
                    this.Text = Resource1.ConnectionSettings;
                }
                else
                {
                    bool result = false;
                    // A forced status skips both the internet check and Internet.SetProxy and uses
                    // the supplied value as is.
                    if (forcestatus != null)
                    {
                        result = forcestatus.Value;
                        if (result && HideConnected)
                        {
                            this.Visible = false;
                        }
                        else if (!this.Visible)
                        {
                            this.Visible = true;
                        }
                        ucProxy.AvailableConnectionLabel(forcestatus.Value, null, this, null);
                    }
                    else
                    {
                        // Every result other than Bad counts as connected, so an unknown or
                        // partial result still hides the button.
                        result = RegistrationPanel.CheckInternet(false).InternetResult != InternetResultEnum.Bad;
                        if (result && HideConnected)
                        {
                            this.Visible = false;
                        }
                        else if (!this.Visible)
                        {
                            this.Visible = true;
                        }


                        tornevo.Core.Registration.Internet.SetProxy();
                        ucProxy.AvailableConnectionLabel(result, null, this, null);
                    }


                    // This assignment decides the final visibility whatever the earlier branches
                    // set. For example, result true with HideConnected false still ends with
                    // Visible false.
                    this.Visible = !result;
                }
            }));
        }


        private void ucConnection_Click(object sender, EventArgs e)
        {

            using (XtraForm form = new XtraForm())
            {
                form.FormBorderStyle = FormBorderStyle.FixedToolWindow;


                ucProxy usercontrol = new ucProxy();
                form.Controls.Add(usercontrol);
                form.Size = new Size(usercontrol.Size.Width, usercontrol.Size.Height + 40);
                form.StartPosition = _Program.Global_StartPosition;
                form.Text = Resource1.ConnectionSettings;

                // The dialog is owned by the topmost form if one is found, otherwise by this
                // button.
                form.ShowDialog((IWin32Window)FormUtils.GetTopForm() ?? this);
            }
            
            // Runs after the dialog closes with no forced status, so a fresh check picks up any
            // changed proxy settings.
            UpdateStatus();
        }

        private void ucConnection_Load(object sender, System.EventArgs e)
        {
            if (!this.DesignMode)
            {
                this.AllowHtmlDraw = DefaultBoolean.False;
            }
        }

        private void RegistrationPanel_ConnectionStatusChanged(object sender, System.EventArgs e)
        {
            // Acts only when the sender is a boxed InternetResultEnum. Only Good maps to true,
            // whereas the live check in UpdateStatus treats everything except Bad as connected.
            if (sender is InternetResultEnum)
            {
                InternetResultEnum status = default(InternetResultEnum);
                Enum.TryParse<InternetResultEnum>(sender.ToString(), out status);

                bool result = status == InternetResultEnum.Good;
                this.UpdateStatus(result);
            }
        }
    }
}
