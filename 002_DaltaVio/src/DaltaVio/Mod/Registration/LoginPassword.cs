/*
 * Runs a login panel where the user picks an optional database server, then an installation
 * folder, and types a password. InitControlsForServer fills the server lookup, selects the server
 * from the last login and calls InitDataFoldersForServer, and any later server change calls it
 * again. For a local selection, GetAllItems discovers the folders and filters them by owner and
 * login rules, and PrepareInstallationsFolder loads them and reselects the last-login folder; for
 * a remote server the folder list is emptied. ShowDataFolders then sets whether the folder box is
 * enabled and mandatory and whether the password is shown. The Load handler creates Metadata,
 * which SetMandatoryStates and ValidateControls both use, so validation expects Load to have run.
 */
using tornevo.Core.Registration;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using tornevo.Core.API;
using tornevo.Core.API.Admin;
using alneria.API.Admin;
using tornevo.Core;
using tornevo.Core.DataTypes.Entities.Interfaces;
using alneria.Connectivity;
using DaltaVio.DX.Controls;
using System.Collections.Generic;
using System;
using DaltaVio.DX.Controls.DXLayout;
using DevExpress.UITemplates.Collection.Editors;
using DevExpress.UITemplates.Collection.Forms;
using tornevo.Core.Licensing;
using Tlk.API.Licensing;
using tornevo.Core.API.Utils;

namespace DaltaVio.Mod.Registration
{
    public partial class LoginPassword : MyUserControl
    {
        public LoginPassword()
        {
            // Designer fields exist only after InitializeComponent, and the design-mode return
            // keeps the runtime wiring below out of the designer.
            InitializeComponent();
            loginbutton.ApplyGradientStyle();

            if (DesignTimeTools.IsDesignMode)
                return;

            cb_datafolders.Properties.AllowHtmlDraw = DefaultBoolean.True;
            cb_datafolders.Properties.AllowNullInput = DefaultBoolean.True;

            // Each handler is removed before it is added, so it stays subscribed only once;
            // EditValueChanging blocks disabled folders and EditValueChanged refreshes the
            // dependent controls.
            cb_datafolders.Properties.DrawItem -= Properties_DrawItem;
            cb_datafolders.Properties.DrawItem += Properties_DrawItem;

            cb_datafolders.Properties.EditValueChanging -= cb_datafolders_EditValueChanging;
            cb_datafolders.Properties.EditValueChanging += cb_datafolders_EditValueChanging;

            cb_datafolders.Properties.EditValueChanged -= cb_datafolders_EditValueChanged;
            cb_datafolders.Properties.EditValueChanged += cb_datafolders_EditValueChanged;


            // The DB password and server lookup start hidden; ShowDBPassword and
            // InitControlsForServer reveal them later. While ENABLE_RESET_PASSWORD is false, the
            // reset link is hidden too.
            LC.Hide(this.DBPasswordTextEdit, false);
            LC.Hide(this.RemoteServerLookUp, false);
            if(!ENABLE_RESET_PASSWORD)
                LC.Hide(this.LinkResetPassword, false);


            BackColor = Color.Transparent;
            // Both password editors are registered with ucInputSpecial1, which sits beside the
            // password field in the layout.
            this.ucInputSpecial1.Add(this.PasswordTextEdit);
            this.ucInputSpecial1.Add(this.DBPasswordTextEdit);

            password.FooterLabel = Resource1.LoginPassword_Length;

            // Removes the designer-added InstallationItem template from the folder combo box after
            // HTML drawing was enabled above.
            cb_datafolders.Properties.HtmlTemplates.Clear();
        }

        public SimpleButton LoginButton => loginbutton;
        public PasswordBox PasswordTextEdit => password;
        public HyperlinkLabelControl LinkResetPassword => linkResetPassword;
        public TextEdit DBPasswordTextEdit => dbpassword;
        public LookUpEdit RemoteServerLookUp => connectionServerCbe;
        public ComboBoxEdit InstallationsComboBox => cb_datafolders;
        public LayoutControl LC => layoutControl1;

