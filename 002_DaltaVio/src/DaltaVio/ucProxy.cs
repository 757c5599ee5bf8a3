/*
 * Builds a small proxy form in code, fills it from the PROXY_* program settings when constructed
 * and writes them back when Save is clicked. The constructor lays the editors out through AddRow
 * and reads each value through Read, which logs a failing read and falls back to the type's
 * default. SbSave_Click stores the five keys, saves, calls Internet.SetProxy and closes the host
 * form. AvailableConnectionLabel is static and works on any control, independent of an instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using tornevo.Core;
using tornevo.Core.Registration;

namespace DaltaVio
{
    /// <summary>
    /// Connection settings: the proxy the licence and web requests go through (the PROXY_* program
    /// settings that Internet.SetProxy reads), and the connection status shown on buttons.
    /// </summary>
    public class ucProxy : XtraUserControl
    {
        readonly CheckEdit ceEnabled = new CheckEdit { Text = "Χρήση διακομιστή μεσολάβησης (proxy)" };
        readonly TextEdit teServer = new TextEdit(), tePort = new TextEdit(), teUsername = new TextEdit(), tePassword = new TextEdit();
        readonly SimpleButton sbSave = new SimpleButton { Text = "Αποθήκευση" };

        public ucProxy()
        {
            Size = new Size(360, 230);
            tePassword.Properties.PasswordChar = '*';
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            // The captions get a fixed 110-pixel column; the editors share all the remaining
            // width.
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.Controls.Add(ceEnabled, 0, 0);
            // The check box spans both columns on row 0, so editor rows start at 1 and the Save
            // button sits on row 5 under the editors.
            layout.SetColumnSpan(ceEnabled, 2);
            AddRow(layout, 1, "Διακομιστής", teServer);
            AddRow(layout, 2, "Θύρα", tePort);
            AddRow(layout, 3, "Χρήστης", teUsername);
            AddRow(layout, 4, "Κωδικός", tePassword);
            layout.Controls.Add(sbSave, 1, 5);
            Controls.Add(layout);

            // Without a settings object the editors stay empty, and Save does nothing either.
            var settings = Configuration.ApplicationSettings;
            if (settings != null)
            {
                ceEnabled.Checked = Read<int>("PROXY_ENABLED") == 1;
                teServer.Text = Read<string>("PROXY_SERVER");
                // A stored port of 0, or a failed read (which returns 0), shows as an empty box
                // rather than "0".
                tePort.Text = Read<int>("PROXY_PORT") is int port && port > 0 ? port.ToString() : "";
                teUsername.Text = Read<string>("PROXY_USERNAME");
                tePassword.Text = Read<string>("PROXY_PASSWORD");
            }
            sbSave.Click += SbSave_Click;
        }

        static void AddRow(TableLayoutPanel layout, int row, string caption, Control editor)
        {
            editor.Dock = DockStyle.Fill;
            layout.Controls.Add(new LabelControl { Text = caption }, 0, row);
            layout.Controls.Add(editor, 1, row);
        }

        static T Read<T>(string key)
        {
            // Any exception from the cast is logged and swallowed, so one bad value leaves its
            // editor empty instead of breaking the constructor.
            try { return Tlk.API.Utils.SettingsExtensions.Cast<T>(Configuration.ApplicationSettings, key); }
            catch (Exception e) { Log.Exc(e); return default(T); }
        }

        void SbSave_Click(object sender, EventArgs e)
        {
            var settings = Configuration.ApplicationSettings;
            if (settings == null) return;
            // Empty or non-numeric port text leaves port at 0, which is stored and later shows as
            // an empty box.
            int.TryParse(tePort.Text, out int port);
            settings["PROXY_ENABLED"] = ceEnabled.Checked ? 1 : 0;
            settings["PROXY_SERVER"] = teServer.Text ?? "";
            settings["PROXY_PORT"] = port;
            settings["PROXY_USERNAME"] = teUsername.Text ?? "";
            settings["PROXY_PASSWORD"] = tePassword.Text ?? "";
            settings.Save();
            // Comes after Save, since Internet.SetProxy reads the PROXY_* settings just written.
            Internet.SetProxy();
            // The control closes whatever form hosts it; with no form nothing closes.
            FindForm()?.Close();
        }

        /// <summary>
        /// Shows on the control whether the internet can be reached: text (the given one or a
        /// default) and colour; the image, when given, goes on a button.
        /// </summary>
        public static void AvailableConnectionLabel(bool available, string text, Control control, Image image)
        {
            if (control == null) return;
            // A null text picks one of two defaults from availability.
            control.Text = text ?? (available ? "Συνδεδεμένο στο διαδίκτυο" : "Χωρίς σύνδεση - Ρυθμίσεις σύνδεσης");
            if (control is SimpleButton sb)
            {
                // Buttons are coloured by background, and UseBackColor must be set for that colour
                // to show; other controls get the colour as text colour.
                sb.Appearance.BackColor = available ? (Color)DXSkinColors.FillColors.Success : DXSkinColors.FillColors.Danger;
                sb.Appearance.Options.UseBackColor = true;
                if (image != null) sb.ImageOptions.Image = image;
            }
            else
                control.ForeColor = available ? (Color)DXSkinColors.FillColors.Success : DXSkinColors.FillColors.Danger;
        }
    }
}
