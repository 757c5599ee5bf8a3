/*
 * Opens an item edit dialog. In inventory mode, for a saved item that has a counterpart
 * (InventoryPair.BothExist), it fills three tabs: the item, its counterpart, and an inventory
 * report built on whichever of the two is the sales item. In every other case, only the item's own
 * ItemForm is placed in Panel. SetupItem and SetupReport wrap MetaData.OpenUserControlInModal for
 * each panel.
 */
using DaltaVio.DX.Modules;
using DevExpress.XtraTreeList;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using System.Collections.Generic;
using System.Windows.Forms;
using alneria.ORM.Model;

namespace DaltaVio.DX.Forms
{
    public class frmEditItem : frmCommonEdit
    {
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private System.ComponentModel.IContainer components = null;

        public frmEditItem()
        {
        }

        /// <summary>
        /// vouchertypes goes to the base form and is also prefilled into ItemForm under the
        /// checked-list key.
        /// </summary>
        public frmEditItem(Item item, List<int> vouchertypes, bool inventorymode, DevExpress.Utils.Menu.IDXMenuManager menuManager) : base(item, vouchertypes, menuManager)
        {
            // Returns before any tab or control is built if the base already cancelled or aborted.
            if (DialogResult == DialogResult.Cancel || DialogResult == DialogResult.Abort)
                return;
            RibbonSimplified = true;

            Item other = null;
            InventoryPair inventoryPair = null;
            // Code > 0 limits the pair lookup to items that are already saved; new items get a
            // single panel.
            if (inventorymode && item.Code>0)
            {
                inventoryPair = new InventoryPair(item);
                if (inventoryPair.BothExist)
                {
                    // The tab1 caption follows the item's own IsSales, so tab1 is labelled sales
                    // or purchases to match the item.
                    string purchasecaption = item.IsSales ? Resource1.ItemForm_ItemSales : Resource1.ItemForm_ItemPurchases;
                    EnableTab("tab1", item, purchasecaption);

                    // `other` is assigned only here, so it stays null in every case without a
                    // pair, and the check below then skips Panel2.
                    other = inventoryPair.FindOtherItem(item);

                    string salescaption = other.IsSales ? Resource1.ItemForm_ItemSales : Resource1.ItemForm_ItemPurchases;
                    EnableTab("tab2", other, salescaption);
                    EnableTab("tab3", item, Resource1.ItemForm_InventoryItemsReport);
                }
            }
            if (item != null)
                MyUserControlList.Add(SetupItem(Panel, item, new Dictionary<string, object>() { { "invoicetypesItemsCheckedListBoxEdit", vouchertypes } }));
            if (other != null)
            {
                MyUserControlList.Add(SetupItem(Panel2, other));
            }
            // The pair is null outside inventory mode or for unsaved items; `?? false` turns that
            // into no report.
            if (inventoryPair?.BothExist ?? false)
            {
                // The report is always built on the sales member. For example, if `item` is the
                // purchase side, Panel3 shows `other`.
                var m = item.IsSales ? item : other;
                MyUserControlList.Add(SetupReport(Panel3, m));
            }

            // Cancel is set as the default result after setup.
            DialogResult = DialogResult.Cancel;
            UpdateCaption();

            RibbonPageCaption = Resource1.Item;
        }


        /// <summary>
        /// The report control always opens with the Sales activity, whatever side the given item is
        /// on.
        /// </summary>
        private MyUserControl SetupReport(DevExpress.XtraEditors.PanelControl panel, Item item, Dictionary<string, object>? prefilled = null)
        {
            var ic = MetaData.OpenUserControlInModal(typeof(InventoryItemsUC), panel, prefilled, tornevo.Core.ActivityEnum.Sales, item.Code, this);
            return ic;
        }

        private MyUserControl SetupItem(DevExpress.XtraEditors.PanelControl panel, Item item, Dictionary<string, object>? prefilled = null)
        {
            var ic = MetaData.OpenUserControlInModal(typeof(ItemForm), panel, prefilled, item.IsSales ? tornevo.Core.ActivityEnum.Sales : tornevo.Core.ActivityEnum.Purchases, item.Code, this);
            return ic;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditItem));
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.SuspendLayout();
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "ribbonPageGroup1";
            // 
            // frmEditItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(811, 608);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("frmEditItem.IconOptions.Icon")));
            this.Name = "frmEditItem";
            this.Text = "frmEditItem";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Passes the item, prefilled voucher types and menu manager through to frmCommon&lt;Item&gt;.
    /// </summary>
    public class frmCommonEdit : frmCommon<Item>
    {
        public frmCommonEdit()
        {
        }

        public frmCommonEdit(Item item, List<int> prefilledvouchertypes, DevExpress.Utils.Menu.IDXMenuManager menuManager) : base(item, prefilledvouchertypes, menuManager)
        {
        }
    }
}
