/*
 * Turns the editor values held in DevExpress LayoutControls into labelled text lines and puts that
 * text on the Windows clipboard, and separately builds hint text describing what input a single
 * editor accepts. CopyValues walks one layout's editor items and formats each value through
 * FormatEditValue; both CopyValuesToClipboard overloads take its string and hand it to
 * CopyToClipboard, which sets the clipboard inside ResultUIExecutor.RunUI. The copy and clipboard
 * methods report problems through Result objects, catching exceptions and recording them on the
 * result they return. GetExtraInfoForControl stands apart, reading an editor's options, mask or
 * format and joining them into one hint string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using DaltaVio.DX.Forms;

namespace DaltaVio.DX.Controls.DXLayout
{
    public static class DXLayoutExt_CopyValues
    {
        /// <summary>
        /// Copies values from all LayoutControls within the specified form to the clipboard.
        /// </summary>
        /// <param name="parentForm">The form containing the LayoutControls.</param>
        public static Result<bool> CopyValuesToClipboard(Form parentForm)
        {
            Result<bool> res = new Result<bool>();
            // The form text is read before the try block so that it is available to every log and
            // error message, including the one in the catch.
            string formName = FormUtils.GetText(parentForm);
            try
            {
                // Create a StringBuilder to accumulate the text from each LayoutControl
                StringBuilder sb = new StringBuilder();

                // Ensure that the form is valid
                if (parentForm != null)
                {
                    // Find all LayoutControls in the form
                    var layoutControls = FormUtils.GetAll<LayoutControl>(parentForm, true);

                    // Each layout is copied on its own. When res.Check on its result does not
                    // report Finished, only a log line is written and the loop goes on to the next
                    // layout, so one failing layout does not stop the rest being copied.
                    foreach (var layoutControl in layoutControls)
                    {
                        var result = layoutControl.CopyValues();
                        if (res.Check(result).Finished)
                        {
                            // A layout without editor items yields an empty string, which adds a
                            // blank line here. Blank lines at the very ends are removed by the
                            // Trim below; blank lines between blocks remain.
                            sb.AppendLine(result.Object);
                            Log.WriteLine($"Copied values from layout control {layoutControl.GetText()} in form: {formName}");
                        }
                        else
                        {
                            Log.WriteLine($"Error copying values from layout control {layoutControl.GetText()} in form: {formName}");
                        }                       
                    }

                    // Join the copied text 
                    var clipboardText = sb.ToString().Trim();

                    // Set the combined text to the clipboard
                    if (!string.IsNullOrWhiteSpace(clipboardText))
                    {
                        // The clipboard is only written when there is visible text, so a form
                        // whose layouts hold no editors leaves the existing clipboard content as
                        // it was.
                        res.Check(CopyToClipboard(clipboardText));
                    }

                }
                else
                {
                    // Reached only when parentForm is null.
                    res.AddError($"No LayoutControl found in the form {formName}.");
                }

            }
            catch (Exception ex)
            {
                res.AddException($"Error copying values from form {formName}.", ex);
            }

            return res;
        }

        /// <summary>
        /// Copies all data from a LayoutControl to the clipboard.
        /// </summary>
        /// <param name="layoutControl">LayoutControl to copy data from.</param>
        public static Result<bool> CopyValuesToClipboard(LayoutControl layoutControl)
        {
            Result<bool> res = new Result<bool>();
            try
            {
                // onlyVisible is left at its default of false, so hidden items are copied as well.
                var result = layoutControl.CopyValues();

                // When copying reported errors the method returns before touching the clipboard,
                // and the errors are carried back on res.
                if (res.Check(result).HasErrors)
                    return res;

                var clipboardText = result.Object;

                // Set the combined text to the clipboard
                if (!string.IsNullOrWhiteSpace(clipboardText))
                {
                    res.Check(CopyToClipboard(clipboardText));
                }
            }
            catch (Exception ex)
            {
                res.AddException("Error copying values to clipboard", ex);
            }

            return res;
        }

        /// <summary>
        /// Clipboard.SetText throws on a null or empty string, which is why both callers test for
        /// non-whitespace text first. RunUI receives res so that any failure is recorded there, and
        /// Object becomes true only when res reports Finished afterwards.
        /// </summary>
        private static Result<bool> CopyToClipboard(string clipboardText)
        {
            var res = new Result<bool>();
            ResultUIExecutor.RunUI("Copying values to clipboard", res, () =>
            {
                Clipboard.SetText(clipboardText);
            });
            if (res.Finished) res.Object = true;
            return res;
        }


        /// <summary>
        /// Copies all data from a LayoutControl as a string
        /// </summary>
        /// <param name="layoutControl">LayoutControl to copy data from.</param>
        public static Result<string> CopyValues(this LayoutControl layoutControl, bool onlyVisible = false)
        {
            Result<string> res = new Result<string>();
            try
            {
                // Retrieve all LayoutControlItems that contain editors
                var allItems = layoutControl.GetAllLayoutItems(new[] { typeof(BaseEdit) }, onlyVisible).ToList();

                // With no editor items the result is an empty string with no header line, which
                // makes the single-layout overload skip the clipboard.
                if (allItems.Count() == 0)
                {
                    res.Object = "";
                    return res;
                }

                var sb = new StringBuilder(); ;
                // Each layout's block starts with a header line built from the layout's text, so
                // blocks from several layouts can be told apart on the clipboard.
                sb.AppendLine($"---- {layoutControl.GetText()} ----");


                // Iterate over each LayoutControlItem
                foreach (var item in allItems)
                {
                    // Get the control (editor) associated with the item
                    if (item.Control is BaseEdit editor)
                    {
                        // Get the raw value
                        object value = editor.EditValue;

                        // Format the value according to the control type
                        string formattedValue = FormatEditValue(editor, value);


                        // Trim(':') strips colons from both ends of the caption before ": " is
                        // appended, so a caption "Name:" holding "Ann" gives "Name: Ann" rather
                        // than "Name:: Ann".
                        sb.AppendLine($"{item.Text.Trim(':')}: {formattedValue}");
                    }
                }

                // The outer Trim removes the newline left by the last AppendLine.
                res.Object = sb.ToString().Trim();

            }
            catch (Exception ex)
            {
                res.AddException("Error copying values", ex);
            }

            return res;
        }

        /// <summary>
        /// Tries to fill extra info based on the control's type.
        /// Example:
        /// Hint: Set an item code from the options list
        /// Options: A => Alpha; B => Beta; C => Gamma
        /// </summary>
        /// <param name="control"></param>
        /// <param name="maxItems">The maximum amount of elements to get from the datasource</param>
        /// <param name="separator">Separator to use between the different elements</param>
        /// <see cref="FormUtils.AddNotes(DevExpress.XtraEditors.XtraForm, string, double, DevExpress.XtraEditors.PanelControl)"/>      
        public static string GetExtraInfoForControl(Control control, int maxItems=10, string separator=" | ")
        {    
            // Each branch adds zero or more sections to texts. The branches are tested in order
            // and only the first matching type is used, so an editor that matches an earlier type
            // never reaches the TextEdit/ButtonEdit branch further down.
            List<string> texts = new List<string> { };

            if (control is GridLookUpEdit grdLookUpE)
            {
                if (grdLookUpE.Properties.DataSource is IEnumerable enumerable)
                {
                    string displayMember = grdLookUpE.Properties.DisplayMember;
                    string valueMember = grdLookUpE.Properties.ValueMember;

                    var optionsTexts = new List<string> { };
                    foreach (var item in enumerable)
                    {
                        (object value, string text) = grdLookUpE.Properties.GetTextValue(item);
                        optionsTexts.Add($"{text} => {value}");

                        // The limit is checked after adding, so at least one option is always
                        // listed: with maxItems 10 and 25 rows, 10 are listed, and with maxItems 0
                        // the first row is still added before the loop breaks.
                        if (optionsTexts.Count >= maxItems) break;
                    }

                    // This branch adds only the options section, without a hint line.
                    texts.Add("Options: " + TextUtils.ToText(optionsTexts, "; "));
                }
            }
            else if (control is ComboBoxEdit comboBoxEdit)
            {
                var items = comboBoxEdit.Properties.Items;
                // When the item collection is null nothing is added, and the method falls through
                // to return an empty string.
                if (items != null)
                {
                    texts.Add($"Hint: Set an item caption from the options list");
                    var optionsTexts = new List<string> { };
                    foreach (var item in items)
                    {
                        var asString = item.ToString()!;
                        optionsTexts.Add(asString);

                        if (optionsTexts.Count >= maxItems) break;
                    }

                    texts.Add("Options: " + TextUtils.ToText(optionsTexts, "; "));
                }
            }
            else if (control is LookUpEdit look_ue)
            {
                if (look_ue.Properties.DataSource is IEnumerable look_enumerable)
                {
                    texts.Add("Hint: Choose an item's code from the options list");
                    var optionsTexts = new List<string> { };
                    foreach (var item in look_enumerable)
                    {
                        (object value, string text) = look_ue.Properties.GetTextValue(item);
                        optionsTexts.Add($"{text} => {value}");

                        if (optionsTexts.Count >= maxItems) break;
                    }

                    texts.Add("Options: " + TextUtils.ToText(optionsTexts, "; "));
                }
            }
            else if (control is SpinEdit spinEdit)
            {
                texts.Add($"Hint: Only numbers are allowed");


                // The edit mask is listed only when its text is non-empty.
                string editMask = spinEdit.Properties.EditMask.ToString();
                if (editMask != null && !string.IsNullOrEmpty(editMask)) texts.Add($"Mask: {editMask}");
            }
            else if (control is DateEdit dateEdit )
            {
                // Date editors get a format section only, and nothing at all when no edit format
                // string is set.
                string format = dateEdit.Properties.EditFormat.FormatString;
                if (format != null && !string.IsNullOrEmpty(format)) texts.Add("Format: " + format);
            }
            else if (control is BaseEdit editControl && (control is TextEdit || control is ButtonEdit))
            {
                texts.Add($"Hint: Set any text value (without the caption text)");
                // The format is read from the edit format, not the display format used when values
                // are copied.
                string format = editControl.Properties.EditFormat.FormatString;
                if (format != null && !string.IsNullOrEmpty(format)) texts.Add("Format: " + format);
            }
            else if (control is CheckEdit checkEdit)
            {
                // The two options show the values stored for the checked and unchecked states, for
                // example "Yes => True; No => False" when those are booleans.
                var optionsTexts = new List<string>
                {
                    $"Yes => {checkEdit.Properties.ValueChecked.ToDefaultString()}",
                    $"No => {checkEdit.Properties.ValueUnchecked.ToDefaultString()}"
                };

                texts.Add("Options: " + TextUtils.ToText(optionsTexts, "; "));
            }

            else if (control is RadioGroup radioGroup)
            {
                // All radio items are listed; maxItems does not apply in this branch.
                var items = radioGroup.Properties.Items.Cast<DevExpress.XtraEditors.Controls.RadioGroupItem>();
                var optionsTexts = items.Select(x => $"{x.Description} => {x.Value}"); 

                texts.Add("Options: " + TextUtils.ToText(optionsTexts, "; "));
            }

            string result;
            // The sections are joined with separator, so a hint and an options section become
            // "Hint: ... | Options: ..." with the default separator. Control types matching no
            // branch yield an empty string.
            if (texts.Count>0)
                result = TextUtils.ToText(texts, separator);
            else
                result = string.Empty;
            return result;
        }

        private static string FormatEditValue(BaseEdit editor, object value)
        {
            // A null value gives an empty string, so the copied line reads "Caption: " with
            // nothing after it.
            if (value == null) return string.Empty;            
            if (editor is LookUpEdit lkEditor)
            {
                // Lookup editors show both the display text and the stored key, as "display =>
                // key".
                return $"{lkEditor.Properties.GetDisplayText(value)} => {value.ToDefaultString()}";
            }

            if (editor is GridLookUpEdit gridEditor)
            {                
                return $"{gridEditor.Properties.GetDisplayText(value)} => {value.ToDefaultString()}";
            }

            if (editor is DateEdit dateEditor && value is DateTime dateTimeValue)
            {
                // Use the editor's format specified
                string format = dateEditor.Properties.DisplayFormat.FormatString;
                // Without a display format string the DateTime's default culture formatting is
                // used.
                return string.IsNullOrEmpty(format) ? dateTimeValue.ToString() : dateTimeValue.ToString(format);
            }

            if (editor is TimeEdit timeEditor && value is DateTime timeValue)
            {
                // Assuming timeEditor.Properties.DisplayFormat.FormatString is something like "HH:mm" or "hh:mm tt"
                string format = timeEditor.Properties.DisplayFormat.FormatString;
                // Without a display format, time editors fall back to a 24-hour "HH:mm:ss" form.
                return string.IsNullOrEmpty(format) ? timeValue.ToString("HH:mm:ss") : timeValue.ToString(format);
            }

            if (editor is CheckEdit checkBoxEditor)
            {
                // The display text is looked up from the editor's EditValue, which CopyValues
                // passes in as value, so both halves describe the same value.
                string text = checkBoxEditor.Properties.GetDisplayText(checkBoxEditor.EditValue);
                return $"{text} => {value.ToDefaultString()}";
            }

            if (editor is ToggleSwitch toggleSwitch)
            {
                string text = toggleSwitch.Properties.GetDisplayText(value);
                return $"{text} => {value.ToDefaultString()}";
            }

            if (editor is BaseSpinEdit spinEditor)
            {
                string format = spinEditor.Properties.DisplayFormat.FormatString;
                // When there is no format string or the value cannot be formatted, this branch
                // does not return and the value reaches the later checks and finally
                // value.ToString().
                if (!string.IsNullOrEmpty(format) && value is IFormattable formattable)
                {
                    return formattable.ToString(format, System.Globalization.CultureInfo.CurrentCulture);
                }
            }
            

            if (editor is ComboBoxEdit comboBoxEditor)
            {
                return comboBoxEditor.Properties.GetDisplayText(value);
            }

            if (editor is RadioGroup radioGroup)
            {
                var selectedItem = radioGroup.Properties.Items
                    .Cast<DevExpress.XtraEditors.Controls.RadioGroupItem>() 
                    .FirstOrDefault(item => object.Equals(item.Value, value));

                // object.Equals is used, so an item matches only when its stored Value equals the
                // edit value, including its type; with no match the raw value's text stands in for
                // the description.
                var text = selectedItem?.Description ?? value.ToString();
                return $"{text} => {value.ToDefaultString()}";
            }

            // Every editor type not handled above is copied with its value's plain ToString text.
            return value.ToString();
        }



    }
}