        /// <summary>
        /// Returns null when nothing is selected; the cast holds because PrepareInstallationsFolder
        /// adds only InstallationInfo items.
        /// </summary>
        public InstallationInfo SelectedDataFolder => InstallationsComboBox.SelectedItem != null
                  ? (InstallationInfo)InstallationsComboBox.SelectedItem
                  : null;
        internal InstallationInfo DataFolder
        {
            get
            {
                var selected = SelectedDataFolder;
                // Never returns null: with no selection it builds a default InstallationInfo named
                // from Configuration.app_name_default with no user account.
                return selected ?? new InstallationInfo(true, Configuration.app_name_default, "", true, "", (IUserAccount)null);
            }
            set
            {
                InstallationsComboBox.EditValue = value;
            }
        }

        /// <summary>
        /// Both flags are readonly false; ShowDataFolders and UpdatePassword read them to decide
        /// whether the reset link and the remote password prompt appear.
        /// </summary>
        readonly bool ENABLE_RESET_PASSWORD = false;
        readonly bool REMOTE_DISABLEPASSWORDPROMPT = false;





        public void PopulateSingleDb(bool askforfolderinit, bool excludeIfRemote = true)
        {
            tornevo.Core.API.Result<List<InstallationInfo>> resItems = GetAllItems(askforfolderinit, excludeIfRemote);
            // If discovery isn't finished or produced no list, the combo box keeps whatever items
            // it already had.
            if (resItems.Finished)
            {
                if (resItems.Object != null) //found Primary
                {
                    PrepareInstallationsFolder(resItems.Object);
                }
            }
        }

        private bool IsConnServer => Configuration.conn_server != null;
        private string[] AllowedRemote => UserRegInfo.Remote;
        /// <summary>
        /// True when the registration's extra features include ONLY_REMOTE_ACCESS, which removes
        /// the local "None" server choice and makes every selection count as remote.
        /// </summary>
        private bool RemoteOnly => UserRegInfo.ExtraFeatures.HasFlag(ExtraFeaturesEnum.ONLY_REMOTE_ACCESS);

        /// <summary>
        /// Populate Items, Select Last Login Folder,...
        /// </summary>
        /// <param name="items"></param>
        public void PrepareInstallationsFolder(IEnumerable<InstallationInfo> items)
        {
            var cb = InstallationsComboBox;
            // A null sequence leaves the combo box untouched; an empty one clears it and its
            // selection.
            if (items != null)
            {
                var itemscol = cb.Properties.Items;
                // EndUpdate sits in finally so the item list is unlocked even if AddRange throws.
                itemscol.BeginUpdate();
                itemscol.Clear();
                try { itemscol.AddRange(items.ToArray()); }
                finally { itemscol.EndUpdate(); }

                //* Select Default One
                var count = cb.Properties.Items.Count;
                // With several items, the last-login folder is reused only if it was saved without
                // a server (None) or with the server now selected, and the folder is enabled.
                // Example: saved as server A with folder X while the lookup shows None gives index
                // 0.
                if (count == 1)
                    cb.SelectedIndex = 0;
                else if (count > 1)
                {
                    //if its coming back from remote database, then don't automatically select the old one. (show selection).
                    (string database, string folder) selected_installation = GetLastLoginInfo();
                    InstallationInfo selidx = null;
                    if (!string.IsNullOrWhiteSpace(selected_installation.folder)
                        && (selected_installation.database == DbServerDetails.None.Name
                            || SelectedDbServer?.Name == selected_installation.database))
                    {
                        var selIndex = cb.Properties.Items.Cast<InstallationInfo>().FirstOrDefault(x => x.FolderOrInstallationId == selected_installation.folder);
                        if (selIndex != null && selIndex.Enabled) selidx = selIndex;
                    }
                    if (selidx != null)
                        cb.SelectedItem = selidx;
                    else
                        cb.SelectedIndex = 0;
                }
                else if (count == 0)
                {
                    cb.SelectedItem = null;
                }

            }
        }


        /// <summary>
        /// Null or the None code means a single local database; any other int, or a non-int value,
        /// counts as a server.
        /// </summary>
        private bool IsSingleDbSelected => RemoteServerLookUp.EditValue == null ||
                                            (RemoteServerLookUp.EditValue is int &&
                                            (int)RemoteServerLookUp.EditValue == DbServerDetails.None.Code);

