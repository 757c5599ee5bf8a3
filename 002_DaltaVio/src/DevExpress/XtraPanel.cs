using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// The panel the program's dialogs and main forms host their content in (IXtraPanel.MyPanel):
    /// a user control is placed in it through a UserContainer.
    /// </summary>
    public class XtraPanel : Panel
    {
    }
}
