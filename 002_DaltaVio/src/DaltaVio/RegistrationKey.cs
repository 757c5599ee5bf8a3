/*
 * Runs the dialog where the user enters a registration key. Once the text is long enough, the key
 * is either saved as a product key, which enables the apply button, or tried as a trial extension.
 * The apply button activates the key online and, for two specific activation errors, can fall back
 * to an offline request and response exchange through TryOfflineActivation. After an activation
 * that counts as successful, existing database data is removed, the shared data is reset and the
 * database is checked again before the splash screen continues. The TextChanged and Click handlers
 * share ValidKeyInstalled and TrialExtendedSuccessfully, and the first can start the second
 * through PerformClick.
 */
using DevExpress.XtraNavBar;
using DevExpress.XtraWizard;
using DevExpress.XtraLayout;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using static tornevo.Core.Configuration;
using tornevo.Core.Output;
using tornevo.Core.Registration;
using Newtonsoft.Json;
using Tlk.API.Licensing;

namespace DaltaVio {
    /// <summary>
    /// Licensing calls go through Configuration.AuthKeys, and network-bound steps run inside
    /// MetaData.InternetAction, which reports both an internet result and the lambda's return
    /// value.
    /// </summary>
    public class RegistrationKey : MyUserControl {
        public static bool InModal = true;
        private DevExpress.XtraEditors.TextEdit regkey_textedit;
        private DevExpress.XtraEditors.SimpleButton applykey_button;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private LayoutControl layoutControl1;
        public RegistrationPanel RegistrationPanel { get; private set; }
        private DevExpress.XtraEditors.TextEdit te_extradata;
        /// <summary>
        /// Set only after ExtendTrial succeeds. While true, later text changes make no further
        /// extension attempt, and the click handler closes the dialog instead of activating.
        /// </summary>
        public bool TrialExtendedSuccessfully = false;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem4;
        /// <summary>
        /// Shown together with a failure line when activation throws one of the two exceptions that
        /// allow the offline fallback.
        /// </summary>
        internal static readonly string MESSAGE_CONFIRM_OFFLINE_REQUEST = "Θέλετε να δοκιμάσετε την εναλλακτική διαδικασία ενεργοποίησης του κλειδιού;";
        private EmptySpaceItem emptySpaceItem2;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first because the rest of the constructor uses the
        /// designer-created editors.
        /// </summary>
        public RegistrationKey(System.Windows.Forms.Form parentform, RegistrationPanel rpanel) {
            InitializeComponent();
            Metadata = new MetaData(this, parentform, false);
            this.Title = Resource1.Activate_Registration_Key;
            Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_NO);
            Metadata.ByPassRequestClosing = true;
            // Makes the host form 110% as wide and 120% as tall as this control, so a 400x300
            // control gives a 440x360 form.
            parentform.Size = new System.Drawing.Size((int)(this.Size.Width * 1.1), (int)(this.Size.Height * 1.2));
            this.regkey_textedit.Properties.NullValuePrompt = "XXXX-XXXX-XXXX-XXXX-XXXX-XXXX-XXXX";
            this.regkey_textedit.Properties.NullValuePromptShowForEmptyValue = true;
            this.regkey_textedit.TextChanged += regkey_textedit_TextChanged;
            // Stays disabled until TextChanged accepts a key or extends the trial.
            this.applykey_button.Enabled = false;
            this.applykey_button.Click += applykey_button_Click;
            this.RegistrationPanel = rpanel;
            // Run at construction so that ValidKeyInstalled is set before the first key is typed.
            UpdateValidKeyInfo(te_extradata.EditValue as string);
        }

        /// <summary>
        /// Refreshes ValidKeyInstalled, which is left unchanged in design mode. When a key is
        /// already activated, it checks whether the key is genuine. On FailedMissingProductKey it
        /// activates again with the extra data, and the lambda returns whether that case occurred.
        /// </summary>
        void UpdateValidKeyInfo(string extradata) {
            if (!this.DesignMode) ValidKeyInstalled = Configuration.AuthKeys.IsActivated();
            if (ValidKeyInstalled) {
                MetaData.InternetAction(Metadata.ModalForm, (a) => {
                    var isgenu = Configuration.AuthKeys.IsGenuine();
                    if (isgenu == wyDay.TurboActivate.IsGenuineResult.FailedMissingProductKey) {
                        Configuration.AuthKeys.Activate(extradata);
                    }
                    return isgenu == wyDay.TurboActivate.IsGenuineResult.FailedMissingProductKey;
                });
            }
        }

