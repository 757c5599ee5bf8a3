using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace tornevo.Core.API.Admin.Installer
{
    /// <summary>
    /// DevExpress-based progress dialog for installation
    /// </summary>
    public class InstallProgressDialog : XtraForm
    {
        private ProgressBarControl progressBarControl;
        private LabelControl statusLabel;

        /// <summary>
        /// installationCompleted is set only once a report reaches 100; until then, or until
        /// ReleaseClose, OnFormClosing cancels every close, including Close() calls from code.
        /// </summary>
        private bool installationCompleted = false;
        private bool installationSuccess = false;
        private bool allowClose = false;

        /// <summary>
        /// Layout is applied after InitializeComponent, so the 400x150 size set there replaces the
        /// designer's client size.
        /// </summary>
        public InstallProgressDialog()
        {
            InitializeComponent();
            SetupDialog();
        }

        private void SetupDialog()
        {
            this.Text = "Ενημέρωση εφαρμογής";
            this.Size = new Size(400, 150);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            // With no control box the user has no close button until a report reaches 100 turns it
            // back on.
            this.ControlBox = false;
            this.TopMost = true;

            // Create progress bar - initially hidden
            progressBarControl = new ProgressBarControl();
            progressBarControl.Location = new Point(20, 40);
            progressBarControl.Size = new Size(340, 20);
            progressBarControl.Properties.Minimum = 0;
            progressBarControl.Properties.Maximum = 100;
            progressBarControl.Properties.PercentView = true;
            progressBarControl.Properties.ShowTitle = true;
            // A report of 0 keeps the bar hidden, so the window shows only the status line until
            // real progress arrives.
            progressBarControl.Visible = false; // Shown once the first real progress arrives

            // Create status label
            statusLabel = new LabelControl();
            statusLabel.Location = new Point(20, 15);
            statusLabel.Size = new Size(340, 20);
            statusLabel.Text = "Προετοιμασία...";

            // Add controls
            this.Controls.Add(statusLabel);
            this.Controls.Add(progressBarControl);
        }

        /// <summary>
        /// Update the progress and status message (thread-safe)
        /// </summary>
        /// <param name="percentage">Progress percentage (0-100)</param>
        /// <param name="statusMessage">Status message to display</param>
        /// <param name="success">Whether the operation was successful</param>
        public void UpdateProgress(int percentage, string statusMessage, bool success)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke blocks the calling thread until the UI thread has applied the update,
                    // so reports arrive in order.
                    this.Invoke(new Action(() => UpdateProgress(percentage, statusMessage, success)));
                    return;
                }

                UpdateProgressDirect(percentage, statusMessage, success);
            }
            catch (ObjectDisposedException)
            {
                // Form was closed/disposed, ignore the update
                return;
            }
            catch (System.InvalidOperationException ex) when (ex.Message.Contains("thread"))
            {
                // Threading issue, log but don't crash
                tornevo.Core.Log.WriteLine($"Threading issue in UpdateProgress: {ex.Message}");
            }
            catch (Exception ex)
            {
                // Any other error, log but don't crash the application
                tornevo.Core.Log.WriteLine($"Error updating progress dialog: {ex.Message}");
            }
        }

        /// <summary>
        /// Direct progress update (must be called from UI thread)
        /// </summary>
        /// <param name="percentage">Progress percentage (0-100)</param>
        /// <param name="statusMessage">Status message to display</param>
        /// <param name="success">Whether the operation was successful</param>
        public void UpdateProgressDirect(int percentage, string statusMessage, bool success)
        {
            try
            {
                // Direct calls can reach a window that is already closed; returning early avoids
                // touching disposed controls.
                if (this.IsDisposed || this.Disposing) return;
                
                // Show progress bar once we get real progress (first time > 0)
                if (!progressBarControl.Visible && percentage > 0)
                {
                    progressBarControl.Visible = true;
                }
                
                // Update progress bar
                int clampedPercentage = Math.Min(Math.Max(percentage, 0), 100);
                progressBarControl.Position = clampedPercentage;
                
                // Update status message
                statusLabel.Text = statusMessage ?? "Εγκατάσταση αρχείων...";
                
                // Check if installation is complete
                if (percentage >= 100)
                {
                    installationCompleted = true;
                    installationSuccess = success;
                    
                    // Enable the close button
                    this.ControlBox = true;
                    
                    if (success)
                    {
                        // Auto-close after successful completion
                        var closeTimer = new System.Windows.Forms.Timer();
                        closeTimer.Interval = 1000; // Show success for 1 second
                        closeTimer.Tick += (s, e) =>
                        {
                            // The timer is stopped and disposed on its first tick, so it fires
                            // once; the IsDisposed check covers a window closed during the wait.
                            closeTimer.Stop();
                            closeTimer.Dispose();
                            if (!this.IsDisposed)
                            {
                                this.DialogResult = DialogResult.OK;
                                this.Close();
                            }
                        };
                        closeTimer.Start();
                    }
                    else
                    {
                        // Change status to indicate error but keep dialog open
                        statusLabel.ForeColor = Color.Red;
                    }
                }
                
                // Force immediate UI update
                this.Refresh();
            }
            catch (Exception ex)
            {
                tornevo.Core.Log.WriteLine($"Error in UpdateProgressDirect: {ex.Message}");
            }
        }

        /// <summary>
        /// Gets whether the installation completed successfully
        /// </summary>
        public bool InstallationSuccess => installationSuccess;

        /// <summary>
        /// Gets whether the installation process is complete
        /// </summary>
        public bool InstallationCompleted => installationCompleted;

        /// <summary>
        /// Allows the dialog to be closed programmatically
        /// </summary>
        public void ReleaseClose()
        {
            // This lifts the close block only; it does not close the window, so a SafeClose or
            // Close call must follow.
            allowClose = true;
        }

        /// <summary>
        /// Prevent closing during installation
        /// </summary>
        protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
        {
            // Closing is allowed once the job ended, successfully or not, or once ReleaseClose has
            // been called.
            if (!installationCompleted && !allowClose)
            {
                e.Cancel = true; // Prevent closing during installation
            }
            else
            {
                base.OnFormClosing(e);
            }
        }

        /// <summary>
        /// Safe close method that handles threading and disposal
        /// </summary>
        public void SafeClose()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Re-enters on the UI thread, since Close must run on the thread that owns the
                    // window.
                    this.Invoke(new Action(SafeClose));
                    return;
                }
                
                if (!this.IsDisposed && !this.Disposing)
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                tornevo.Core.Log.WriteLine($"Error closing progress dialog: {ex.Message}");
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // InstallProgressDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new Size(384, 111);
            StartPosition = FormStartPosition.CenterScreen;
            Name = "InstallProgressDialog";
            ResumeLayout(false);
        }
    }
}
