/*
 * Lets the user pick a single voucher type by checking one leaf of the tree. Any check, whether by
 * mouse or by Ctrl plus a digit, first clears every check and the selection. It then looks up the
 * voucher type from the node's Tag and keeps the check only if a type exists and its module
 * availability passes or the error prompt is not answered with OK. Inactive or disabled types are
 * hidden, and parent nodes draw no checkbox.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using tornevo.Core;
using tornevo.Core.API;
using static tornevo.Core.Configuration;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System.Windows.Forms;
using System;
using System.Linq;
using DaltaVio;

namespace DevExpress.MailClient.Win
{
    public class ucInvoicesTreeForSelection : ucInvoicesTree
    {
        /// <summary>
        /// Holds the node accepted by the last check attempt, and stays null after a refused one.
        /// </summary>
        public TreeListNode SelectedNode { get; protected set; }
        protected override bool ShowOnlyIfModuleAvailable() {
            return true;
        }

        public ucInvoicesTreeForSelection():base(true)
        {
            treeList1.OptionsView.ShowCheckBoxes = true;
            treeList1.BeforeCheckNode +=new CheckNodeEventHandler(treeList1_BeforeCheckNode);
            treeList1.CustomDrawNodeCheckBox += new CustomDrawNodeCheckBoxEventHandler(treeList1_CustomDrawNodeCheckBox);
            treeList1.KeyDown += new KeyEventHandler(treeList1_KeyDown);
            treeList1.CustomRowFilter += TreeList1_CustomRowFilter;
            
        }
        private void TreeList1_CustomRowFilter(object sender, CustomRowFilterEventArgs e)
        {
            // Only nodes whose Data is an int voucher code are filtered, and a code with no
            // matching voucher type stays visible.
            if (e.Node.Data is int)
            {
                int voucherCode = (int)e.Node.Data;                
                var vt = PersistentData.ObjectLists.GetVoucherType(voucherCode);
                if (vt != null && (vt.IsNotActiveByUser || !vt.Enabled))
                {
                    e.Visible = false;
                    e.Handled = true;
                }
            }            
        }

        void treeList1_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+0 to Ctrl+9 map to the first ten visible leaves in node-list order, so Ctrl+2
            // checks the third visible leaf.
            for (var i = 0; i < 10; i++)
                if (e.Modifiers == Keys.Control && e.KeyCode == (Keys)Enum.Parse(typeof(Keys),"D"+i.ToString()))
                {
                    var node = treeList1.GetNodeList().Where(p => !p.HasChildren && p.Visible).ElementAtOrDefault(i);
                    if (node != null)
                    {
                        PrepareForCheck(node);
                        node.Checked = true;
                    }
                }
        }

        bool PrepareForCheck(TreeListNode node)
        {
            treeList1.UncheckAll();
            SelectedNode = null;
            // Matches by comparing string forms of the code and the Tag, so a node whose Tag is
            // not an int never matches.
            var voucherType = PersistentData.ObjectLists.VoucherTypes.FirstOrDefault(p => node.Tag is int && p.Code.ToString() == node.Tag.ToString());
            if (voucherType == null) return false;
            var availableResult = voucherType.AvailableInModuleResult;
            // Answering the error prompt with anything but OK still selects the node.
            if (!availableResult.Finished)
                if (Out.ShowError(availableResult.GetFirstError.Message
                            , DaltaVio.Resource1.Support_ContactUsForModuleUpgrade)== OutResult.OK)
                    return false;
            SelectedNode = node;
            return true;            
        }

        void treeList1_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            // A refused check leaves the node unchecked, and the earlier checks are already
            // cleared.
            e.CanCheck = PrepareForCheck(e.Node);
        }

        void treeList1_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            // Marking the event handled skips drawing the box, so only leaves look checkable.
            if (e.Node.Nodes != null && e.Node.Nodes.Count > 0) e.Handled = true;
        }

        void treeList1_AfterCheckNode(object sender, NodeEventArgs e)
        {
            SelectedNode = e.Node;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }        
    }
}
