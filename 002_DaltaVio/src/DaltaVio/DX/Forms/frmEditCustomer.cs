/*
 * Opens a customer in an edit dialog that hosts a CustomerForm user control. The constructor adds
 * a contact-card ribbon button and returns early if the base form has already set Abort. For a new
 * customer in the Free product, it refuses once the customer limit is reached and sets Abort
 * itself. Otherwise it stores the customer, opens CustomerForm as the Sales or Purchases variant,
 * sizes the dialog, passes on the disabled flag and refreshes the caption.
 */
using DaltaVio.DX.Modules;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using tornevo.Core;
using tornevo.Core.API;
using static tornevo.Core.Configuration;
using tornevo.Core.ORM.Model;
using System.Windows.Forms;
using alneria.Connectivity;

namespace DaltaVio.DX.Forms
{
    public class frmEditCustomer : frmCommonCustomer
    {
        public Customer contact;
        private DevExpress.XtraBars.BarButtonItem bbiCreateDigitalClient;
        private DevExpress.XtraBars.BarButtonItem bbiDigitalClientCreate;
        private System.ComponentModel.IContainer components = null;

        public frmEditCustomer()
        {
        }

        public frmEditCustomer(Customer contact, DevExpress.Utils.Menu.IDXMenuManager menuManager, bool disabled = false) : base(contact, menuManager)
        {
            // With `&=`, disabled=true turns the create-new button off, but false never turns back
            // on a button the base left off.
            bbiCreateNew.Enabled &= !disabled;
            var bar = DevExpress.MailClient.Win.Forms.frmCommon.AddRibbonItem(Ribbon, "bbiContactCard", Resource1.BarItem_ContactCard, Resource1.BarItem_ContactCardDescription, "contact;Office2013");
            bar.ItemClick += bbiContactCard_ItemClick;

            // The contact-card button is already wired by this point, so it exists even on a form
            // that returns here.
            if (DialogResult == DialogResult.Abort)
                return;

            if (contact.Code == -1)
            {
                // The filter skips owner and internal rows. With a limit of 50, the test is count
                // > 49, so 50 existing customers already block a 51st.
                if (ModulesAccess.Product == ProductsEnum.Free && alneria.Connectivity.ConnSql.CountRecordsCreated("Customers", false, null, "cust_isowner = 0 and cust_internal = 0") > ModulesAccess.FreeProduct_MaxNumberCustomers - 1)
                {
                    Out.ShowWarning(tornevo.Core.API.Resource1.TotalNumberOfRecordsEverReached, OutChoices.OK, null);
                    DialogResult = DialogResult.Abort;
                    return;
                }
            }
            // Stored only after the checks pass, so this field stays null on any aborted form.
            this.contact = contact;

            // Any IsSales value other than true opens the Purchases activity.
            MyUserControlList.Add(MetaData.OpenUserControlInModal(typeof(CustomerForm), Panel, null, (contact.IsSales == true) ? ActivityEnum.Sales : ActivityEnum.Purchases, contact.Code, this));
            this.Size = new System.Drawing.Size(1035, 723);
            if (disabled)
                MyUserControl.Metadata.IsDisabled = disabled;
            UpdateCaption();
        }

        /// <summary>
        /// Requires MyUserControl to be a CustomerForm; any other control makes the `as` cast yield
        /// null and the call throw.
        /// </summary>
        private void bbiContactCard_ItemClick(object sender, ItemClickEventArgs e)
        {
            ((MyUserControl as CustomerForm)).ContactCard();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditCustomer));
            this.bbiCreateDigitalClient = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDigitalClientCreate = new DevExpress.XtraBars.BarButtonItem();
            this.SuspendLayout();
            // 
            // bbiCreateDigitalClient
            // 
            this.bbiCreateDigitalClient.Caption = "Εγγραφή στο Ψηφ.πελατολόγιο";
            this.bbiCreateDigitalClient.Id = 155;
            this.bbiCreateDigitalClient.ImageOptions.SvgImage = ((SvgImage)(resources.GetObject("bbiCreateDigitalClient.ImageOptions.SvgImage")));
            this.bbiCreateDigitalClient.Name = "bbiCreateDigitalClient";
            this.bbiCreateDigitalClient.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbiCreateDigitalClient.Tag = "digitalclientCreate";
            // 
            // bbiDigitalClientCreate
            // 
            this.bbiDigitalClientCreate.Caption = "Δημιουργία εγγρ. Ψηφιακού πελ.";
            this.bbiDigitalClientCreate.Id = 155;
            this.bbiDigitalClientCreate.ImageOptions.SvgImage = ((SvgImage)(resources.GetObject("bbiDigitalClientCreate.ImageOptions.SvgImage")));
            this.bbiDigitalClientCreate.Name = "bbiDigitalClientCreate";
            this.bbiDigitalClientCreate.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbiDigitalClientCreate.Tag = "digitalclientcreate";
            // 
            // frmEditCustomer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(811, 608);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("frmEditCustomer.IconOptions.Icon")));
            this.Name = "frmEditCustomer";
            this.Text = "frmEditCustomer";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Passes the customer and menu manager straight to frmCommon&lt;Customer&gt;.
    /// </summary>
    public class frmCommonCustomer : frmCommon<Customer>
    {
        public frmCommonCustomer()
        {
        }

        public frmCommonCustomer(Customer contact, DevExpress.Utils.Menu.IDXMenuManager menuManager) : base(contact, menuManager)
        {
        }
    }
}
