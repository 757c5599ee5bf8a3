/*
 * Keeps the first button of a button editor captioned with the selected country's VAT-number
 * prefix, and validates the typed number through Customers.ValidateVATIN, returning the validated
 * value or an error.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using static DevExpress.XtraEditors.Controls.EditorButtonCollection;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core;

namespace DaltaVio.DX.Controls
{
    public static class CustomerAFMEditor
    {
        internal static void UpdateButtons(this ButtonEdit editor, int? cntr_code, int? cntr_code_owner = null) => editor.Properties.UpdateButtons(cntr_code, cntr_code_owner);
        /// <summary>
        /// Needs at least one button, since First() throws on an empty collection. A cntr_code that
        /// matches no country leaves the buttons untouched. The prefix button is hidden when the
        /// prefix is blank or the country is the owner country.
        /// </summary>
        internal static void UpdateButtons(this RepositoryItemButtonEdit editor, int? cntr_code, int? cntr_code_owner = null)
        {
            EditorButton button = editor.Buttons.First();
            Country xxx = Data.Countries.FirstOrDefault(x => x.Code == cntr_code);
            if(xxx is not null && xxx.VatinPrefix != button.Caption)
            {
                // Clearing and re-adding only the first button drops any other buttons the editor
                // had.
                editor.Buttons.Clear();
                button.Caption = xxx.VatinPrefix;
                editor.Buttons.Add(button);
                button.Visible = !string.IsNullOrWhiteSpace(xxx.VatinPrefix) && cntr_code_owner != xxx.Code;
            }
            if(xxx is not null)
            {
                button.Visible = !string.IsNullOrWhiteSpace(xxx.VatinPrefix) && cntr_code_owner != xxx.Code;
            }

        }
        /// <summary>
        /// EditValue must be non-null, since it is converted with ToString. When metadata is given,
        /// the error is also shown on the editor and the result is marked Handled. On success the
        /// result carries the first item of the validation output.
        /// </summary>
        internal static tornevo.Core.API.Result<string> Validate(this ButtonEdit editor, int? specific_country, MetaData metadata)
        {
            tornevo.Core.API.Result<string> r = new tornevo.Core.API.Result<string>();

            string afm = editor.EditValue.ToString();

            var validation = Customers.ValidateVATIN(afm, specific_country, true);
            if ( !validation.Finished )
            {
                r.AddError(Resource1.AFM_is_not_valid, null, null, null);
                if(metadata is not null)
                {
                    metadata.SetError(editor, Resource1.AFM_is_not_valid);
                    r.Handled = true;
                }
                return r;
            } else
            {
                r.Object = validation.Object.Item1;
            }

            return r;
        }

    }
}
