/*
 * Builds small modal dialogs in code and supplies the colours for dialog kinds and button results.
 * NewDialog makes a fixed-size centred form with the body text docked at the top. Each lookup then
 * adds its own control and brings it to the front so that it docks below that text. ShowListLookup
 * and ShowTileLookup add a bottom button bar through AddButtons, whose buttons close the dialog
 * with their DialogResult. ToDialogResult turns a button set into its ordered results.
 * DialogPanelControl reuses DialogTypeToColor for the status band.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using tornevo.Core;

namespace DaltaVio
{
    /// <summary>
    /// The dialogs XtraOut builds itself (lookups shown as a drop-down list, a list or a row of
    /// buttons), the colours of dialog kinds and results, and the status panel of the flow views.
    /// </summary>
    public static class XtraOutExtra
    {
        public static Color DialogTypeToColor(DialogType dialogtype)
        {
            // Any dialog kind not listed, including an unnamed enum value, gets Color.Empty, which
            // callers treat as "no colour".
            switch (dialogtype)
            {
                case DialogType.Error: return DXSkinColors.FillColors.Danger;
                case DialogType.Warning: return DXSkinColors.FillColors.Warning;
                case DialogType.Success: return DXSkinColors.FillColors.Success;
                case DialogType.Question: return DXSkinColors.FillColors.Question;
                case DialogType.Information: return DXSkinColors.FillColors.Primary;
                default: return Color.Empty;
            }
        }

        /// <summary>
        /// The TryAgain and Continue results of newer WinForms (10 and 11); .NET Framework has no
        /// names for them, the Cancel/Try again/Continue dialog (OutChoices.CancelTryContinue) uses them.
        /// </summary>
        public const DialogResult DialogResultTryAgain = (DialogResult)10, DialogResultContinue = (DialogResult)11;

        /// <summary>The CancelTryContinue buttons of newer WinForms (6).</summary>
        public const MessageBoxButtons MessageBoxButtonsCancelTryContinue = (MessageBoxButtons)6;

        /// <summary>The buttons of a MessageBoxButtons choice, in order, as the dialog arguments take them.</summary>
        public static DialogResult[] ToDialogResult(this MessageBoxButtons buttons)
        {
            // Each array keeps the left-to-right order of the buttons, so the first entry is the
            // leftmost button.
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                // The switch can match the named constant because it is a compile-time value of 6,
                // which this framework's enum has no member for.
                case MessageBoxButtonsCancelTryContinue: return new[] { DialogResult.Cancel, DialogResultTryAgain, DialogResultContinue };
                // MessageBoxButtons.OK and any other value fall here and give a single OK button.
                default: return new[] { DialogResult.OK };
            }
        }

        /// <summary>The buttons of a choice set (the MessageBoxButtons of the same name).</summary>
        public static DialogResult[] ToDialogResult(this OutChoices choices)
        {
            // CancelTryContinue is handled first because no MessageBoxButtons member shares its
            // name.
            if (choices == OutChoices.CancelTryContinue)
                return MessageBoxButtonsCancelTryContinue.ToDialogResult();
            // The conversion goes by name; for example OutChoices.YesNo parses to
            // MessageBoxButtons.YesNo. If no member has the name, buttons stays 0, which is
            // MessageBoxButtons.OK, so the result is a single OK.
            System.Enum.TryParse(choices.ToString(), out MessageBoxButtons buttons);
            return buttons.ToDialogResult();
        }

        public static Color DialogResultToColor(DialogResult result)
        {
            switch (result)
            {
                // OK and Yes share the primary colour, so the accepting button stands out; No,
                // Cancel and Ignore stay uncoloured.
                case DialogResult.OK:
                case DialogResult.Yes:
                    return DXSkinColors.FillColors.Primary;
                case DialogResult.Abort:
                    return DXSkinColors.FillColors.Danger;
                case DialogResult.Retry:
                    return DXSkinColors.FillColors.Warning;
                default:
                    return Color.Empty;
            }
        }

        /// <summary>
        /// A drop-down of the items (their columns, else their caption) with the buttons of choices;
        /// returns the picked item and the button pressed.
        /// </summary>
        public static (T value, OutResult choice) ShowListLookup<T>(string bodytext, List<T> datasource, string title = null, Form parentform = null, OutChoices choices = OutChoices.OKCancel, string[] columns = null)
        {
            using (var form = NewDialog(bodytext, title))
            {
                var lookup = new LookUpEdit { Dock = DockStyle.Top };
                lookup.Properties.DataSource = datasource;
                // Items are shown by a property named Caption unless explicit columns are given,
                // so T needs such a property for the text to appear.
                lookup.Properties.DisplayMember = nameof(tornevo.Core.ORM.Model.CodeCaptionPair.Caption);
                if (columns != null)
                    foreach (var c in columns) lookup.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo(c, c));
                // The first item is preselected, so pressing OK without touching the lookup
                // returns datasource[0]; an empty list leaves EditValue unset.
                if (datasource.Count > 0) lookup.EditValue = datasource[0];
                form.Controls.Add(lookup);
                // Docking runs from the back of the z-order to the front. Bringing the lookup to
                // the front docks it after the body label, so it sits beneath the label instead of
                // above it.
                lookup.BringToFront();

                // Only OK and YesNo get their own buttons; every other choice set falls back to OK
                // plus Cancel.
                var buttons = choices == OutChoices.OK ? new[] { (OutResult.OK, DialogResult.OK) }
                    : choices == OutChoices.YesNo ? new[] { (OutResult.Yes, DialogResult.Yes), (OutResult.No, DialogResult.No) }
                    : new[] { (OutResult.OK, DialogResult.OK), (OutResult.Cancel, DialogResult.Cancel) };
                AddButtons(form, buttons.Select(b => (Translations.S(b.Item1.ToString()) ?? b.Item1.ToString(), b.Item2)));

                var dr = form.ShowDialog(parentform);
                // A result that matches no button, for example closing an OK-only dialog from its
                // title bar, yields the default tuple, so the choice is the zero value of
                // OutResult.
                var choice = buttons.FirstOrDefault(b => b.Item2 == dr).Item1;
                // The item is returned only for OK or Yes; any other choice returns default(T)
                // along with the choice.
                return (choice == OutResult.OK || choice == OutResult.Yes ? (T)lookup.EditValue : default(T), choice);
            }
        }

        /// <summary>A list of the items (their captions); a double click or OK picks one.</summary>
        public static T ShowTileLookup<T>(string bodytext, List<T> datasource, string title = null, Form parentform = null)
        {
            using (var form = NewDialog(bodytext, title))
            {
                var list = new ListBoxControl { Dock = DockStyle.Fill, DisplayMember = nameof(tornevo.Core.ORM.Model.CodeCaptionPair.Caption) };
                foreach (var item in datasource) list.Items.Add(item);
                if (datasource.Count > 0) list.SelectedIndex = 0;
                // Setting DialogResult on a modal form closes it, so a double click acts like
                // pressing OK.
                list.DoubleClick += (o, e) => form.DialogResult = DialogResult.OK;
                form.Controls.Add(list);
                list.BringToFront();
                AddButtons(form, new[] { ("OK", DialogResult.OK) });
                // If no item is selected, or the selection is not a T, the result is default(T)
                // even when OK was pressed.
                return form.ShowDialog(parentform) == DialogResult.OK && list.SelectedItem is T t ? t : default(T);
            }
        }

        /// <summary>One button per item; the item of the button pressed.</summary>
        public static T ShowButtonLookup<T>(string bodytext, List<T> datasource, string title = null, Form parentform = null)
        {
            using (var form = NewDialog(bodytext, title))
            {
                T picked = default(T);
                var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true };
                foreach (var item in datasource)
                {
                    // The button text comes from ToString, not Caption, so the label depends on
                    // how T formats itself.
                    var b = new SimpleButton { Text = item?.ToString(), Width = 300, Height = 28 };
                    // Each click handler captures its own loop item. Setting DialogResult closes
                    // the dialog, and closing by any other means leaves picked at default(T).
                    b.Click += (o, e) => { picked = item; form.DialogResult = DialogResult.OK; };
                    panel.Controls.Add(b);
                }
                form.Controls.Add(panel);
                panel.BringToFront();
                form.ShowDialog(parentform);
                return picked;
            }
        }

        static XtraForm NewDialog(string bodytext, string title)
        {
            var form = new XtraForm
            {
                Text = title ?? "",
                StartPosition = FormStartPosition.CenterParent,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                MinimizeBox = false,
                MaximizeBox = false,
                Size = new Size(420, 320),
                Padding = new Padding(10),
            };
            // The label grows vertically with the text, so a long body pushes the controls below
            // it down.
            form.Controls.Add(new LabelControl { Text = bodytext ?? "", Dock = DockStyle.Top, AutoSizeMode = LabelAutoSizeMode.Vertical });
            return form;
        }

        static void AddButtons(XtraForm form, IEnumerable<(string text, DialogResult result)> buttons)
        {
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            // The bar flows right to left, so the control added first sits rightmost. Reversing
            // the list keeps the given order visually; for example OK, Cancel is added as Cancel
            // then OK, and shows OK on the left of Cancel.
            foreach (var (text, result) in buttons.Reverse())
            {
                var b = new SimpleButton { Text = text, DialogResult = result };
                b.Appearance.BackColor = DialogResultToColor(result);
                bar.Controls.Add(b);
                // Enter triggers the OK or Yes button, and Escape triggers Cancel or No.
                if (result == DialogResult.OK || result == DialogResult.Yes) form.AcceptButton = b;
                if (result == DialogResult.Cancel || result == DialogResult.No) form.CancelButton = b;
            }
            form.Controls.Add(bar);
        }

        /// <summary>
        /// A status line: the message on a band coloured by its kind (information, warning, error).
        /// </summary>
        public class DialogPanelControl : PanelControl
        {
            /// <summary>
            /// AutoSizeMode None keeps the label at the size of the fixed-height band instead of
            /// resizing with its text.
            /// </summary>
            readonly LabelControl label = new LabelControl { Dock = DockStyle.Fill, AutoSizeMode = LabelAutoSizeMode.None };

            public DialogPanelControl()
            {
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                Height = 32;
                Padding = new Padding(8, 4, 8, 4);
                Controls.Add(label);
            }

            public DialogType DialogType { get; private set; }

            public void UpdateContent(DialogType dialogtype, string text)
            {
                DialogType = dialogtype;
                label.Text = text ?? "";
                // HTML strings are enabled so the message can carry the editor's formatting tags.
                label.AllowHtmlString = true;
                var color = DialogTypeToColor(dialogtype);
                // A kind with no colour shows the system control colour; otherwise a very light
                // tint of the kind's colour keeps the text readable.
                BackColor = color.IsEmpty ? SystemColors.Control : ControlPaint.LightLight(color);
            }
        }
    }
}