        private void UpdateDataFolderCaption()
        {
        }

        /// <summary>
        /// Get All POSSIBLE folders to select from
        /// </summary>
        /// <returns></returns>
        private Result<List<InstallationInfo>> GetAllItems(bool askforfolderinit, bool excludeIfRemote = true)
        {
            // Object stays null unless a primary folder was discovered and is enabled, so callers
            // then get no items.
            Result<List<InstallationInfo>> res = new Result<List<InstallationInfo>>();
            var discovered = Support.DiscoverAvailableDataFolders();

            bool foundPrimarypath = discovered.Finished && discovered.Object != null && discovered.Object.Any(x => x.IsPrimary)
                ? discovered.Object.FirstOrDefault(x => x.IsPrimary).Enabled : false;
            if (foundPrimarypath && discovered.Object.Length > 0)
            {
                res.Object = new List<InstallationInfo>();

                //* Get Owners
                var owners = UserRegInfo.AllowedOwners;

                try
                {
                    //* Select Items Needed
                    foreach (var item in discovered.Object.OrderByDescending(x => x.IsAllowedAlternativeOwner).OrderByDescending(x => x.IsPrimary))
                    {

                        //* Alternative Owner Needed
                        if (!item.IsPrimary && !item.Enabled)
                        {
                            //* Set Alternative Owner
                            string installationFolder = UserRegInfo.GetInstallationFolderName(item.Folder);
                            // A forced login owner equal to this folder, or a Yes answer when
                            // askforfolderinit is true, assigns the alternative owner. The break
                            // then ends the loop, so only items added before this one are
                            // returned.
                            if ((!string.IsNullOrWhiteSpace(Configuration.forceloginowner) &&
                                Configuration.forceloginowner == item.Folder) ||
                                (askforfolderinit && Configuration.Out.ShowWarning(
string.Format(Resource1.ASK_ALTERNATIVE_OWNER_FOR_INIT, installationFolder)
                                    , OutChoices.YesNo, null, false) == OutResult.Yes))
                            {
                                Support.SetAlternativeOwner(installationFolder, !item.IsAllowedAlternativeOwner,
                                    null);
                                break;
                            }
                        }

                        OwnerData ownerData = item.FindOwnerData(owners);
                        // AllowForLogin decides outright when it returns a value; when it returns
                        // null, remote-owned folders are skipped only if excludeIfRemote is set.
                        if (AllowForLogin(ownerData) is bool b)
                        {
                            if (!b)
                                continue;
                        }
                        else
                        {
                            if (excludeIfRemote && ownerData?.remote_userid != null && ownerData?.remote_userid != 0)
                                continue;
                        }


                        res.Object.Add(item);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and the list built so far is still returned.
                    Log.Exc(ex);
                }

            }

            return res;
        }

        private bool? AllowForLogin(OwnerData ownerData)
        {
            // The testing endpoint admits every folder. An admin method that requires login and
            // has AdminAPI none admits only folders with a nonzero remote user id. Otherwise it
            // returns null and the caller decides.
            if (Configuration.APIClientTestingEndpoint)
                return true; //full access
            var methodinfo = Configuration.AdminMethod;
            if (methodinfo != null && methodinfo.RequiresLogin && methodinfo.AdminAPI == AdminAPIEnum.none)
                return (ownerData?.remote_userid ?? 0) != 0;//* if method is info, and generic we only : requires login and is remote
            return null;
        }

        private void cb_datafolders_EditValueChanged(object sender, EventArgs e)
        {
            ShowDataFolders();
        }

        private void cb_datafolders_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Only disabled InstallationInfo values are refused; null and other values pass, which
            // lets the box be cleared.
            if (e.NewValue is InstallationInfo)
            {
                if(!((InstallationInfo)e.NewValue).Enabled)
                    e.Cancel= true;
            }
        }

