using System.Windows.Forms;
using DevExpress.XtraLayout;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Forms
{
    /// <summary>
    /// Dialog that shows one list view of T records (for example the VAT rates of a country) in
    /// a layout group whose caption is LayoutGroupView.Text.
    /// </summary>
    public class frmCommonView<T> : MyXtraForm where T : ORMObject, new()
    {
        protected LayoutControl layoutControl;
        public LayoutControlGroup LayoutGroupView { get; }

        public frmCommonView()
        {
            layoutControl = new LayoutControl { Dock = DockStyle.Fill };
            layoutControl.Root.TextVisible = false;
            LayoutGroupView = layoutControl.Root.AddGroup();
            Controls.Add(layoutControl);
            Size = new System.Drawing.Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Places the view in the group, filling it.
        /// </summary>
        public void Init(Control view)
        {
            view.Dock = DockStyle.Fill;
            var item = LayoutGroupView.AddItem(string.Empty, view);
            item.TextVisible = false;
        }
    }
}
