using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;

namespace DaltaVio.DX.Forms
{
    /// <summary>
    /// Splash screen without a caption bar that the user can move by dragging the controls given
    /// to SetDraggableControls.
    /// </summary>
    public class MovableSplashScreen : SplashScreen
    {
        private Point? dragOffset;

        public void SetDraggableControls(Control[] controls)
        {
            foreach (var c in controls)
            {
                c.MouseDown += (s, e) => { if (e.Button == MouseButtons.Left) dragOffset = new Point(Cursor.Position.X - Left, Cursor.Position.Y - Top); };
                c.MouseMove += (s, e) => { if (dragOffset.HasValue) Location = new Point(Cursor.Position.X - dragOffset.Value.X, Cursor.Position.Y - dragOffset.Value.Y); };
                c.MouseUp += (s, e) => dragOffset = null;
            }
        }
    }
}
