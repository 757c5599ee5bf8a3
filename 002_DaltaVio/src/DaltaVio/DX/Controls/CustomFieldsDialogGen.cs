/*
 * Closes the generic user control over CustomField without adding members.
 */
using DevExpress.Utils;
using DevExpress.XtraLayout;
using tornevo.Core;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Controls
{
    public class CustomFieldsDialogGen : MyUserControl<CustomField>
    {
    }
}
