/*
 * Exposes a panel together with a DontShow flag that callers can set.
 */
using DevExpress.XtraEditors;

namespace DaltaVio {
    public interface IXtraPanel {
        XtraPanel MyPanel { get; }

        bool DontShow { get; set; }
    }
}
