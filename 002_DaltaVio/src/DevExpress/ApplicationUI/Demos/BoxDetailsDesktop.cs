/*
 * Lets the user choose a signing-box model and connection type, switch box use on or off, view the
 * box details and request Z reports. The constructor trims the model choices to the configured
 * box, seeds the editors, subscribes to the static SignBox connection events and draws the initial
 * state. Connection events and the toggle reach the UI through Invoke on the main form, where
 * EnabledBoxGroup, EnableRadioGroup, RefreshUIDetails and RefreshStatusText rebuild the groups and
 * the caption from SignBox.ActiveSignBox and SignBox.BoxDetails. The radio and IP handlers write
 * the user's choices straight into the shared SignBox.BoxDetails. Z reports are built in
 * createZ_Click and run through the main form's InvokeBoxCommandT.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Converter;
using DevExpress.XtraLayout.Utils;
using DaltaVio;
using tornevo.Core;
using tornevo.Core.DataTypes.Utilities;
using DialogType = tornevo.Core.DialogType;
using tornevo.Core.ORM.Model;
using tornevo.Core.Registration;
using tornevo.Core.SignBox;
using alneria.ORM.Model;
using tornevo.Core.SignBox.AlgoBox;
using DevExpress.XtraEditors.Mask;
using tornevo.Core.SignBox.ESDProt;
using DevExpress.XtraBars;
using DaltaVio.DX.Controls.DXLayout;
using DaltaVio.Mod.Registration;
using tornevo.Core.API;
using tornevo.Core.Properties;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010.Views.Widget;
using tornevo.Core.API.Utils;

namespace DevExpress.ApplicationUI.Demos
{
    public partial class BoxDetailsDesktop : MyUserControl
    {

        /// <summary>
        /// Read once, when the control is created. Later edits through autoconnect_ce go only to
        /// the settings store, so this field keeps the startup value that tsBox_EditValueChanged
        /// and ZReport_Load test.
        /// </summary>
        bool autoconnect_onstartup = tornevo.Core.Properties.Settings.Default.SIGNBOX_AUTOCONNECT_ONSTARTUP;
        /// <summary>
        /// The order matters here. Controls must exist before they are pruned, Metadata must exist
        /// before any radio handler calls it, and the box events are attached before the groups are
        /// first drawn.
        /// </summary>
        public BoxDetailsDesktop()
        {
            InitializeComponent();
            // Any SIGNBOX value other than "AlgoBox" makes desc_boxmodel use the RBSBox
            // description.
            var is_rbsbox = tornevo.Core.Configuration.SIGNBOX == "RBSBox";
            var is_algobox = tornevo.Core.Configuration.SIGNBOX == "AlgoBox";
            var desc_boxmodel = is_algobox ? AlgoBox.Description : RBSBox.Description;

            // The simulation entry is dropped by its description in every case. Index 0 is then
            // treated as AlgoBox and index 1 as RBSBox, the same mapping that RefreshUIDetails and
            // radioGroup1_SelectedIndexChanged use.
            this.radio_model.Properties.Items.Remove(this.radio_model.Properties.Items.FirstOrDefault(p => p.Description == "Simulation Box"));
            if (!is_rbsbox)
            {
                // SelectedIndex is set before the other model is removed, so it still counts
                // against the two-item list. Setting it can run radioGroup1_SelectedIndexChanged,
                // which writes box_model into SignBox.BoxDetails.
                this.radio_model.SelectedIndex = 0;
                this.radio_model.Properties.Items.Remove(this.radio_model.Properties.Items.FirstOrDefault(p => p.Description == RBSBox.Description));
            }
            if (!is_algobox)
            {
                this.radio_model.SelectedIndex = 1;
                this.radio_model.Properties.Items.Remove(this.radio_model.Properties.Items.FirstOrDefault(p => p.Description == AlgoBox.Description));
            }
            // Tag holds the base caption of the connection group. The active model is appended in
            // brackets after two spaces.
            this.lci_connection.Text = this.lci_connection.Tag + "  [" + desc_boxmodel + "]";
            tornevo.Core.Log.WriteLineDebug("Enabled signbox: " + (tornevo.Core.Configuration.SIGNBOX ?? "??"));
            // When only one model is left there is nothing to choose, so the chooser row is
            // hidden.
            if (this.radio_model.Properties.Items.Count == 1)
            {
                this.lci_model.Visibility = LayoutVisibility.Never;
            }

            // Collapsing or expanding lcg_content resizes the host widget document through
            // ToggleDocumentSize.
            this.tableLayoutPanel1ConvertedLayout.GroupExpandChanged += TableLayoutPanel1ConvertedLayout_GroupExpandChanged;

            // The number editors start at the int value 1. createZ_Click later casts EditValue
            // straight to int.
            this.numberZStartTextEdit.EditValue = 1;
            this.numberZEndTextEdit.EditValue = 1;

            this.DateZStartDateEdit.EditValue = tornevo.Core.Configuration.Now;
            this.DateZEndDateEdit.EditValue = tornevo.Core.Configuration.Now;

            // This must be created before the radio handlers below are attached, because
            // radio_CheckedChanged calls Metadata.
            Metadata = new MetaData(this, _Program.mainFormNew);

            // The three CheckEdits share RadioGroupIndex 0, so they act as one radio group, and
            // one handler serves all of them.
            this.lastzradio.CheckedChanged += this.radio_CheckedChanged;
            this.numberzradio.CheckedChanged += this.radio_CheckedChanged;
            this.datezradio.CheckedChanged += this.radio_CheckedChanged;

            // Trial registrations cannot switch box use on or off.
            this.tsBox.Enabled = !UserRegInfo.IsTrial();
                
            // The handler is attached before IsOn is set further down, so that assignment runs
            // tsBox_EditValueChanged when it changes the value.
            this.tsBox.EditValueChanged += this.tsBox_EditValueChanged;

            // Checked is set before the handler is attached, so loading the stored value does not
            // write it straight back to settings.
            this.autoconnect_ce.Checked = autoconnect_onstartup;
            this.autoconnect_ce.EditValueChanged += autoconnect_ce_EditValueChanged;

            // Without autoconnect, each start clears opt_boxrequired and saves it. A connection
            // then needs the user to turn tsBox on.
            if (!autoconnect_onstartup)
            {
                this.tsBox.IsOn = false;
                var v = Configuration.options;
                v.opt_boxrequired = false;
                v.Save();
                Configuration.options = v;
            }

            // Removing the handler before adding it keeps a second subscription off these static
            // events for this instance.
            SignBox.ConnectionAttempted -= SignBox_ConnectionAttempted;
            SignBox.ConnectionAttempted += SignBox_ConnectionAttempted;
           
            SignBox.ConnectionAttempting -= SignBox_ConnectionAttempting;
            SignBox.ConnectionAttempting += SignBox_ConnectionAttempting;

            
            // Box groups and Z options start disabled. SignBox_ConnectionAttempted turns them on
            // once an attempt reports.
            EnabledBoxGroup(false);
            this.lastzradio.Enabled = this.numberzradio.Enabled = false;

            // The two check items share GroupIndex 2. Their CheckedChanged handlers also save the
            // setting and copy the caption and image onto ddb_createZ, so this step also sets the
            // button face.
            if (Settings.Default.SIGNBOX_SENDFILES)
            {
                this.bbiSendFiles.Checked = true;
                this.bbiDontSendFiles.Checked = false;
            }
            else
            {
                this.bbiSendFiles.Checked = false;
                this.bbiDontSendFiles.Checked = true;
            }

            // The drop-down button's own click starts a Z report. Its arrow opens popupMenu1 to
            // choose whether files are sent.
            this.ddb_createZ.Click -= createZ_Click;
            this.ddb_createZ.Click += createZ_Click;

            // The initial state is drawn first, and only then is modification tracking turned off.
            // Setup changes are therefore not counted as user edits.
            RefreshUIDetails();
            RefreshStatusText(false);
            Metadata.SetModifyDisabled();
        }
       

        /// <summary>
        /// Mirrors the shared SignBox.BoxDetails into the connection controls. When BoxDetails is
        /// null, only the details caption image is cleared. Setting radio_model and radio_conntype
        /// here runs their SelectedIndexChanged handlers, which write back into BoxDetails. A USB
        /// type (index 1) clears te_ip and box_hostip.
        /// </summary>
        void RefreshUIDetails()
        {
            tornevo.Core.ORM.Model.BoxDetails details = SignBox.BoxDetails;
            this.lcg_details.CaptionImageOptions.ImageUri = null;
            if (details != null)
            {
                if (details.IsEthernetIP)
                    this.te_ip.EditValue = details.port_ip;

                if (details.box_model == "AlgoBox")
                {
                    this.radio_model.SelectedIndex = 0;
                    EnableControls("AlgoBox");
                }
                else if (details.box_model == "RBSBox")
                {
                    this.radio_model.SelectedIndex = 1;
                    EnableControls("RBSBox");
                }
                else if (details.box_model == SimBox.Name)
                {
                    this.radio_model.SelectedIndex = 2;
                    EnableControls(SimBox.Name);
                }

                // Any connection type other than USB, including an undecided one, selects index 0,
                // the Ethernet item.
                var type = details.DecideConnectionType();
                if (type == ConnectionTypeEnum.USB)
                    this.radio_conntype.SelectedIndex = 1;
                else
                    this.radio_conntype.SelectedIndex = 0;

                // Serial number and backup folder are shown only while the active box reports
                // CONNECTED. Otherwise both are blanked.
                if (SignBox.ActiveSignBox != null && SignBox.ActiveSignBox.BoxStatus == BoxStatusEnum.CONNECTED)
                {
                    this.te_folderbackup.Text = SignBox.ActiveSignBox.BoxBackupFiles;
                    this.te_serialno.Text = SignBox.ActiveSignBox.SerialNo;
                }
                else
                {
                    this.te_folderbackup.Text = "";
                    this.te_serialno.Text = "";
                }

                // A disconnected box with error number -998 and error text brings the app window
                // forward and shows that text as a warning.
                if (SignBox.ActiveSignBox != null && SignBox.ActiveSignBox.BoxStatus == BoxStatusEnum.DISCONNECTED && SignBox.ActiveSignBox.BoxErrorWarningNumber == -998 && !string.IsNullOrWhiteSpace(SignBox.ActiveSignBox.BoxError))
                {
                    Configuration.Out.RestoreApp();
                    Configuration.Out.ShowWarning(SignBox.ActiveSignBox.BoxError);
                }

                // The details memo has three outcomes. A clean connection not in popup mode shows
                // it with the "change" caption. Any other state hides it. A box warning overrides
                // both: it shows the memo with an error icon and the warning text.
                string boxdetailswarning = null;
                if (SignBox.ActiveSignBox != null && SignBox.ActiveSignBox.BoxStatus == BoxStatusEnum.CONNECTED && !string.IsNullOrWhiteSpace(SignBox.ActiveSignBox.BoxWarning))
                {
                    boxdetailswarning = SignBox.ActiveSignBox.BoxWarning;
                }

                if (SignBox.ActiveSignBox != null && SignBox.ActiveSignBox.BoxStatus == BoxStatusEnum.CONNECTED && boxdetailswarning == null && !SignBox.ActiveSignBox.DetailsOnPopup)
                {
                    this.BoxDetailsButton.Text = DaltaVio.Resource1.BoxDetailsButton_Change;
                    this.lci_details.Visibility = LayoutVisibility.Always;
                }
                else
                {
                    this.BoxDetailsButton.Text = DaltaVio.Resource1.BoxDetailsButton_ShowChange;
                    this.lci_details.Visibility = LayoutVisibility.Never;
                }
                if (boxdetailswarning != null)
                {
                    this.lci_details.Visibility = LayoutVisibility.Always;
                    this.lcg_details.CaptionImageOptions.ImageUri = ImageUriUtils.ImageUri_16[DialogType.Error];
                    BoxDetailsMemoEdit.Text = boxdetailswarning;
                }
            }
          

        }

        void RefreshStatusText(bool attemptingtoconnect)
        {
            var tokens = new List<string>();
            string token0 = null;
            string model = null;
            string serialno_or_empty = null;
            string hostip_or_empty = null;
            string imageuri = null;
            string warning = null;

            // When disconnected and not attempting, model, serial and host stay null, so they add
            // no tokens.
            if (!attemptingtoconnect && SignBox.Status == BoxStatusEnum.DISCONNECTED)
                token0 = tornevo.Core.API.Resource1.SignBox_Status_NotConnected;
            else
            {
                if (attemptingtoconnect)
                    token0 = tornevo.Core.API.Resource1.SignBox_Status_ConnectionAttempting;
                else if (SignBox.Status == BoxStatusEnum.CONNECTED)
                {
                    // A box warning on a connected box swaps the green apply icon for the error
                    // icon.
                    if (!string.IsNullOrWhiteSpace(SignBox.ActiveSignBox.BoxWarning))
                        warning = SignBox.ActiveSignBox.BoxWarning;

                    token0 = tornevo.Core.API.Resource1.SignBox_Status_Connected;
                    if (warning == null)
                        imageuri = "Apply;Size16x16;Office2013";
                    else
                        imageuri = ImageUriUtils.ImageUri_16[DialogType.Error];
                }

                // While attempting, the search icon wins over any icon chosen above, and the
                // serial is left blank.
                if (attemptingtoconnect)
                {
                    imageuri = "find;Size16x16;Office2013";
                }

                model = SignBox.BoxDetails.box_model;
                serialno_or_empty = attemptingtoconnect ? "" : SignBox.BoxDetails.box_serialno;
                // USB port names are upper-cased. An undecided type shows "COM" only when
                // useserialconnection is set. Otherwise no host token is added.
                switch (SignBox.BoxDetails.DecideConnectionType())
                {
                case ConnectionTypeEnum.Ethernet:
                    hostip_or_empty = SignBox.BoxDetails.port_ip;
                    break;
                case ConnectionTypeEnum.USB:
                    hostip_or_empty = SignBox.BoxDetails.port_ip.ToUpper();
                    break;
                case null:
                    if (SignBox.BoxDetails.useserialconnection)
                        hostip_or_empty = "COM";
                    break;
                }

            }

            if (!string.IsNullOrWhiteSpace(token0))
                tokens.Add(token0);


            // A null model plus an empty serial gives " ", and Trim turns that into "", so no bold
            // token is added.
            string modelandserial = (model + " " + serialno_or_empty).Trim();
            if (!string.IsNullOrWhiteSpace(modelandserial))
                tokens.Add("<b>" + modelandserial + "</b>");
            if (!string.IsNullOrWhiteSpace(hostip_or_empty))
                tokens.Add("[" + hostip_or_empty + "]");
        

            // Callers include connection events, so the caption change is marshalled to the main
            // form's thread.
            MethodInvoker invoker = new MethodInvoker(() =>
            {
                this.lcg_content.Text = string.Join(" ", tokens);
                this.lcg_content.CaptionImageOptions.ImageUri = imageuri;
            });
            _Program.mainFormNew.Invoke(invoker);

        }

        /// <summary>
        /// Shows the attempting caption and disables the box groups on the UI thread while a
        /// connection is tried.
        /// </summary>
        void SignBox_ConnectionAttempting(object sender, EventArgs e)
        {
            RefreshStatusText(true);

            MethodInvoker invoker = new MethodInvoker(() =>
            {
                EnabledBoxGroup(false);
            });
            _Program.mainFormNew.Invoke(invoker);
        }

        /// <summary>
        /// This saves the choice for the next start only. autoconnect_onstartup keeps the value
        /// read at construction.
        /// </summary>
        void autoconnect_ce_EditValueChanged(object sender, EventArgs e)
        {
            Settings.Default.SIGNBOX_AUTOCONNECT_ONSTARTUP = autoconnect_ce.Checked;
            Settings.Default.Save();
        }

        /// <summary>
        /// Only lcg_content drives the host size. Other groups expanding or collapsing are ignored.
        /// </summary>
        void TableLayoutPanel1ConvertedLayout_GroupExpandChanged(object sender, LayoutGroupEventArgs e)
        {
            if (e.Group.Name.Equals("lcg_content"))
            {
                if (!e.Group.Expanded)
                {
                    ToggleDocumentSize(true);
          
                }
                else
                {
                    ToggleDocumentSize(false);
                }
            }
        }


        /// <summary>
        /// Requires Parent to be a WidgetContainer. A collapsed panel is 120 high. An expanded one
        /// is 430 for an RBSBox and 460 otherwise. LayoutChanged applies the new height.
        /// </summary>
        private void ToggleDocumentSize(bool close)
        {
            Document document = (Parent as WidgetContainer).Document;
            if (close)
            {
                document.Height = 120;
            }
            else
            {
                if (SignBox.BoxDetails != null && SignBox.BoxDetails.box_model == "RBSBox")
                    document.Height = 430;
                else
                    document.Height = 460;

                
            }
            document.LayoutChanged();
        }

        /// <summary>
        /// After the IP check passes, any running box is asked to stop, and the main form's
        /// EnableSignBox(true) is called with the settings now held in BoxDetails.
        /// </summary>
        void sb_discover_Click(object sender, EventArgs e)
        {
            if (ValidateControls())
            {
                if (tornevo.Core.SignBox.SignBox.ActiveSignBox != null)
                    tornevo.Core.SignBox.SignBox.ActiveSignBox.RequestStop();
                _Program.mainFormNew.EnableSignBox(true);

            }
        }

        /// <summary>
        /// Only the Ethernet choice (index 0) needs an address. A blank or non-string te_ip sets
        /// the editor's error text and returns false. Any other case clears the error text.
        /// </summary>
        bool ValidateControls()
        {
            bool valid = true;

            if (this.radio_conntype.SelectedIndex == 0 && string.IsNullOrWhiteSpace(this.te_ip.EditValue as string))
            {
                this.te_ip.ErrorText = tornevo.Core.API.Resource1.SIGNBOX_ETHERNET_IP_EMPTY;
                valid = false;
            }
            else
            {
                this.te_ip.ErrorText = null;
            }

            return valid;
        }

        /// <summary>
        /// On: unless autoconnect was set at startup and the box is already required, it calls
        /// EnableSignBox(true). It then sleeps 2 seconds at a time on the calling thread until
        /// ActiveSignBox exists or DllInstalled is false. Either way it saves opt_boxrequired =
        /// true and enables the groups. Off: it queues the disable work on _Program.mainForm and
        /// saves opt_boxrequired = false.
        /// </summary>
        void tsBox_EditValueChanged(object sender, EventArgs e)
        {

            var options = tornevo.Core.Configuration.options;

            if (this.tsBox.IsOn)
            {

                // Both flags are true in the state where ZReport_Load copies opt_boxrequired into
                // IsOn, so in that state this step does not call EnableSignBox again.
                if (!autoconnect_onstartup || !options.opt_boxrequired)
                {
                    if (_Program.mainFormNew != null)
                    {
                        _Program.mainFormNew.EnableSignBox(true);
                        while (SignBox.ActiveSignBox == null)
                        {
                            System.Threading.Thread.Sleep(2000);
                            if (SignBox.DllInstalled == false) break;
                        }
                      
                    }

                }
                options.opt_boxrequired = true;
                options.Save();
                Configuration.options = options;
                MethodInvoker invoker = new MethodInvoker(() => EnabledBoxGroup(true));
                _Program.mainFormNew.Invoke(invoker);
                return;

            }
            else
            {
                if (!autoconnect_onstartup || options.opt_boxrequired)
                {
                    if (_Program.mainFormNew != null)
                    {
                        MethodInvoker invoker = new MethodInvoker(() =>
                        {
                            _Program.mainFormNew.EnableSignBox(false);

                            EnabledBoxGroup(false);
                            EnableRadioGroup(false);
                            RefreshStatusText(false);
                        });
                        // BeginInvoke only queues this work. The EnabledBoxGroup(false) call just
                        // below can therefore run before it.
                        _Program.mainForm.BeginInvoke(invoker);
                    }
                        

                }
                options.opt_boxrequired = false;
                options.Save();
                Configuration.options = options;
                MethodInvoker invoker2 = new MethodInvoker(() => EnabledBoxGroup(false));
                _Program.mainFormNew.Invoke(invoker2);
                return;
            }

        
           
        }

        /// <summary>
        /// Runs after each connection attempt. On the UI thread it re-enables the groups, then
        /// refreshes the details and the caption. If the attempt says the box needs activation, it
        /// asks for a key. The password field of the dialog, Item2, becomes the activation key. A
        /// cancel or a blank entry leaves the box unchanged.
        /// </summary>
        void SignBox_ConnectionAttempted(object sender, BoxAttempt e)
        {
            MethodInvoker invoker = new MethodInvoker(() =>
            {
                EnabledBoxGroup(true);
                EnableRadioGroup();
                RefreshUIDetails();
                RefreshStatusText(false);

                
                if (e != null)
                {
                    if (e.NeedsActivation)
                    {
                        if (SignBox.ActiveSignBox != null)
                        {
                            string serial = SignBox.ActiveSignBox.SerialNo;
                            Tuple<string, string> tuple = AskSerialBoxKey(_Program.mainFormNew, serial);
                            if (tuple != null && !string.IsNullOrWhiteSpace(tuple.Item2))
                            {
                                SignBox.ActiveSignBox.SetActivationKey(tuple.Item2);
                            }
                        }
                    }

                }
            });
            _Program.mainFormNew.Invoke(invoker);

        }



        /// <summary>
        /// A null argument or true allows enabling, and false forces the Z choices off. For
        /// example, a null argument with a non-trial, CONNECTED box enables the last and number
        /// choices and ddb_createZ. The range editors follow the check state of their own choice,
        /// not the box state.
        /// </summary>
        void EnableRadioGroup(bool? enabletoo=null)
        {
            this.lastzradio.Enabled = this.numberzradio.Enabled = this.ddb_createZ.Enabled = (enabletoo == null || enabletoo.Value) && !UserRegInfo.IsTrial() && SignBox.ActiveSignBox != null && SignBox.ActiveSignBox.BoxStatus == BoxStatusEnum.CONNECTED;
            this.numberZStartTextEdit.Enabled = this.numberzradio.Checked;
            this.numberZEndTextEdit.Enabled = this.numberzradio.Checked;
            this.DateZStartDateEdit.Enabled = this.datezradio.Checked;
            this.DateZEndDateEdit.Enabled = this.datezradio.Checked;
        }

        /// <summary>
        /// Recomputes which range editors are usable whenever any of the three Z choices changes.
        /// </summary>
        void radio_CheckedChanged(object sender, EventArgs e)
        {
            EnableRadioGroup();
            Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_NO);
        }

        /// <summary>
        /// Collapsing lcg_content here raises GroupExpandChanged, which shrinks the host document
        /// to 120. The "last" choice starts checked. With autoconnect, IsOn takes the stored
        /// requirement, and that assignment runs tsBox_EditValueChanged.
        /// </summary>
        private void ZReport_Load(object sender, EventArgs e)
        {
            Visible = true;
            this.lcg_content.Expanded = false;
            this.lastzradio.Checked = true;

            OptionsBase options = Configuration.options;
            if (autoconnect_onstartup)
                tsBox.IsOn = options.opt_boxrequired;
            Configuration.Out.RestoreApp();
        }


        /// <summary>
        /// Only a single click starts a Z report. Other click counts do nothing.
        /// </summary>
        private void submitZButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks == 1)
                createZ_Click(sender, EventArgs.Empty);
            else
            {
                
            }
            
        }

        /// <summary>
        /// Needs a box that is not null or DISCONNECTED. With the "last" choice checked, zreport
        /// stays null and MakeZReport gets null. Number and date choices cast the editor values to
        /// int and DateTime. The button stays disabled while the command runs.
        /// </summary>
        private void createZ_Click(object sender, EventArgs e)
        {

            if (!CheckConnection()) return;
            
            this.ddb_createZ.Enabled = false;

            ZRequest zreport = null;

            if (this.numberzradio.Checked)
            {

                zreport = new ZRequest
                {
                    NumberStart = (int)this.numberZStartTextEdit.EditValue,
                    NumberEnd = (int)this.numberZEndTextEdit.EditValue,
                };

            }
            else if (this.datezradio.Checked)
            {
                zreport = new ZRequest
                {
                    DateStart = (DateTime)this.DateZStartDateEdit.EditValue,
                    DateEnd = (DateTime)this.DateZEndDateEdit.EditValue,
                };
            }
            // SendFiles is static on ZRequest, not set on this request. It is read again below and
            // inside the box command.
            if (this.bbiSendFiles.Checked)
                ZRequest.SendFiles = true;
            else
                ZRequest.SendFiles = false;

            Result<string> result = _Program.mainFormNew.InvokeBoxCommandT<string>(x =>
            {
                Result<string> r = new Result<string>();
                // With files to send, a box that wants the ministry key prompts for it first. A
                // cancel returns the merged errors without making the report.
                if (SignBox.ActiveSignBox != null  && SignBox.ActiveSignBox.PromptForMinistryKey)
                {
                    if (ZRequest.SendFiles)
                    {
                        Result res = AskEASKEY();
                        if (!res.Finished)
                        {
                            r.MergeItems(res);
                            return r;
                        }
                    }
                    
                }
                 r = SignBox.ActiveSignBox.MakeZReport(zreport);
                 return r;
                
            });
            // The window is restored before the outcome is shown. The success text gains an upload
            // line only when files were sent.
            Configuration.Out.RestoreApp();
            if (!result.Finished)
            {
                Configuration.Out.ShowError(result.GetFirstError.Message);
            }
            else
            {
                string msg = tornevo.Core.API.Resource1.SignBox_ZReportCompleted;
                if (ZRequest.SendFiles)
                    msg += CommonAPI.NEWLINE + tornevo.Core.API.Resource1.SignBox_Common_UploadSuccess;
                
                Configuration.Out.ShowSuccess(msg);
            }

            this.ddb_createZ.Enabled = true;
        }

        /// <summary>
        /// Always shows the dialog, because tryauto is false. The password field of the dialog
        /// becomes the ministry key. A cancel or blank password adds an error, and createZ_Click
        /// stops on that unfinished result.
        /// </summary>
        Result AskEASKEY()
        {
            Result res = new Result();
            string serial = SignBox.ActiveSignBox.SerialNo;
            bool tryauto = false;
            var tuple = AskEASKEY(tryauto, _Program.mainFormNew, serial);
            if (tuple != null && !String.IsNullOrWhiteSpace(tuple.Item2))
            {
                SignBox.ActiveSignBox.SetMinistryKey(tuple.Item2);
            }
            else
            {
                res.AddError("Cancel by user");
            }
            return res;
        }


        /// <summary>
        /// The box groups are fully enabled only for a non-trial user with a CONNECTED box, no box
        /// warning and enabletoo set. In that case the Z group opens, connection settings collapse
        /// and details are fetched. The details group is expanded only when the fetched text is
        /// empty. Otherwise the connection settings are opened for editing.
        /// </summary>
        void EnabledBoxGroup(bool enabletoo)
        {
            if (!UserRegInfo.IsTrial() && enabletoo && SignBox.ActiveSignBox != null && SignBox.ActiveSignBox.BoxStatus == BoxStatusEnum.CONNECTED && string.IsNullOrWhiteSpace(SignBox.ActiveSignBox.BoxWarning))
            {
                this.lcg_zreport.Enabled = true;
                this.lcg_zreport.Expanded = true;
                this.lci_connection.Expanded = false;
                this.lcg_details.Enabled = true;
                this.lcg_details.ExpandButtonVisible = true;
                this.BoxDetailsButton.Enabled = true;
                tornevo.Core.API.Result<string> result = tornevo.Core.SignBox.SignBox.ActiveSignBox.GetDetails(false);
                if (string.IsNullOrWhiteSpace(result.Object))
                {
                    this.lcg_details.Expanded = true;
                }
                else
                {
                    this.lcg_details.Expanded = false;
                }
                this.BoxDetailsMemoEdit.Text = result.Object; 

            }
            else
            {
                this.lcg_zreport.Enabled = false;
                this.lcg_zreport.Expanded = false;
                this.lci_connection.Expanded = true;
                this.BoxDetailsButton.Enabled = false;
                this.te_serialno.Text = "";
                this.te_folderbackup.Text = "";
                // A box that is present and not DISCONNECTED keeps the details group usable even
                // though Z reports are off.
                if (SignBox.ActiveSignBox == null || SignBox.ActiveSignBox.BoxStatus == BoxStatusEnum.DISCONNECTED)
                {
                    this.lcg_details.Enabled = false;
                    this.lcg_details.Expanded = false;
                    this.lcg_details.ExpandButtonVisible = false;
                }
                else
                {
                    this.lcg_details.Enabled = true;
                    this.lcg_details.ExpandButtonVisible = true;
                } 
                // A warning on a connected box opens both the details and the content groups so
                // the text is seen. Error number 98 also re-enables the details button.
                if(SignBox.ActiveSignBox == null || string.IsNullOrWhiteSpace(SignBox.ActiveSignBox.BoxWarning))
                {
                    BoxDetailsMemoEdit.Text = "";
                }
                else if (SignBox.ActiveSignBox != null && SignBox.ActiveSignBox.BoxStatus == BoxStatusEnum.CONNECTED && !string.IsNullOrWhiteSpace(SignBox.ActiveSignBox.BoxWarning))
                {
                    this.lcg_details.Expanded = true;
                    this.lcg_content.Expanded = true;
                    if (SignBox.ActiveSignBox.BoxErrorWarningNumber == 98)
                    {
                        this.BoxDetailsButton.Enabled = true;   
                    }
                }
            }
        }

        /// <summary>
        /// In popup mode the box shows its own details window. Otherwise a fixed 580x300 form hosts
        /// the DaltaVio.BoxDetails control. After OpenUserControlInModal returns, the memo is
        /// reloaded from GetDetails(false).
        /// </summary>
        private void BoxDetailsButton_Click(object sender, EventArgs e)
        {
            if (!CheckConnection()) return;

            if (SignBox.ActiveSignBox == null || SignBox.ActiveSignBox.DetailsOnPopup)
            {
                short r = SignBox.ActiveSignBox.InvokeDetailsPopup();
            }
            else
            {
              

                MySimpleForm form = new MySimpleForm();
                form.Size = new Size(580, 300);
                form.FormBorderStyle = FormBorderStyle.FixedSingle;
                XtraPanel panel99 = new XtraPanel();
                panel99.Dock = DockStyle.Fill;
                form.Controls.Add(panel99);
                form.Text = DaltaVio.Resource1.BoxDetails;
                var ctrl6 = MetaData.OpenUserControlInModal(typeof(DaltaVio.BoxDetails), panel99, null, form);
                var r = form.DialogResult;

                BoxDetailsMemoEdit.Text = SignBox.ActiveSignBox.GetDetails(false).Object;


            }

        }

        /// <summary>
        /// Only a missing box or DISCONNECTED fails. Any other status counts as connected here.
        /// </summary>
        bool CheckConnection()
        {
            if (SignBox.ActiveSignBox == null || SignBox.ActiveSignBox.BoxStatus == BoxStatusEnum.DISCONNECTED)
                return false;
            return true;
        }

        /// <summary>
        /// Each item writes the setting from its own checked state. Both handlers therefore agree
        /// while the two items are opposite, as GroupIndex 2 arranges. The drop-down button takes
        /// the caption and image of the item in the event.
        /// </summary>
        private void bbiSendFiles_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            Settings.Default.SIGNBOX_SENDFILES = this.bbiSendFiles.Checked;
            Settings.Default.Save();
            this.ddb_createZ.Text = e.Item.Caption;
            this.ddb_createZ.ImageOptions.ImageUri = e.Item.ImageOptions.ImageUri;
        }

        private void bbiDontSendFiles_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            Settings.Default.SIGNBOX_SENDFILES = !this.bbiDontSendFiles.Checked;
            Settings.Default.Save();
            this.ddb_createZ.Text = e.Item.Caption;
            ddb_createZ.ImageOptions.ImageUri = e.Item.ImageOptions.ImageUri;
        }


        /// <summary>
        /// Overwrites attempts_signbox.txt in app_dir with the list of hosts tried, then opens the
        /// file with ProcessUtils.StartProcess.
        /// </summary>
        private void sb_attemtpslog_Click(object sender, EventArgs e)
        {
            var fname = System.IO.Path.Combine(Configuration.app_dir, "attempts_signbox.txt");
            System.IO.File.WriteAllText(fname, SignBox.AttemptedHostsTextResult());
            ProcessUtils.StartProcess(fname);
        }

        /// <summary>
        /// A model change resets the connection type to Ethernet (index 0), which can run
        /// radioGroup1_SelectedIndexChanged_1. It then maps the index to a model: 0 is AlgoBox, 1
        /// is RBSBox, 2 is the simulation box.
        /// </summary>
        private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.radio_conntype.SelectedIndex = 0;

            if (this.radio_model.SelectedIndex == 0)
            {
                EnableControls("AlgoBox");
            }
            else if (this.radio_model.SelectedIndex == 1)
            {
                EnableControls("RBSBox");
            }
            else if (this.radio_model.SelectedIndex == 2)
            {
                EnableControls(SimBox.Name);
            }
        }

        /// <summary>
        /// Writes the chosen model into the shared BoxDetails. It enables connection item 0
        /// (Ethernet) and item 1 (USB) from that model's AllowedConnectionTypes. AlgoBox shows the
        /// number-range Z controls and status view. RBSBox hides them. The simulation box changes
        /// only the connection items.
        /// </summary>
        private void EnableControls(string box_model)
        {
            if (box_model == "AlgoBox")
            {
                SignBox.BoxDetails.box_model = "AlgoBox";
                this.radio_conntype.Properties.Items[0].Enabled = AlgoBox.AllowedConnectionTypes.Contains(ConnectionTypeEnum.Ethernet);
                this.radio_conntype.Properties.Items[1].Enabled = AlgoBox.AllowedConnectionTypes.Contains(ConnectionTypeEnum.USB);
                this.sb_zstatusview.Enabled = true;

                MetaData.Visible(tableLayoutPanel1ConvertedLayout, sb_zstatusview, true);

                this.lastzradio.Enabled = true;

                
                this.numberZStartTextEdit.Enabled = true;
                this.numberZEndTextEdit.Enabled = true;
                this.numberzradio.Enabled = true;
                this.lastzradio.GetLayoutItem().Visibility = LayoutVisibility.Always;
                this.numberzradio.GetLayoutItem().Visibility = LayoutVisibility.Always;
                this.numberZStartTextEdit.GetLayoutItem().Visibility = LayoutVisibility.Always;
                this.numberZEndTextEdit.GetLayoutItem().Visibility = LayoutVisibility.Always;
            }
            else if (box_model == "RBSBox")
            {
                SignBox.BoxDetails.box_model = "RBSBox";
                
                this.radio_conntype.Properties.Items[0].Enabled = RBSBox.AllowedConnectionTypes.Contains(ConnectionTypeEnum.Ethernet);
                this.radio_conntype.Properties.Items[1].Enabled = RBSBox.AllowedConnectionTypes.Contains(ConnectionTypeEnum.USB);
                this.sb_zstatusview.Enabled = false;

                MetaData.Hide(tableLayoutPanel1ConvertedLayout, sb_zstatusview, false);
          

                this.lastzradio.Enabled = true;
                this.numberZStartTextEdit.Enabled = false;
                this.numberZEndTextEdit.Enabled = false;
                this.numberzradio.Enabled = false;

                this.lastzradio.GetLayoutItem().Visibility = LayoutVisibility.Never;
                this.numberzradio.GetLayoutItem().Visibility = LayoutVisibility.Never;
                this.numberZStartTextEdit.GetLayoutItem().Visibility = LayoutVisibility.Never;
                this.numberZEndTextEdit.GetLayoutItem().Visibility = LayoutVisibility.Never;
            }
            else if (box_model == SimBox.Name)
            {
                SignBox.BoxDetails.box_model = SimBox.Name;
                this.radio_conntype.Properties.Items[0].Enabled = SimBox.AllowedConnectionTypes.Contains(ConnectionTypeEnum.Ethernet);
                this.radio_conntype.Properties.Items[1].Enabled = SimBox.AllowedConnectionTypes.Contains(ConnectionTypeEnum.USB);
            }
        }

        /// <summary>
        /// Ethernet (index 0) turns serial use off and leaves the host address as it is. USB (index
        /// 1) clears and locks te_ip and nulls both box_comport and box_hostip in BoxDetails.
        /// </summary>
        private void radioGroup1_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (this.radio_conntype.SelectedIndex == 0)
            {
                this.te_ip.Enabled = true;
                SignBox.BoxDetails.box_connectiontype = ConnectionTypeEnum.Ethernet;
                SignBox.BoxDetails.useserialconnection = false;
            }
            else if (this.radio_conntype.SelectedIndex == 1)
            {
                this.te_ip.EditValue = null;
                this.te_ip.Enabled = false;
                SignBox.BoxDetails.box_connectiontype = ConnectionTypeEnum.USB;
                SignBox.BoxDetails.useserialconnection = true;
                SignBox.BoxDetails.box_comport = SignBox.BoxDetails.box_hostip = null;
            }
        }

        private void textEdit1_EditValueChanged(object sender, EventArgs e)
        {
          

        }

        /// <summary>
        /// Runs when te_ip has been validated. A non-blank string becomes box_hostip. Anything
        /// else, including a non-string EditValue, stores null.
        /// </summary>
        private void textEdit1_Validated(object sender, EventArgs e)
        {
            if (this.te_ip.EditValue is string && !string.IsNullOrWhiteSpace(te_ip.EditValue as string))
                SignBox.BoxDetails.box_hostip = this.te_ip.EditValue as string;
            else
                SignBox.BoxDetails.box_hostip = null;
        }
        


        /// <summary>
        /// Shows a modal authentication dialog owned by parent, with the serial in its description.
        /// It returns (Username, Password), or null on cancel. Callers use Item2 as the key. The
        /// using block disposes the form.
        /// </summary>
        public static Tuple<string, string> AskSerialBoxKey(Form parent, string serial)
        {
            using (MySimpleForm form = MetaData.CreateModalForm())
            {
                form.FormBorderStyle = FormBorderStyle.FixedSingle;
                form.Focus();
                form.Owner = parent;

                var ctrl = MetaData.OpenUserControlInModal(typeof(AuthenticationDialog), form.MyPanel, null, form, string.Format(tornevo.Core.API.Resource1.SerialBoxKey_Description,serial), null, null, false, tornevo.Core.API.Resource1.SerialBoxKey_Title) as AuthenticationDialog;
                if (ctrl.Cancelled) return null;

                return new Tuple<string, string>(ctrl.Username, ctrl.Password);

            }
        }

        /// <summary>
        /// Returns username, password, service_url
        /// </summary>
        public static Tuple<string, string, string> AskEASKEY(bool tryauto, Form parent, string serial)
        {
            // With tryauto set, the stored option "opt_password_easkeygsis" is read without any
            // dialog.
            if (tryauto)
            {
                return AuthenticationDialog.ReadHeadlessOptions(null, "opt_password_easkeygsis", null);
            }
            else
            {

                using (MySimpleForm form = MetaData.CreateModalForm())
                {
                    form.FormBorderStyle = FormBorderStyle.FixedSingle;
                    form.Focus();
                    form.Owner = parent;

                    // The flag argument is true only for a non-trial user whose connection
                    // password is not blank. The third item of the result is always null on this
                    // path.
                    var ctrl = MetaData.OpenUserControlInModal(typeof(AuthenticationDialog), form.MyPanel, null, form, string.Format(tornevo.Core.API.Resource1.EASKEYGSIS_PasswordDescription, serial), null, "opt_password_easkeygsis", null, !UserRegInfo.IsTrial() && !String.IsNullOrWhiteSpace(Configuration.conn.Password), tornevo.Core.API.Resource1.EASKEYGSIS_TITLE) as AuthenticationDialog;
                    if (ctrl.Cancelled) return null;
                    
                    return new Tuple<string, string, string>(ctrl.Username, ctrl.Password, null);

                }
            }
        }


        /// <summary>
        /// Runs the box's Z status view through the main form's command wrapper. With no active box
        /// it does nothing. The lambda returns true in both cases.
        /// </summary>
        private void sb_zstatusview_Click(object sender, EventArgs e)
        {
            object o = _Program.mainFormNew.InvokeBoxCommand(arg1 =>
            {
                if (SignBox.ActiveSignBox != null)
                {
                    SignBox.ActiveSignBox.zStatusView();
                }
                return true;
            });
        }

        #region HIDED ALTHOUGH THEY STILL EXIST IN CLASSES
        /// <summary>
        /// Sends a null activation key only when the active box has a non-blank serial. The layout
        /// item for sb_activate has Visibility set to Never.
        /// </summary>
        private void sb_activate_Click(object sender, EventArgs e)
        {
            object o = _Program.mainFormNew.InvokeBoxCommand(arg1 =>
            {
                if (SignBox.ActiveSignBox != null)
                {
                    if (!String.IsNullOrWhiteSpace(SignBox.ActiveSignBox.SerialNo))
                    {
                        SignBox.ActiveSignBox.SetActivationKey(null);
                    }
                }
                return true;
            });
        }

        /// <summary>
        /// Opens the box's e-files view through the main form's command wrapper. With no active box
        /// it does nothing.
        /// </summary>
        private void sb_efiles_Click(object sender, EventArgs e)
        {
            object o = _Program.mainFormNew.InvokeBoxCommand(arg1 =>
            {
                if (SignBox.ActiveSignBox != null)
                {
                    SignBox.ActiveSignBox.eFilesView();
                }
                return true;
            });
        }
        #endregion
    }
}
