/*
 * Starts an external command-line program in interactive mode with redirected streams and wraps it
 * in a small dialog. Enter sends the typed line to the program's standard input, and output lines
 * are appended to a read-only box. Text starting with "/" lists case-insensitive prefix matches
 * from a fixed command list. SetupKeyboardHook makes Ctrl+Shift+P on a form build a new instance,
 * which starts a new process, and show it modally. Dispose kills the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace tornevo.Core.API.Admin
{
    public class WindowsSlashCommand : IDisposable
    {
        private Process cliProcess;
        private XtraForm prompt;
        private TextEdit inputBox;
        private ListBoxControl suggestionBox;
        private MemoEdit outputBox;
        private List<string> commandList;

        /// <summary>
        /// The order matters: StartCliProcess writes into outputBox and its output handler invokes
        /// on prompt, so the controls must exist before the process starts.
        /// </summary>
        public WindowsSlashCommand()
        {
            InitializeComponent();
            InitializeCommandList();
            StartCliProcess();
        }

        private void InitializeComponent()
        {
            prompt = new XtraForm
            {
                Text = "Slash Command Prompt",
                Size = new Size(500, 400),
                StartPosition = FormStartPosition.CenterScreen
            };

            inputBox = new TextEdit
            {
                Location = new Point(12, 12),
                Size = new Size(476, 20),
                Properties = { NullValuePrompt = "Enter a slash command..." }
            };
            inputBox.KeyDown += InputBox_KeyDown;
            inputBox.TextChanged += InputBox_TextChanged;

            suggestionBox = new ListBoxControl
            {
                Location = new Point(12, 38),
                Size = new Size(476, 100),
                Visible = false
            };
            suggestionBox.SelectedIndexChanged += SuggestionBox_SelectedIndexChanged;

            outputBox = new MemoEdit
            {
                Location = new Point(12, 144),
                Size = new Size(476, 216),
                Properties = { ReadOnly = true }
            };

            prompt.Controls.AddRange(new Control[] { inputBox, suggestionBox, outputBox });
        }

        private void InitializeCommandList()
        {
            commandList = new List<string>
            {
                "/help",
                "/settings",
                "/logout",
                "/update"
            };
        }

        private void StartCliProcess()
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = "SlashCommandCLI.exe",
                Arguments = "interactive",
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            cliProcess = new Process { StartInfo = startInfo };
            // Output arrives on a background thread, so each non-empty line is marshalled onto
            // prompt's thread with Invoke before it touches outputBox.
            cliProcess.OutputDataReceived += (sender, e) =>
            {
                if (!string.IsNullOrEmpty(e.Data))
                {
                    prompt.Invoke(new MethodInvoker(() =>
                    {
                        outputBox.Text += e.Data + Environment.NewLine;
                    }));
                }
            };
            cliProcess.Start();
            // Add interactive setup prompt
            string initialPrompt = cliProcess.StandardOutput.ReadLine();
            cliProcess.BeginOutputReadLine();
            // Replaces rather than appends, so the first line starts the output box.
            outputBox.Text = initialPrompt + Environment.NewLine;
        }

        private void InputBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                SendCommandToCli(inputBox.Text);
                inputBox.Text = "";
                // Marking the key handled and suppressed stops the text box from processing Enter
                // itself after the line is sent.
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void InputBox_TextChanged(object sender, EventArgs e)
        {
            string input = inputBox.Text;

            // For example, "/s" suggests /settings, "/U" suggests /update, and "/" alone lists all
            // four commands.
            if (input.StartsWith("/"))
            {
                List<string> suggestions = GetSuggestions(input);
                DisplaySuggestions(suggestions);
            }
            else
            {
                suggestionBox.Visible = false;
            }
        }

        private void SuggestionBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (suggestionBox.SelectedItem != null)
            {
                // Setting the text fires TextChanged, which narrows the list to the chosen
                // command; the caret then moves to the end.
                inputBox.Text = suggestionBox.SelectedItem.ToString();
                inputBox.SelectionStart = inputBox.Text.Length;
            }
        }

        private List<string> GetSuggestions(string input)
        {
            return commandList.FindAll(cmd => cmd.StartsWith(input, StringComparison.OrdinalIgnoreCase));
        }

        private void DisplaySuggestions(List<string> suggestions)
        {
            suggestionBox.Items.Clear();
            suggestionBox.Items.AddRange(suggestions.ToArray());
            // The list is shown only when at least one command matches.
            suggestionBox.Visible = suggestions.Count > 0;
        }

        private void SendCommandToCli(string command)
        {
            cliProcess.StandardInput.WriteLine(command);
        }

        public void ShowPrompt()
        {
            inputBox.Text = "";
            prompt.ShowDialog();
        }

        public static void SetupKeyboardHook(XtraForm mainForm)
        {
            // KeyPreview lets the form see the shortcut even when a child control has focus.
            mainForm.KeyPreview = true;
            mainForm.KeyDown += (sender, e) =>
            {
                if (e.Control && e.Shift && e.KeyCode == Keys.P)
                {
                    new WindowsSlashCommand().ShowPrompt();
                }
            };
        }

        public void Dispose()
        {
            // The process is killed before its handle is released.
            cliProcess?.Kill();
            cliProcess?.Dispose();
        }
    }

    // Example usage in a main form
    public class MainForm : XtraForm
    {
        public MainForm()
        {
            InitializeComponent();
            WindowsSlashCommand.SetupKeyboardHook(this);
        }

        private void InitializeComponent()
        {
        }
    }
}
