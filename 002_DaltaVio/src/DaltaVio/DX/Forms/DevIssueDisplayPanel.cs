/*
 * Shows the GitHub issues for one form as a strip of priority-colored buttons, docked at the top
 * of its parent. The constructor builds a header, a status label and a flow container, then starts
 * an asynchronous load from DevIssuesService keyed by the form name. A successful result replaces
 * _currentIssues and rebuilds the buttons; a failure only changes the status text and writes to
 * the log. Each button shows a balloon tooltip while hovered and opens the issue page on click.
 * Owning forms use the public members to refresh, count, toggle visibility and read the highest
 * priority of the loaded list.
 */
using DevExpress.XtraEditors;
using tornevo.Core;
using tornevo.Core.ORM.Github;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Octokit;
using tornevo.Core.API;
using System.Diagnostics;

namespace DaltaVio.DX.Forms
{
    public class DevIssueDisplayPanel : XtraPanel
    {
        private readonly DevIssuesService _devIssuesService;
        private readonly string _formName;
        /// <summary>
        /// Never null after construction. It stays empty until the first load finishes, so counts
        /// and HasIssues read 0 or false until then.
        /// </summary>
        private List<Issue> _currentIssues;
        
        // Controls
        private FlowLayoutPanel _issuesContainer;
        private LabelControl _headerLabel;
        private LabelControl _statusLabel;
        /// <summary>
        /// At most one tooltip exists at a time. Each hover creates a new one, and HideTooltip
        /// disposes the previous one.
        /// </summary>
        private ToolTip _currentTooltip;
        
        public DevIssueDisplayPanel(DevIssuesService devIssuesService, string formName)
        {
            _devIssuesService = devIssuesService ?? throw new ArgumentNullException(nameof(devIssuesService));
            _formName = formName ?? throw new ArgumentNullException(nameof(formName));
            _currentIssues = new List<Issue>();
            
            InitializePanel();
            // LoadIssuesAsync is async void, so the constructor returns before any issues arrive.
            // When the panel is built on the UI thread, the code after the await resumes there,
            // which the control updates depend on.
            LoadIssuesAsync();
        }
        
        private void InitializePanel()
        {
            // Panel properties
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.BackColor = Color.FromArgb(255, 248, 220); // Cornsilk background
            this.Dock = DockStyle.Top; // Dock at top of parent panel
            // This starting height is later replaced by UpdateIssuesDisplay: 130 when there are no
            // issues, otherwise a value clamped between 40 and 80.
            this.Height = 140;
            this.Padding = new Padding(8, 4, 8, 4);
            
            // Header label
            _headerLabel = new LabelControl()
            {
                Text = "🐛 GitHub Issues:",
                Font = new Font("Segoe UI", 9, FontStyle.Bold),
                ForeColor = Color.DarkOrange,
                AutoSizeMode = LabelAutoSizeMode.Horizontal,
                Location = new Point(8, 8),
                Size = new Size(120, 20)
            };
            
            // Status label
            _statusLabel = new LabelControl()
            {
                Text = "Loading...",
                Font = new Font("Segoe UI", 8),
                ForeColor = Color.Gray,
                AutoSizeMode = LabelAutoSizeMode.Horizontal,
                Location = new Point(8, 22),
                Size = new Size(200, 16)
            };
            
            // Flow panel for issue buttons
            _issuesContainer = new FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.LeftToRight,
                WrapContents = true,
                AutoSize = false,
                Location = new Point(140, 8),
                Size = new Size(400, 24)
            };
            
            // Add controls to panel
            this.Controls.Add(_headerLabel);
            this.Controls.Add(_statusLabel);
            this.Controls.Add(_issuesContainer);
        }
        
        private async void LoadIssuesAsync()
        {
            try
            {
                _statusLabel.Text = "Loading issues...";
                
                var result = await _devIssuesService.GetIssuesForFormAsync(_formName);
                
				// Success needs both Finished and a non-null list. Otherwise the generic error
				// text stays unless errors are reported, in which case the first error's message
				// is shown, or "Unknown error" when there is none.
				if(result.Finished && result.Object != null)
                {
                    _currentIssues = result.Object;
                    UpdateIssuesDisplay();
                }
                else
                {
					_statusLabel.Text = "Error loading issues";
					if(result.HasErrors)
                    {
						var error = result.Errors?.FirstOrDefault()?.Message ?? "Unknown error";
						_statusLabel.Text = $"Error: {error}";
						Log.WriteLine($"DevIssueDisplayPanel: {error}");
					}
				}
            }
            catch (Exception ex)
            {
                // Exceptions from the service land here and do not reach the caller, because the
                // method is async void.
                _statusLabel.Text = $"Error: {ex.Message}";
                Log.Exc(ex);
            }
        }
        
