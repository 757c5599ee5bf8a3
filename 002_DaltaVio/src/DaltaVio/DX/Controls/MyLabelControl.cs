using DevExpress.XtraEditors;

namespace DaltaVio.DX.Controls
{
    /// <summary>
    /// Label of the message boxes (ucMessageBox): an HTML label whose text may wrap.
    /// </summary>
    public class MyLabelControl : LabelControl
    {
        public MyLabelControl()
        {
            AutoSizeMode = LabelAutoSizeMode.Vertical;
        }
    }
}
