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
		/// Implementing forms hold the panel through this tag; FormDevIssuesExtensions reads
		/// the panel from it.
		/// </summary>
		public FormDevIssuesTag DevIssues { get; set; }

		public void SetupDevelopmentIssuesPanel(bool show);

	}

	/// <summary>
	/// The panel operations every IFormDevIssues form shares (.NET Framework runs no default
	/// interface methods, so they are extension methods).
	/// </summary>
	public static class FormDevIssuesExtensions
	{
		// Default methods for Development Issues Panel management
		// These methods provide programmatic access to development issues functionality

		// Refresh the development issues displayed on this form
		public static async void RefreshDevelopmentIssues(this IFormDevIssues form)
        	=> await form.RefreshDevelopmentIssuesAsync();

		public static async Task RefreshDevelopmentIssuesAsync(this IFormDevIssues form)
		{
			var panel = form.GetDevIssuesPanel();
			if(panel != null) {
				await panel.RefreshIssuesAsync();
			}
		}

		// Check if the form has any development issues
		public static bool HasDevelopmentIssues(this IFormDevIssues form)
		{
			var panel = form.GetDevIssuesPanel();
			return panel?.HasIssues ?? false;
		}

		// Get the count of development issues for this form
		public static int GetDevelopmentIssuesCount(this IFormDevIssues form)
		{
			var panel = form.GetDevIssuesPanel();
			return panel?.GetIssuesCount() ?? 0;
		}

		// Update the visibility of the development issues panel based on configuration
		public static void UpdateDevelopmentIssuesVisibility(this IFormDevIssues form)
		{
			var panel = form.GetDevIssuesPanel();
			panel?.UpdateVisibility();
		}

		// Get the development issues panel from the DevIssues tag
		public static DevIssueDisplayPanel GetDevIssuesPanel(this IFormDevIssues form)
		{
			// Returns null when there is no tag, which every default method treats as "no panel"
			// and answers with false, 0 or null.
			return form?.DevIssues?.IssuesPanel;
		}

		// Get the highest priority issue among all development issues
		public static string GetHighestIssuePriority(this IFormDevIssues form)
		{
			return form.GetHighestDevelopmentIssuePriority();
		}

		/// <summary>
		/// Returns "High", "Medium", "Low" or null when there is no panel or no issues.
		/// </summary>
		public static string GetHighestDevelopmentIssuePriority(this IFormDevIssues form)
		{
			var panel = form.GetDevIssuesPanel();
			return panel?.GetHighestPriority();
		}
	}
}