        private static void Properties_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            if (e.Item is InstallationInfo)
            {
                var di = (InstallationInfo)e.Item;
                // Disabled items are gray; enabled items that are neither primary, allowed
                // alternative owner nor remote are brown; the primary is bold whatever its color.
                if (!di.Enabled)
                    e.Appearance.ForeColor = Color.Gray;
                else if (!di.IsAllowedAlternativeOwner && !di.IsPrimary && !di.IsRemote)
                {
                    e.Appearance.ForeColor = Color.Brown;
                }
                if (di.IsPrimary)
                    e.Appearance.FontStyleDelta = FontStyle.Bold;
            }
        }

        public void ShowDBPassword()
        {
            DX.Controls.DXLayout.DXLayoutExt.SetVisibility(LC, DBPasswordTextEdit, true, true);
        }

        /// <summary>
        /// Null whenever the lookup value is not an int, including when it is empty.
        /// </summary>
        DbServerDetails SelectedDbServer => RemoteServerLookUp.EditValue is int i ? DbServerDetails.GetCommon(i) : null;


        public void InitControlsForServer(IEnumerable<DbServerDetails> allowed)
        {
            //*Prepare Server
            var allowedIn = new List<DbServerDetails>(allowed);
            // "None" (local) is offered unless access is remote-only; the list is then sorted by
            // Code.
            if (!RemoteOnly)
                allowedIn.Insert(0, DbServerDetails.None);
            InitConnectionServerBox(allowedIn.OrderBy(x => x.Code));

            DX.Controls.DXLayout.DXLayoutExt.SetVisibility(this.LC, this.RemoteServerLookUp, true, true);

            // askforfolderinit is true only on this first setup; a server change passes false, so
            // the alternative-owner question is asked once.
            InitDataFoldersForServer(true, true);
        }

        private void InitConnectionServerBox(IEnumerable<DbServerDetails> items)
        {
            // The lookup stores Code as its value and shows Caption, which is why EditValue is
            // compared and parsed as an int elsewhere.
            RemoteServerLookUp.Properties.BindLookupEdit(items, nameof(DbServerDetails.Code), nameof(DbServerDetails.Caption));
            RemoteServerLookUp.Properties.PrepareColumns(new[] { "Caption" }, true);

            // On the first call the change handler is attached only after the default is set, so
            // that assignment doesn't trigger a folder reload; InitControlsForServer reloads
            // explicitly instead.
            SetDefaultConnectionServerBox();

            RemoteServerLookUp.EditValueChanged -= ConnectionServerCbe_EditValueChanged;
            RemoteServerLookUp.EditValueChanged += ConnectionServerCbe_EditValueChanged;
        }
        private void SetDefaultConnectionServerBox()
        {

            var lastlogin = GetLastLoginInfo();

            //* Select default from this user:
            DbServerDetails selecteddbserver = DbServerDetails.None;
            // A blank or unknown last-login database falls back to None.
            if (!string.IsNullOrWhiteSpace(lastlogin.database) && DbServerDetails.GetCommon(lastlogin.database) is { } dbserver)
                selecteddbserver = dbserver;

            RemoteServerLookUp.EditValue = selecteddbserver.Code;
        }

        private void ConnectionServerCbe_EditValueChanged(object sender, EventArgs e)
        {
            InitDataFoldersForServer(false, true);
        }

        /// <summary>
        /// Local Folders
        /// </summary>
        private bool IsLocalFolderSelected => IsSingleDbSelected && !RemoteOnly;

        public void InitDataFoldersForServer(bool askforfolderinit, bool excludeIfRemote)//* pass false if its coming back from remote database.
        {
            // Both branches clear the password first; the remote branch also empties the folder
            // list, since remote folders aren't discovered here.
            if (IsLocalFolderSelected)//* single db
            {
                PasswordTextEdit.EditValue = null;
                UpdatePassword(true);
                PopulateSingleDb(askforfolderinit, excludeIfRemote);
            }
            else //* remote db
            {
                PasswordTextEdit.EditValue = null;
                InstallationsComboBox.EditValue = null;
                PrepareInstallationsFolder(new InstallationInfo[] { });
            }

            ShowDataFolders();
        }

