using DaltaVio.DX.Forms;
using System.Threading.Tasks;

namespace DaltaVio.DX.Forms
{
    public class FormDevIssuesTag
	{
		public DevIssueDisplayPanel IssuesPanel { get; set; }
	}

	public interface IFormDevIssues
	{
		/// <summary>
		/// Implementing forms hold the panel through this tag; the default methods below all read
		/// the panel from it.
		/// </summary>
		public FormDevIssuesTag DevIssues { get; set; }

		public void SetupDevelopmentIssuesPanel(bool show);

		// Default methods for Development Issues Panel management
		// These methods provide programmatic access to development issues functionality

		// Refresh the development issues displayed on this form
		public async void RefreshDevelopmentIssues()
        	=> await RefreshDevelopmentIssuesAsync();

		public async Task RefreshDevelopmentIssuesAsync()
		{
			var panel = GetDevIssuesPanel();
			if(panel != null) {
				await panel.RefreshIssuesAsync();
			}
		}

		// Check if the form has any development issues
		public bool HasDevelopmentIssues()
		{
			var panel = GetDevIssuesPanel();
			return panel?.HasIssues ?? false;
		}

		// Get the count of development issues for this form
		public int GetDevelopmentIssuesCount()
		{
			var panel = GetDevIssuesPanel();
			return panel?.GetIssuesCount() ?? 0;
		}

		// Update the visibility of the development issues panel based on configuration
		public void UpdateDevelopmentIssuesVisibility()
		{
			var panel = GetDevIssuesPanel();
			panel?.UpdateVisibility();
		}

		// Get the development issues panel from the DevIssues tag
		public DevIssueDisplayPanel GetDevIssuesPanel()
		{
			// Returns null when there is no tag, which every default method treats as "no panel"
			// and answers with false, 0 or null.
			return this?.DevIssues?.IssuesPanel;
		}

		// Get the highest priority issue among all development issues
		public string GetHighestIssuePriority()
		{
			return GetHighestDevelopmentIssuePriority();
		}

		/// <summary>
		/// Returns "High", "Medium", "Low" or null when there is no panel or no issues.
		/// </summary>
		public string GetHighestDevelopmentIssuePriority()
		{
			var panel = GetDevIssuesPanel();
			return panel?.GetHighestPriority();
		}
	}
}
