/*
 * Builds, entirely in code, a panel for entering a fraction between 0 and 1 shown as a percentage,
 * with OK and Cancel buttons in a borderless group below the editor. The buttons are exposed as
 * properties so the caller can handle their clicks. PercentageValue reads the editor, and Init,
 * called last in the constructor, resets it to 0.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using System.Windows.Forms;

namespace DaltaVio.DX.Controls {
    internal class ucPercentage : XtraUserControl {
        public SpinEdit Percentage_se { get; set; }
        public SimpleButton OK_sb { get; set; }
        public SimpleButton Cancel_sb { get; set; }

        internal ucPercentage() {
            Percentage_se = new() {
                Name = "percentage_se"
            };

            // The "p" mask shows the stored fraction as a percentage, so 0.25 displays as 25%. The
            // 0.1 increment moves the value in 10-point steps, clamped to 0 through 1.
            Percentage_se.Properties.Mask.EditMask = "p";
            Percentage_se.Properties.MinValue = 0;
            Percentage_se.Properties.MaxValue = 1;
            Percentage_se.Properties.Increment = 0.1M;
            Percentage_se.Properties.Mask.UseMaskAsDisplayFormat = true;

            OK_sb = new SimpleButton() {
                Name = "btnOK",
                Text = Resource1.PercentageUC_CalculateAmount
            };

            OK_sb.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
            OK_sb.Appearance.ForeColor = DevExpress.LookAndFeel.DXSkinColors.ForeColors.ControlText;

            Cancel_sb = new SimpleButton() {
                Name = "btnCancel",
                Text = Resource1.Cancel
            };

            LayoutControl layoutCntrl = new() {
                Dock = DockStyle.Fill
            };

            Controls.Add(layoutCntrl);

            var liPercentage = layoutCntrl.Root.AddItem();
            liPercentage.Name = "percentage_li";
            liPercentage.Control = Percentage_se;
            liPercentage.Text = Resource1.Percentage;

            var group = layoutCntrl.Root.AddGroup();
            group.Name = "GroupButtons";
            group.GroupBordersVisible = false;

            // The empty space item serves as the anchor: the OK item is placed above it, and
            // Cancel is placed to the right of OK.
            var emptySpace = new EmptySpaceItem();
            emptySpace.Parent = group;

            var liOK = group.AddItem(emptySpace, InsertType.Top);
            liOK.Name = "liButtonOK";
            liOK.Control = OK_sb;
            liOK.Text = "OK Button";
            liOK.TextVisible = false;
            liOK.SizeConstraintsType = SizeConstraintsType.Custom;
            // Both buttons keep a 25-pixel height and may grow from 60 to 200 pixels wide.
            liOK.MaxSize = new(200, 25);
            liOK.MinSize = new(60, 25);

            var li = group.AddItem(liOK, InsertType.Right);
            li.Name = "liButton";
            li.Control = Cancel_sb;
            li.Text = "Cancel Button";
            li.TextVisible = false;
            li.SizeConstraintsType = SizeConstraintsType.Custom;
            li.MaxSize = new(200, 25);
            li.MinSize = new(60, 25);

            Controls.Add(layoutCntrl);

            Init();
        }

        /// <summary>
        /// Can be called again to reset the editor before the panel is reused.
        /// </summary>
        internal void Init() {
            Percentage_se.EditValue = 0;
        }

        public decimal? PercentageValue {
            get {
                // Returns a number only when EditValue holds a boxed decimal. Null, or any other
                // boxed type such as int, gives null.
                if (Percentage_se.EditValue is decimal d) return d;
                return null;
            }
        }
    }
}