        public void ShowDataFolders()
        {
            // The folder box is enabled and mandatory only when it has items.
            bool isfolder = InstallationsComboBox.Properties.Items.Count > 0;
            MetaData.SetEnabledState(InstallationsComboBox, isfolder);

            Metadata?.SetMandatoryIfEnabled(InstallationsComboBox, isfolder);

            {
                if (IsLocalFolderSelected)
                {
                    if (!isfolder)
                        UpdatePassword(false);
                }
                else
                {
                    // For a remote server the password appears only when a folder is selected and
                    // its account's UserHasSecret is not false; a null account or null flag still
                    // shows it.
                    if (isfolder && !REMOTE_DISABLEPASSWORDPROMPT && SelectedDataFolder != null && SelectedDataFolder.UserAccount?.UserHasSecret != false)
                        UpdatePassword(true);
                    else
                        UpdatePassword(false);
                }
            }

            UpdateDataFolderCaption();
        }

        /// <summary>
        /// HideAndKeepSpace hides a control while keeping its layout space.
        /// </summary>
        private void UpdatePassword(bool show)
        {
            if (show)
            {
                this.PasswordTextEdit.ShowControl();
                if(ENABLE_RESET_PASSWORD)this.LinkResetPassword.ShowControl();
                else
                    this.LinkResetPassword.HideAndKeepSpace();

            }
            else
            {
                this.PasswordTextEdit.HideAndKeepSpace();
                this.LinkResetPassword.HideAndKeepSpace();
            }
        }

        #region Load
        private void LoginPassword_Load(object sender, EventArgs e)
        {
            // Metadata needs ParentForm, so it is created at Load rather than in the constructor.
            this.Metadata = new MetaData(this, ParentForm, false);
            this.SetMandatoryStates();

            Visible = true;
            ucInputSpecial1.SetVisibility();
            this.layoutControl1.Text = "Είσοδος χρήστη";

            this.LinkResetPassword.HyperlinkClick -= ResetPasswordHandler;
            this.LinkResetPassword.HyperlinkClick += ResetPasswordHandler;
        }

        private void ResetPasswordHandler(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            List<string> emails = new List<string>();
            // The verified email, if any, is passed to the recovery dialog as its only prefilled
            // choice.
            if (!TextUtils.IsEmpty(UserRegInfo.VerifiedEmail))
                emails.Add(UserRegInfo.VerifiedEmail);
            using (var res = new PasswordRecoveryForm(emails.ToArray()))
            {
                res.StartPosition = FormStartPosition.CenterParent;
                if (res.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    var email = res.Email;
                }
            }
        }
        #endregion

        #region SaveValidation
        /// <summary>
        /// Ensures that Login can only have the specified enabled controls as mandatory.
        /// </summary>
        private void SetMandatoryStates()
        {
            //* Local Control
            if (!DBPasswordTextEdit.IsHidden())
                this.Metadata.SetMandatoryIfEnabled(DBPasswordTextEdit, true);

            // Only editors currently visible are made mandatory, so hidden fields such as the DB
            // password don't block validation.
            if(!PasswordTextEdit.IsHidden())
                this.Metadata.SetMandatoryIfEnabled(PasswordTextEdit, true);

            //* Remote Control
            if(!InstallationsComboBox.IsHidden())
                this.Metadata.SetMandatoryIfEnabled(InstallationsComboBox, true);
            if (!RemoteServerLookUp.IsHidden())
                this.Metadata.SetMandatoryIfEnabled(RemoteServerLookUp, true);
        }

        #endregion

        #region SaveLoad
        private (string database, string folder) GetLastLoginInfo()
        {
            // A configured forced owner overrides the saved last login; ParseLastLoginValue splits
            // the value into a database name and a folder.
            string folder = !string.IsNullOrWhiteSpace(Configuration.forceloginowner) ? Configuration.forceloginowner :
                tornevo.Core.Properties.Settings.Default.LAST_OWNER_LOGIN;
            
            return UserRegInfo.ParseLastLoginValue(folder);
        }

        #endregion

        #region Validation

        internal Result ValidateControls()
        {
            Result res = new Result();
            // Mandatory states are reapplied first because visibility may have changed since Load;
            // any missing required value gives a single error, otherwise the editors are marked
            // saved.
            this.SetMandatoryStates();

            Metadata.Validate(null);
            if (!Metadata.IsReadyToSave)
                res.AddError("Missing required values");
            else
                Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_SAVED);

            return res;
        }

        #endregion
    }
}
