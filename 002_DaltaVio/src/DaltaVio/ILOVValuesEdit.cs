/*
 * Exposes the title and quantity editors and shows or hides any editor, optionally keeping its
 * space while it is hidden.
 */
using DevExpress.XtraEditors;

namespace DaltaVio {
    public interface ILOVValuesEdit {
        void SetVisibility(BaseEdit baseEdit, bool makeVisible, bool preserve_space_when_hidden = false);
        TextEdit TitleEdit { get; }
        SpinEdit QuantityEdit { get; }
    }
}