        /// <summary>
        /// Proceeds only if the stored product key is valid. If an SQL database already exists, the
        /// user must confirm the data-loss warning first. Any exception that escapes ends up as an
        /// error on the key field, and the finally block always restores the app state.
        /// </summary>
        private async void applykey_button_Click(object sender, EventArgs e) {
            try {
                if (Configuration.AuthKeys.IsProductKeyValid()) {
                    var check = await conn_singlefile.CheckIfSQLDB(conn.GetCS(true));
                    if(!check.Item1 || Configuration.Out.ShowWarning(Resource1.Data_will_be_lost_Data_from_your_registered_afm_will_be_used_Are_you_sure, OutChoices.OKCancel) == OutResult.OK) {
                        var res = MetaData.InternetAction(Metadata.ModalForm, (a) => {
                            try {
                                try {
                                    // Activation uses the optional extra data from the collapsible
                                    // field.
                                    Configuration.AuthKeys.Activate(te_extradata.EditValue as string);
                                } catch (Exception ex) {
                                    // Only these two exception types lead to the offline question.
                                    // Any other exception from Activate is swallowed here and the
                                    // lambda returns false.
                                    if (ex is wyDay.TurboActivate.AccountCanceledException || ex is wyDay.TurboActivate.EnableNetworkAdaptersException) {
                                        if (Out.ShowQuestion(new[] { "Η προσπάθεια ενεργοποίησης απέτυχε.", MESSAGE_CONFIRM_OFFLINE_REQUEST }.ToTextLines(), OutChoices.YesNo) == OutResult.Yes) {
                                            var ofret = TryOfflineActivation();
                                            ResultItem firsterror = ofret.HasErrors ? ofret.GetFirstError : null;
                                            if (firsterror != null) {
                                                Out.ShowDialog(firsterror, "Η προσπάθεια εναλλακτικής ενεργοποίησης απέτυχε.");
                                                Log.WriteResult(firsterror, true);
                                                // Rethrows the original activation exception to the
                                                // surrounding catch, which puts its translated
                                                // message on the key field.
                                                throw;
                                            }
                                            Out.ShowSuccess("Η εναλλακτική ενεργοποίηση ολοκληρώθηκε με επιτυχία.");
                                            // Cleared so the next check of the key state reads the
                                            // newly activated key.
                                            UserRegInfo.CleanValidKeyInstalledCache();
                                            return Configuration.AuthKeys.IsGenuine() == wyDay.TurboActivate.IsGenuineResult.FailedMissingProductKey; //IsGenuineResult.FailedMissingProductKey in case of successful activation due to "Keys only" policy
                                        } else {
                                            Log.WriteLine("User canceled offline activation attempt.");
                                        }
                                    }
                                }
                            } catch (Exception exc) {
                                // Internet exceptions are rethrown so that InternetAction handles
                                // them. Every other exception is shown as an error on the key
                                // field, and PkeyMaxUsedException also shows a dialog.
                                if (!(exc is wyDay.TurboActivate.InternetException)) {
                                    Metadata.ErProvider.SetError(regkey_textedit, Translations.S(exc.Message));
                                    if (exc is wyDay.TurboActivate.PkeyMaxUsedException)
                                        Configuration.Out.ShowError(Resource1.PkeyMaxUsedException);
                                } else
                                    throw;
                            }
                            return false;
                        });
                        // Counts as activated only when InternetAction reports Message and the
                        // lambda returned the boolean true.
                        if (res.InternetResult == InternetResultEnum.Message && res.ActionResult is bool && (bool)res.ActionResult) {
                            Log.WriteLine("The registration key is now activated.");

                            // The database is checked again because it may have changed since the
                            // first check. Trial data is removed only when a database is found.
                            var check2 = await conn_singlefile.CheckIfSQLDB(conn.GetCS(true));
                            if (check2.Item1) {
                                Log.WriteLine("Removing trial data.");
                                await Configuration2.data.RemoveAllData();
                            } else {
                                Log.WriteLine("Didn't find any trial data to remove.");
                            }
                            // Must come after RemoveAllData, which still needs the old data
                            // object.
                            Configuration2.data = null; //reset data from trial
                            Configuration.Out.LoadingApp();
                            await _Program.CheckDB();
                            RegistrationPanel.ShowRegistration();
                            Metadata.Close();
                            _Program.Splash.Invoke(() => {
                                _Program.Splash.continueButton_Click(null, null);
                            });
                        }
                    }
                } else if (TrialExtendedSuccessfully) {
                    RegistrationPanel.ShowRegistration();
                    Metadata.Close();
                    _Program.Splash.Invoke(() => {
                        _Program.Splash.continueButton_Click(null, null);
                    });
                }
            } catch (Exception exc) {
                Metadata.ErProvider.SetError(regkey_textedit, Translations.S(exc.Message));
            } finally {
                Configuration.Out.RestoreApp();
            }
        }

