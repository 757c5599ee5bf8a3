/*
 * Adds an optional account-type toggle to the options-item authentication dialog and keeps it in
 * step with the username editor. The toggle is built only when the full constructor asked for it;
 * the base parameterless path never adds it. On load, the toggle is inserted into the layout
 * beside the username item. Its starting state comes from the username text. After that, each flip
 * rewrites the username and locks or unlocks it.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using tornevo.Core.ORM.Model;
using OptionsItem = alneria.ORM.Model.OptionsItem;

namespace DaltaVio.Mod.Registration
{
    public class AuthenticationDialogPaymentsOptionsItems : AuthenticationDialogOptionsItems
    {
        private ToggleSwitch tsAccountType;
        private DevExpress.XtraLayout.LayoutControlItem lci_accountType;

        /// <summary>
        /// Set only by the full constructor. Left false by the parameterless constructor, so
        /// AuthenticationDialog_Load then skips building the toggle.
        /// </summary>
        private bool showAccountTypeToggle;

        /// <summary>
        /// Sentinel username that is written while the toggle is on. ApplyAccountTypeToggle
        /// compares teUsername.Text with it to choose the starting state.
        /// </summary>
        private string ISVPartnerValue => "ISV Partner";
        private string ISVPartnerLabel = "ISV Partner account";
        private string NonISVPartnerLabel = "Merchant account";

        public AuthenticationDialogPaymentsOptionsItems()
        {
        }

        public AuthenticationDialogPaymentsOptionsItems(Form parentform, OptionsItem item_username, OptionsItem item_password, OptionsItem item_url, string description, string description_hyperlink, bool optiontosave = true, bool showAccountTypeToggle = false)
            : base(
                parentform,
                item_username,
                item_password,
                item_url,
                description,
                description_hyperlink,
                optiontosave
            )
        {
            this.showAccountTypeToggle = showAccountTypeToggle;
        }

        protected override void AuthenticationDialog_Load(object sender, System.EventArgs e)
        {
            // Base load runs first, and ApplyAccountTypeToggle then reads teUsername.Text as the
            // base load left it.
            base.AuthenticationDialog_Load(sender, e);
            if (!showAccountTypeToggle)
                return;

            AddAccountTypeToggle();
            // Must follow AddAccountTypeToggle, because it writes tsAccountType.EditValue, which
            // is null until the toggle is created there.
            ApplyAccountTypeToggle();
        }

        private void AddAccountTypeToggle()
        {
            tsAccountType = new ToggleSwitch();
            ((System.ComponentModel.ISupportInitialize)(tsAccountType.Properties)).BeginInit();
            tsAccountType.Properties.OnText = ISVPartnerLabel;
            tsAccountType.Properties.OffText = NonISVPartnerLabel;
            tsAccountType.StyleController = layoutControl1;
            ((System.ComponentModel.ISupportInitialize)(tsAccountType.Properties)).EndInit();

            layoutControl1.Controls.Add(tsAccountType);

            // The username item serves as the anchor: the new item joins that item's parent group
            // and is then moved relative to it.
            var item = layoutControl1.GetItemByControl(teUsername);

            lci_accountType = new DevExpress.XtraLayout.LayoutControlItem();
            lci_accountType.Control = tsAccountType;
            lci_accountType.Text = "Τύπος λογαριασμού";
            lci_accountType.TextVisible = true;
            lci_accountType.TextLocation = (DevExpress.Utils.Locations)1;
            item.Parent.Add(lci_accountType);
            lci_accountType.Move(item, (DevExpress.XtraLayout.Utils.InsertType)2);

            tsAccountType.EditValueChanged += TsAccountType_EditValueChanged;
        }

        private void ApplyAccountTypeToggle()
        {
            // Example: an empty or whitespace username gives on, and "ISV Partner" gives on. Any
            // other name, such as "shop1", gives off and an editable username.
            var isIsv = string.IsNullOrWhiteSpace(teUsername.Text) ||
                        teUsername.Text == ISVPartnerValue;

            tsAccountType.EditValue = isIsv;

            UpdateUsernameReadOnly(isIsv);
        }

        private void TsAccountType_EditValueChanged(object sender, System.EventArgs e)
        {
            // The nullable comparison turns a missing or non-bool EditValue into false.
            var isIsv = (tsAccountType.EditValue as bool?) == true;

            // Turning the toggle on overwrites the username with the sentinel. Turning it off
            // clears the field so a merchant username can be typed.
            if (isIsv)
                teUsername.Text = ISVPartnerValue;
            else
                teUsername.Text = "";

            UpdateUsernameReadOnly(isIsv);
        }

        private void UpdateUsernameReadOnly(bool isIsv)
        {
            // The sentinel username stays locked while the toggle is on.
            teUsername.Properties.ReadOnly = isIsv;
        }
    }
}
