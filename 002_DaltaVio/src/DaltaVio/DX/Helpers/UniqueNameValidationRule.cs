/*
 * Rejects a value that equals any name in the supplied list and accepts it otherwise.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;

namespace DaltaVio.DX.Helpers
{
    /// <summary>
    /// This class allows to guarantee unique names.
    /// </summary>
    public class UniqueNameValidationRule : ValidationRule
    {
        System.Collections.Generic.List<string> values;

        public UniqueNameValidationRule(System.Collections.Generic.List<string> values)
        {
            this.values = values;
        }

        public override bool Validate(System.Windows.Forms.Control control, object value)
        {
            // A non-string value makes this cast throw, while null passes unless the list itself
            // contains null.
            var val = (string)value;
            foreach (var item in values)
            {
                // Case-sensitive ordinal comparison, so "Name" and "name" count as different.
                if (string.Equals(val, item))
                    return false;
            }
            return true;
        }
    }
}
