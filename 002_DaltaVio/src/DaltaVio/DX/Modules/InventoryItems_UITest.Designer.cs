using System.Windows.Forms;
using DaltaVio.DX.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DaltaVio.DX.Modules
{
    public class InventoryItems_UITest : InventoryItemsColView_UI
    {
        private void InitializeComponent()
        {
            this.SuspendLayout();

            // 
            // InventoryItems_UITest
            // 
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "InventoryItems_UITest";
            this.ResumeLayout(false);
        }
    }
}
