/*
 * Builds a modal form entirely in code around one custom field, lets its Save and Delete handlers
 * call the core and close the form only on success, and then reads the outcome back once
 * ShowDialog returns. The field is loaded once, before the form is built. Whether that load gives
 * null decides both add or edit mode and which controls are enabled. Changed is the only state the
 * handlers share with the caller. The fresh Field is loaded after the form is disposed, and only
 * when the dialog was opened with a positive field code.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DaltaVio.ORM;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Controls
{
    /// <summary>
    /// The dialog that adds or edits one custom field definition of an entity (customer, item,
    /// invoice) from the record's custom-fields panel: name, kind (only for a new field), list
    /// kind, required. A new field is made by CustomFields.Create for the record's entity, an
    /// existing one changed by CustomFields.Edit (renaming is refused while values are stored) or
    /// removed by CustomFields.Remove. Changed is true when something was saved.
    /// </summary>
    public class CustomFieldsDialog
    {
        /// <summary>
        /// Starts as false and is set to true by either button handler after a successful save or
        /// removal; because it is typed object, the caller tests it with a pattern match.
        /// </summary>
        public object Changed { get; private set; } = false;
        /// <summary>
        /// Filled only after a change to a field opened with a positive code; otherwise it stays
        /// null.
        /// </summary>
        public CustomField Field { get; private set; }

        /// <param name="cufi_code">The field to edit; zero or less adds a new one.</param>
        public static CustomFieldsDialog EditCustomField<T, TForm>(int cufi_code, string entity, T ormobject, Form parent)
            where T : ORMObject
            where TForm : XtraForm, new()
        {
            var dialog = new CustomFieldsDialog();
            // A code of zero or less skips the lookup entirely, so cf is null.
            CustomField cf = cufi_code > 0 ? Configuration.conn.ORMObject<CustomField>(where: $"cufi_code = {cufi_code}") : null;
            // The mode follows cf itself, not the code, so whenever the lookup gives null the
            // dialog adds a new field.
            bool isnew = cf == null;

            // The using block disposes the form and every control added to it once ShowDialog
            // returns; the click handlers capture cf, isnew and exclude from this scope.
            using (var form = new TForm())
            {
                form.Text = isnew ? "Νέο πρόσθετο πεδίο" : "Πρόσθετο πεδίο";
                form.StartPosition = FormStartPosition.CenterParent;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = form.MaximizeBox = false;
                form.ClientSize = new Size(420, 230);

                var lc = new LayoutControl { Dock = DockStyle.Fill };
                form.Controls.Add(lc);
                var te_name = new TextEdit { Text = cf?.cufi_name ?? "" };
                te_name.Properties.MaxLength = 50;
                var ic_type = new ImageComboBoxEdit();
                // the kinds the program names (their Description marks them; names in the core's resources)
                ic_type.Properties.Items.AddRange(Enum.GetValues(typeof(CustomFieldsTypesEnum)).Cast<CustomFieldsTypesEnum>()
                    .Where(t => typeof(CustomFieldsTypesEnum).GetField(t.ToString()).IsDefined(typeof(System.ComponentModel.DescriptionAttribute), false))
                    .Select(t => new DevExpress.XtraEditors.Controls.ImageComboBoxItem(tornevo.Core.API.Utils.TranslateUtils.TranslateEnum("CustomFields", t), t, -1)).ToArray());
                // Defaults to Text for a new field; the cast in the Save handler relies on
                // EditValue holding a CustomFieldsTypesEnum value.
                ic_type.EditValue = cf?.cufi_type ?? CustomFieldsTypesEnum.Text;
                ic_type.Enabled = isnew; // the kind of stored values cannot change
                var ic_list = new ImageComboBoxEdit();
                ic_list.Properties.Items.AddRange(new[] { new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resource1.CustomFields_ListType_SingleField, CustomFieldsListTypesEnum.SingleField, -1),
                    new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resource1.CustomFields_ListType_Grid, CustomFieldsListTypesEnum.Grid, -1) });
                // For a new field, the list kind starts at the enum's default value.
                ic_list.EditValue = cf?.cufi_list ?? default(CustomFieldsListTypesEnum);
                ic_list.Enabled = isnew;
                var ce_required = new CheckEdit { Checked = cf?.cufi_required ?? false };
                ce_required.Properties.Caption = "Υποχρεωτικό";

                // DialogResult None keeps a click from closing the form by itself, so a failed
                // save leaves the dialog open with the user's input.
                var bOK = new SimpleButton { Text = "Αποθήκευση", DialogResult = DialogResult.None };
                var bDelete = new SimpleButton { Text = "Διαγραφή", Visible = !isnew };
                var bCancel = new SimpleButton { Text = "Άκυρο", DialogResult = DialogResult.Cancel };

                var li_name = lc.AddItem("Όνομα", te_name);
                var li_type = lc.AddItem("Είδος", ic_type, li_name, InsertType.Bottom);
                var li_list = lc.AddItem("Λίστα", ic_list, li_type, InsertType.Bottom);
                var li_req = lc.AddItem("", ce_required, li_list, InsertType.Bottom);
                li_req.TextVisible = false;
                var li_ok = lc.AddItem("", bOK, li_req, InsertType.Bottom);
                li_ok.TextVisible = false;
                var li_del = lc.AddItem("", bDelete, li_ok, InsertType.Right);
                li_del.TextVisible = false;
                // Delete is hidden both on the button and through its layout item, so a new field
                // shows only Save and Cancel.
                li_del.Visibility = isnew ? LayoutVisibility.Never : LayoutVisibility.Always;
                var li_cancel = lc.AddItem("", bCancel, li_del, InsertType.Right);
                li_cancel.TextVisible = false;
                form.CancelButton = bCancel;

                // The record's own code, passed to Edit and Remove, is given only when the record
                // already has a positive code; an unsaved record passes null.
                int[] exclude = ormobject?.Code > 0 ? new[] { ormobject.Code } : null;

                bOK.Click += (s, e) =>
                {
                    var name = te_name.Text?.Trim() ?? "";
                    // Create takes the entity, record, kind and list kind for a new field. Edit
                    // passes only the name and required flag and keeps the stored Options, since
                    // kind and list are locked for an existing field.
                    Result r = isnew
                        ? CustomFields.Create(name, entity, ormobject, (CustomFieldsTypesEnum)ic_type.EditValue, ce_required.Checked, (CustomFieldsListTypesEnum)ic_list.EditValue)
                        : CustomFields.Edit(cf.Code, name, ce_required.Checked, cf.Options, exclude);
                    // On failure only the first error is shown, and the form stays open.
                    if (!r.Finished)
                    {
                        Configuration.Out.ShowDialog(r.GetFirstError);
                        return;
                    }
                    dialog.Changed = true;
                    form.DialogResult = DialogResult.OK;
                    form.Close();
                };
                bDelete.Click += (s, e) =>
                {
                    // The prompt names the stored field; any answer other than Yes leaves
                    // everything unchanged.
                    if (Configuration.Out.ShowQuestion($"Διαγραφή του πεδίου «{cf.cufi_name}» και των τιμών του;") != OutResult.Yes)
                        return;
                    var r = CustomFields.Remove(cf.Code, exclude);
                    if (!r.Finished)
                    {
                        Configuration.Out.ShowDialog(r.GetFirstError);
                        return;
                    }
                    dialog.Changed = true;
                    form.DialogResult = DialogResult.OK;
                    form.Close();
                };

                if (parent != null) form.ShowDialog(parent); else form.ShowDialog();
            }

            // Reloads after the form closes so Field carries the saved values; skipped when the
            // dialog was opened without a positive code.
            if (dialog.Changed is true && cufi_code > 0)
                dialog.Field = Configuration.conn.ORMObject<CustomField>(where: $"cufi_code = {cufi_code}");
            return dialog;
        }
    }
}
