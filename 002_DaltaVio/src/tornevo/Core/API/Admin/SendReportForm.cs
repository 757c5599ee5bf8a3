/*
 * Builds a fixed-layout dialog where the user enters an email and a description for a
 * SystemReport, then saves, uploads or shares it. The Send button validates first, then dispatches
 * on the selected radio item: save a local zip, upload through ErrorReporter and copy the returned
 * link, or upload and show the link in a ShareLinkForm. The Save Local and Copy Link buttons call
 * the same save and share methods directly, without validation. The zip package combines the
 * report's files with a metadata entry built from the form fields. The progress bar is shown only
 * while an upload runs.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.IO.Compression;
using DevExpress.XtraEditors.Repository;
using tornevo.Core.API.Utils;

namespace tornevo.Core.API.Admin
{
    public class SendReportForm : XtraForm
    {
        private TextEdit txtEmail;
        private MemoEdit memoDescription;
        private SimpleButton btnSend;
        private SimpleButton btnCancel;
        private SimpleButton btnSaveLocal;
        private SimpleButton btnCopyToClipboard;
        private RadioGroup saveOptionGroup;
        private ProgressBarControl progressBar;

        /// <summary>
        /// Assigned after InitializeComponents; only the save and upload paths read it.
        /// </summary>
        public SystemReport Report { get; }

        public SendReportForm(SystemReport report)
        {
            InitializeComponents();
            Report = report;
        }

        private void InitializeComponents()
        {
            this.Text = "Send Error Report";
            this.Size = new System.Drawing.Size(500, 400);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;

            LabelControl lblEmail = new LabelControl
            {
                Text = "Your Email:",
                Location = new System.Drawing.Point(20, 20),
                Size = new System.Drawing.Size(80, 20)
            };

            txtEmail = new TextEdit
            {
                Location = new System.Drawing.Point(110, 20),
                Width = 350
            };

            LabelControl lblDescription = new LabelControl
            {
                Text = "Description:",
                Location = new System.Drawing.Point(20, 60),
                Size = new System.Drawing.Size(80, 20)
            };

            memoDescription = new MemoEdit
            {
                Location = new System.Drawing.Point(110, 60),
                Width = 350,
                Height = 120
            };

            saveOptionGroup = new RadioGroup
            {
                Location = new System.Drawing.Point(110, 200),
                Width = 350,
                Height = 60
            };
            // BtnSend_Click switches on SelectedIndex, which is the item's position, so reordering
            // these items changes which action Send runs.
            saveOptionGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[]
            {
                new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Email Report"),
                new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Save Locally"),
                new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Upload to Cloud"),
                new DevExpress.XtraEditors.Controls.RadioGroupItem(3, "Share Link")
            });
            // Starts on the email option, which is the only one ValidateInput checks.
            saveOptionGroup.SelectedIndex = 0;

            progressBar = new ProgressBarControl
            {
                Location = new System.Drawing.Point(110, 270),
                Width = 350,
                Visible = false
            };

            btnSend = new SimpleButton
            {
                Text = "Send",
                Location = new System.Drawing.Point(110, 310),
                Width = 80
            };
            btnSend.Click += BtnSend_Click;

            btnSaveLocal = new SimpleButton
            {
                Text = "Save Local",
                Location = new System.Drawing.Point(200, 310),
                Width = 80
            };
            // Calls the save path directly, so this button runs no input validation.
            btnSaveLocal.Click += async (o, e) => await SaveLocallyAsync();

            btnCopyToClipboard = new SimpleButton
            {
                Text = "Copy Link",
                Location = new System.Drawing.Point(290, 310),
                Width = 80
            };
            // GenerateAndShareLinkAsync is async void, so the handler starts the upload and
            // returns at once instead of waiting for it.
            btnCopyToClipboard.Click += (o, e) => GenerateAndShareLinkAsync();

            btnCancel = new SimpleButton
            {
                Text = "Cancel",
                Location = new System.Drawing.Point(380, 310),
                Width = 80
            };
            btnCancel.Click += (s, e) => this.Close();

            this.Controls.AddRange(new Control[]
            {
            lblEmail, txtEmail,
            lblDescription, memoDescription,
            saveOptionGroup,
            progressBar,
            btnSend, btnSaveLocal, btnCopyToClipboard, btnCancel
            });
        }

        /// <summary>
        /// Parses the input with MailAddress and also requires its Address to equal the input.
        /// Input with a display name in front of the address therefore parses but fails the
        /// comparison. Any parse exception also returns false.
        /// </summary>
        private bool IsValidEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The file dialog runs on the calling thread while the zip is built on the thread pool. An
        /// exception from CreateAndSaveReportPackage resurfaces at the await and lands in the
        /// catch, which shows it as an error box.
        /// </summary>
        private async Task SaveLocallyAsync()
        {
            using (var saveDialog = new SaveFileDialog())
            {
                saveDialog.Filter = "Zip files (*.zip)|*.zip|All files (*.*)|*.*";
                saveDialog.FilterIndex = 1;
                // The default name embeds the local time as yyyyMMdd_HHmmss, so saves made in
                // different seconds get distinct names.
                saveDialog.FileName = $"ErrorReport_{DateTime.Now:yyyyMMdd_HHmmss}.zip";

                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        await Task.Run(() => CreateAndSaveReportPackage(saveDialog.FileName));
                        XtraMessageBox.Show("Report saved successfully!", "Success",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show("Failed to save report: " + ex.Message, "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the progress bar and uploads the report. On a finished result it copies the link
        /// of the "zip" entry to the clipboard and reports it; an unfinished result shows nothing.
        /// Any exception is reported through Configuration.Out, and the finally block hides the bar
        /// on every path.
        /// </summary>
        private async Task LoadToCloudAsync()
        {
            try
            {
                progressBar.Visible = true;
                var uploadResult = await ErrorReporter.UploadErrorReportAsync(Report);

                if (uploadResult.Finished)
                {
                    string shareableLink = uploadResult.Object["zip"].Link;
                    
                    Clipboard.SetText(shareableLink);
                    Configuration.Out.ShowInfo($"Report uploaded successfully!\nLink copied to clipboard: {shareableLink}");
                }
            }
            catch (Exception ex)
            {
                Configuration.Out.ShowError($"Failed to upload report: {ex.Message}");
            }
            finally
            {
                progressBar.Visible = false;
            }
        }

        /// <summary>
        /// File.Create makes or overwrites the target, and disposing the archive at the end of the
        /// using writes the zip directory and closes that stream. Each of the three report files is
        /// added only when it exists, so a package can hold just metadata.json.
        /// </summary>
        private void CreateAndSaveReportPackage(string outputPath)
        {
            using (var zipArchive = new ZipArchive(File.Create(outputPath), ZipArchiveMode.Create))
            {
                // Add markdown report
                if (File.Exists(Report.MarkdownPath))
                    zipArchive.CreateEntryFromFile(Report.MarkdownPath, "report.md");

                // Add JSON report
                if (File.Exists(Report.ReportPath))
                    zipArchive.CreateEntryFromFile(Report.ReportPath, "report.json");

                // Add screenshot
                if (File.Exists(Report.ScreenshotPath))
                    zipArchive.CreateEntryFromFile(Report.ScreenshotPath, "screenshot.png");

                // Create metadata
                var metadata = System.Text.Json.JsonSerializer.Serialize(new
                {
                    Timestamp = DateTime.UtcNow,
                    UserEmail = txtEmail.Text,
                    Description = memoDescription.Text,
                    SystemInfo = new
                    {
                        CPU = Report.CPUInfo,
                        RAM = Report.RAM
                    }
                }, new System.Text.Json.JsonSerializerOptions { WriteIndented = true });

                // The metadata JSON holds a UTC timestamp, the email and description text, and the
                // CPU and RAM values from the report, indented for reading. Disposing the writer
                // before the entry stream flushes the text into the entry, and both close before
                // the archive is disposed.
                var metadataEntry = zipArchive.CreateEntry("metadata.json");
                using (var entryStream = metadataEntry.Open())
                {
                    using (var writer = new StreamWriter(entryStream))
                    {
                        writer.Write(metadata);
                    }
                }
            }
        }

        /// <summary>
        /// An async void event handler that returns early when validation fails.
        /// </summary>
        private async void BtnSend_Click(object sender, EventArgs e)
        {
            if (!ValidateInput()) return;

            // The case numbers are the radio item positions; case 3 starts the share without
            // awaiting it.
            switch (saveOptionGroup.SelectedIndex)
            {
                case 1: // Save Locally
                    await SaveLocallyAsync();
                    break;
                case 2: // Upload to Cloud
                    await LoadToCloudAsync();
                    break;
                case 3: // Share Link
                    GenerateAndShareLinkAsync();
                    break;
                case 0: // Email Report
                    break;
            }
        }
        
        /// <summary>
        /// Only the email option requires a well-formed address. With the other options an empty
        /// email passes, and a local save then stores it as an empty UserEmail in the metadata.
        /// </summary>
        private bool ValidateInput()
        {
            if (saveOptionGroup.SelectedIndex == 0 && // Email option
                (string.IsNullOrEmpty(txtEmail.Text) || !IsValidEmail(txtEmail.Text)))
            {
                XtraMessageBox.Show("Please enter a valid email address.", "Validation Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uploads the report like LoadToCloudAsync. On a finished result it shows the "zip" link
        /// in a modal ShareLinkForm, which is disposed after it closes. The finally block hides the
        /// progress bar whether the upload returns or throws.
        /// </summary>
        private async void GenerateAndShareLinkAsync()
        {
            try
            {
                progressBar.Visible = true;
                var uploadResult = await ErrorReporter.UploadErrorReportAsync(Report);
                if (uploadResult.Finished)
                {
                    string shareableLink = uploadResult.Object["zip"].Link;
                    using (var shareForm = new ShareLinkForm(shareableLink))
                    {
                        shareForm.ShowDialog();
                    }
                }
            }
            finally
            {
                progressBar.Visible = false;
            }
        }
    }

    /// <summary>
    /// A small dialog that shows a link in a read-only box, so it can be selected but not edited,
    /// with a button that copies it.
    /// </summary>
    public class ShareLinkForm : XtraForm
    {
        public ShareLinkForm(string link)
        {
            InitializeComponents(link);
        }

        private void InitializeComponents(string link)
        {
            this.Text = "Share Report Link";
            this.Size = new System.Drawing.Size(400, 150);

            var txtLink = new TextEdit
            {
                Location = new System.Drawing.Point(10, 10),
                Size = new System.Drawing.Size(360, 23),
                Properties = { ReadOnly = true },
                Text = link
            };

            var btnCopy = new SimpleButton
            {
                Text = "Copy to Clipboard",
                Location = new System.Drawing.Point(10, 40)
            };
            // The clipboard write goes through ProcessUtils.RunInStaThread, and the success
            // message is shown once that call returns.
            btnCopy.Click += (s, e) => {
                ProcessUtils.RunInStaThread(() =>
                {
                    Clipboard.SetText(link);
                });
                Configuration.Out.ShowSuccess("Link copied to clipboard!");
            };

            this.Controls.AddRange(new Control[] { txtLink, btnCopy });
        }
    }
}
