/*
 * Contract for a page control: its list type and page type, saving everything, exporting
 * asynchronously by kind with extra arguments, and binding form controls. The BindingSource is
 * passed by reference, so an implementation may replace the caller's instance.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DaltaVio {
    public interface IUCExtension {
        Type ListType { get; }
        bool SaveAll();
        Task<bool> Export(ExportKind exportkind, params object[] obj);
        PageType PageType { get; }
        void BindFormControls(ref BindingSource source);
    }
}