        /// <summary>
        /// Writes an activation request file, sends its XML to the manual activation service and
        /// activates from the response. If the service call reports errors, the user may paste the
        /// response instead, and cancelling the input returns early. Every exception is logged and
        /// rethrown.
        /// </summary>
        public static Result TryOfflineActivation() {
            Result result = new();
            Log.WriteLine("Trying offline activation request.");
            var ak = Configuration.AuthKeys;
            
            //create the xml request file
            string filename = null;
            try {
                filename = ak.GetOfflineActivationFilename(false);
                ak.ActivationRequestToFile(filename, null);
                Log.WriteLine("Offline activation request succeeded.");
                Log.WriteLine("Calling limelm's ManualActivation");
                // If the request file was not created, nothing is sent and the result comes back
                // unchanged.
                if(File.Exists(filename)) {
                    string xmlRequestContent = File.ReadAllText(filename);
                    // Blocks until the asynchronous call completes. The input box below is also
                    // awaited in blocking form, but with the UI kept updating.
                    var maresult = AsyncHelper.BlockUntilCompletion(() => LimeLMLambdaClient.CallManualActivationAsync(xmlRequestContent));
                    string xmlResponseContent = null;
                    if (result.Check(maresult).HasErrors) {
                        string response = AsyncHelperUI.BlockingWithUIUpdate(async () => {
                            var r = await Configuration.Out.ShowInputBox("Provide the offline xml response", null, null, OutChoices.YesNo);
                            return r;
                        });
                        if (response != null) {
                            xmlResponseContent = response;
                        } else {
                            return result;
                        }
                    } else {
                        // A successful call with a null or empty body is recorded as an error, and
                        // no activation is tried.
                        if (string.IsNullOrEmpty(maresult.Object)) {
                            result.AddError("Empty xml response returned");
                            return result;
                        }
                        xmlResponseContent = maresult.Object; // this is actually the xml response from limelm, access it from the result
                        Log.WriteLine("Response data:" + maresult.Object);
                    }
                    // The true argument selects the response file name, while false above selected
                    // the request file name. An old response file is deleted first so that it
                    // cannot be used again.
                    var saveFilename = ak.GetOfflineActivationFilename(true);
                    var savefileInfo = new FileInfo(saveFilename);
                    if (savefileInfo != null && savefileInfo.Exists) {
                        savefileInfo.Delete();
                        Log.WriteLine($"Existing file '{savefileInfo.FullName}' deleted.");
                    }
                    Log.WriteLine($"Writing xml response contents in {saveFilename}.");
                    File.WriteAllText(saveFilename, xmlResponseContent);
                    if(File.Exists(saveFilename))
                        ak.ActivateFromFile(saveFilename);
                }
            } catch (Exception exc) {
                Log.Exc(exc);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Set only in UpdateValidKeyInfo. TextChanged reads it to decide whether to deactivate and
        /// erase the existing key before saving a new one.
        /// </summary>
        public bool ValidKeyInstalled {
            get;
            set;
        }

        void regkey_textedit_TextChanged(object sender, EventArgs e) {
            string keyin = regkey_textedit.EditValue as string; ;
            // The prompt pattern has seven groups of four characters plus six dashes, which is 34
            // characters. Shorter trimmed text, or null, is ignored so that partial input triggers
            // no licensing calls.
            if (keyin == null || keyin.Trim().Length < 34){
                return;   //check lenght of license
            }
            if (ValidKeyInstalled) {
                //an activated clave already exists, erase it.
                MetaData.InternetAction(Metadata.ModalForm, (a) => {
                    // Erases the installed key and then refreshes ValidKeyInstalled, so a replaced
                    // key is not deactivated again on the next keystroke.
                    Configuration.AuthKeys.Deactivate(eraseProductKey: true);
                    UpdateValidKeyInfo(te_extradata.EditValue as string);
                    return true;
                });
            }
            // If CheckAndSavePKey rejects the text as a product key, the same text is tried once
            // as a trial-extension key with the library's trial flags.
            if (Configuration.AuthKeys.CheckAndSavePKey((sender as DevExpress.XtraEditors.TextEdit).Text.Trim()) == false) {
                if (!TrialExtendedSuccessfully) {
                    try {
                        Configuration.AuthKeys.ExtendTrial(((sender as DevExpress.XtraEditors.TextEdit).Text.Trim()), Tlk.API.Licensing.AuthKeys.trialFlags);
                        applykey_button.Enabled = true;
                        Configuration.Out.ShowInfo(Resource1.Your_Trial_extended_successfully);
                        TrialExtendedSuccessfully = true;
                        // Runs applykey_button_Click straight away. That handler reaches its trial
                        // branch when the stored product key is not valid.
                        applykey_button.PerformClick();
                    } catch (Exception exc) {
                        Log.Exc(exc);
                        Configuration.Out.ShowError(Resource1.Not_a_valid_key + ": " + exc.Message);
                        // A failed extension leaves the button disabled and the flag false, so the
                        // next full-length edit tries again.
                        applykey_button.Enabled = false;
                    }
                }
            } else
                applykey_button.Enabled = true;
        }

        /// <summary>
        /// Attached to Load by InitializeComponent. It only makes the control visible.
        /// </summary>
        private void RegistrationKey_Load(object sender, EventArgs e) {
            this.Visible = true;
            return;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Disposes the designer container only during explicit disposal, because on the
            // finalizer path other managed objects may already be gone.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationKey));
            regkey_textedit = new DevExpress.XtraEditors.TextEdit();
            layoutControl1 = new LayoutControl();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            te_extradata = new DevExpress.XtraEditors.TextEdit();
            applykey_button = new DevExpress.XtraEditors.SimpleButton();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            layoutControlGroup2 = new LayoutControlGroup();
            layoutControlItem2 = new LayoutControlItem();
            layoutControlItem4 = new LayoutControlItem();
            emptySpaceItem2 = new EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)regkey_textedit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)te_extradata.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            SuspendLayout();
            // 
            // regkey_textedit
            // 
            resources.ApplyResources(regkey_textedit, "regkey_textedit");
            regkey_textedit.Name = "regkey_textedit";
            regkey_textedit.StyleController = layoutControl1;
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(labelControl1);
            layoutControl1.Controls.Add(te_extradata);
            layoutControl1.Controls.Add(applykey_button);
            layoutControl1.Controls.Add(regkey_textedit);
            resources.ApplyResources(layoutControl1, "layoutControl1");
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(643, 398, 450, 400);
            layoutControl1.Root = layoutControlGroup1;
            // 
            // labelControl1
            // 
            labelControl1.AllowHtmlString = true;
            labelControl1.Appearance.Font = (System.Drawing.Font)resources.GetObject("labelControl1.Appearance.Font");
            labelControl1.Appearance.Options.UseFont = true;
            resources.ApplyResources(labelControl1, "labelControl1");
            labelControl1.Name = "labelControl1";
            labelControl1.StyleController = layoutControl1;
            // 
            // te_extradata
            // 
            resources.ApplyResources(te_extradata, "te_extradata");
            te_extradata.Name = "te_extradata";
            te_extradata.StyleController = layoutControl1;
            // 
            // applykey_button
            // 
            resources.ApplyResources(applykey_button, "applykey_button");
            applykey_button.Name = "applykey_button";
            applykey_button.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
            applykey_button.Appearance.Options.UseBackColor = true;
            applykey_button.StyleController = layoutControl1;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem3, layoutControlGroup2, layoutControlItem4, emptySpaceItem2 });
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new System.Drawing.Size(364, 262);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = regkey_textedit;
            layoutControlItem1.Location = new System.Drawing.Point(0, 95);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(344, 24);
            layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = applykey_button;
            layoutControlItem3.Location = new System.Drawing.Point(0, 202);
            layoutControlItem3.MaxSize = new System.Drawing.Size(0, 40);
            layoutControlItem3.MinSize = new System.Drawing.Size(80, 40);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(344, 40);
            layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.ExpandButtonVisible = true;
            layoutControlGroup2.Expanded = false;
            layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] { layoutControlItem2 });
            layoutControlGroup2.Location = new System.Drawing.Point(0, 119);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new System.Drawing.Size(344, 28);
            resources.ApplyResources(layoutControlGroup2, "layoutControlGroup2");
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = te_extradata;
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.MinSize = new System.Drawing.Size(54, 24);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(320, 24);
            layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = labelControl1;
            layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(344, 95);
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(0, 147);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(344, 55);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Name = "RegistrationKey";
            Load += RegistrationKey_Load;
            ((System.ComponentModel.ISupportInitialize)regkey_textedit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)te_extradata.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