        private void UpdateIssuesDisplay()
        {
            // Rebuilding from an empty container keeps repeated refreshes from piling up buttons.
            _issuesContainer.Controls.Clear();
            
            if (!_currentIssues.Any())
            {
                _statusLabel.Text = "No issues found for this form";
                this.Height = 130; // Keep consistent height even with no issues
                return;
            }
            
            // The count covers the whole list while at most ten buttons are made, so 14 issues
            // show "14 issue(s) found" next to 10 buttons.
            _statusLabel.Text = $"{_currentIssues.Count} issue(s) found";
            
            // Create issue buttons
            foreach (var issue in _currentIssues.Take(10)) // Limit to first 10 issues
            {
                var issueButton = CreateIssueButton(issue);
                _issuesContainer.Controls.Add(issueButton);
            }
            
            // Adjust panel height to the issue container (minimum 40, maximum 80)
            var totalHeight = Math.Max(40, _issuesContainer.Height + 16);
            // The container keeps its fixed 24-pixel height because AutoSize is off, so
            // totalHeight is Max(40, 24 + 16) = 40 and the panel ends up 40 pixels high whenever
            // issues exist.
            this.Height = Math.Min(totalHeight, 80);
        }
        
        private SimpleButton CreateIssueButton(Issue issue)
        {
            var button = new SimpleButton()
            {
                Text = issue.GetBadgeText(),
                Size = new Size(50, 24), // Slightly larger for better visibility
                Margin = new Padding(2),
                Font = new Font("Segoe UI", 8, FontStyle.Bold)
            };
            
            // Set color based on priority
            var color = issue.GetPriorityColor();
            button.Appearance.BackColor = color;
            button.Appearance.ForeColor = Color.White;
            button.Appearance.BorderColor = Color.DarkGray;
            
            // Event handlers - use MouseEnter/MouseLeave for more reliable tooltip behavior
            button.MouseEnter += (s, e) => ShowIssueTooltip(button, issue);
            button.MouseLeave += (s, e) => HideTooltip();
            // Each lambda captures its own issue, because the foreach variable is a fresh variable
            // on every iteration.
            button.Click += (s, e) => OpenGitHubIssue(issue);
            
            return button;
        }
        
        private void ShowIssueTooltip(Control control, Issue issue)
        {
            // Clearing first keeps a quick move between buttons from leaving an older tooltip on
            // screen.
            HideTooltip(); // Hide any existing tooltip
            
            var tooltipText = issue.GetTooltipText();
            _currentTooltip = new ToolTip()
            {
                ToolTipTitle = $"GitHub Issue #{issue.Number}",
                IsBalloon = true,
                UseAnimation = true,
                UseFading = true
            };
            
            // The tooltip appears 60 pixels above the button's top-left corner and closes after
            // 5000 ms.
            _currentTooltip.Show(tooltipText, control, 0, -60, 5000);
        }
        
        private void HideTooltip()
        {
            _currentTooltip?.Hide(this);
            _currentTooltip?.Dispose();
            // Setting the field to null makes repeated calls, such as from Dispose, do nothing.
            _currentTooltip = null;
        }
        
        private void OpenGitHubIssue(Issue issue)
        {
            try
            {
                // The link is built from the service's repository owner and name. An empty result
                // is ignored without any message.
                var url = issue.GetGitHubUrl(_devIssuesService.RepoOwner, _devIssuesService.RepoName);
                if (!string.IsNullOrEmpty(url))
                {
                    // UseShellExecute must be true for a URL to open in the default handler;
                    // without it the URL would be started as an executable.
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = url,
                        UseShellExecute = true
                    });
                }
            }
            catch (Exception ex)
            {
                // A failure is shown to the user and logged, not rethrown.
                DevExpress.XtraEditors.XtraMessageBox.Show(
                    $"Failed to open GitHub issue: {ex.Message}",
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                Log.Exc(ex);
            }
        }
        
        // Public methods for external control (compatible with MyXtraForm methods)
        public async Task<bool> RefreshIssuesAsync()
        {
            // The load is started without being awaited, so the returned task completes with true
            // before the new issues arrive.
            LoadIssuesAsync();
            return await Task.FromResult(true);
        }
        
        public int GetIssuesCount() => _currentIssues?.Count ?? 0;
        
        /// <summary>
        /// Both checks read static configuration, so every panel gets the same answer.
        /// </summary>
        public void UpdateVisibility()
        {
            // Panel visibility is controlled by parent form based on configuration
            this.Visible = DevIssuesService.Config.ShowDevelopmentIssues && 
                          DevIssuesService.IsConfigured();
        }
        
        public string FormName => _formName;
        public bool HasIssues => _currentIssues?.Any() == true;
        public string GetHighestPriority()
        {
            if (!HasIssues) return null;
            
            // Return highest priority (High > Medium > Low)
			if(_currentIssues.Any(i => i.GetDevelopmentPriority() == "High"))
				return "High";
			// Priorities are compared as exact strings. When no issue is "High" or "Medium", the
			// result is "Low" whatever the other values are.
			if(_currentIssues.Any(i => i.GetDevelopmentPriority() == "Medium"))
				return "Medium";

			return "Low";
        }

		// clean up tooltip and controls properly
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				HideTooltip();
				_issuesContainer?.Dispose();
				_headerLabel?.Dispose();
				_statusLabel?.Dispose();
			}
			// The base call runs whether or not disposing is true.
			base.Dispose(disposing);
		}
	}
}
