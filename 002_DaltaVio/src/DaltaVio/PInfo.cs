using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DaltaVio
{
    /// <summary>
    /// A value for the controls of a form named in ControlNames (for example the fields filled
    /// from a VAT-number lookup); see MetaData.PopulateControls.
    /// </summary>
    public class PInfo
    {
        public PInfo(List<string> controlNames, object value)
        {
            ControlNames = controlNames;
            Value = value;
        }

        public List<string> ControlNames { get; }
        public object Value { get; }
    }

    public partial class MetaData
    {
        /// <summary>
        /// Writes each value into the controls of that name found under root: the edit value of an
        /// editor, the text of any other control. Names not found are skipped.
        /// </summary>
        public static void PopulateControls(Control root, List<PInfo> pInfos)
        {
            foreach (var p in pInfos)
                foreach (var name in p.ControlNames)
                    foreach (var c in root.Controls.Find(name, true))
                    {
                        if (c is BaseEdit be)
                            be.EditValue = p.Value;
                        else
                            c.Text = p.Value?.ToString();
                    }
        }
    }
}
