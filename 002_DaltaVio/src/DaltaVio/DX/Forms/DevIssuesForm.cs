using DaltaVio.DX.Forms;
using tornevo.Core;
using tornevo.Core.ORM.Github;
using tornevo.Core.API;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace DaltaVio.DX.Forms
{
	public static class DevIssuesForm
	{
		// always called from form; form must implement IFormDevIssues interface
		public static void SetupDevelopmentIssuesPanelOnForm(bool show)
		{
			// Only the top form is handled, and only when it implements IFormDevIssues and is one
			// of the two base form types; any other form is silently skipped.
			var form = FormUtils.GetTopForm() as IFormDevIssues;

			if(form != null)
			{
				if(form is MyXtraForm myxtraform)
					myxtraform.SetupDevelopmentIssuesPanel(show);
				else if(form is MyRibbonForm myribbonform)
					myribbonform.SetupDevelopmentIssuesPanel(show);
			}
		}
		/// <summary>
		/// Returns null after removing an existing panel, an error result when the form lacks
		/// IFormDevIssues or the service cannot be built, and an empty result otherwise. Callers
		/// must check for null before reading the result.
		/// </summary>
		public static Result<DevIssueDisplayPanel> PreHandleDevIssuesForm(System.Windows.Forms.Form form, bool show)
		{
			Result<DevIssueDisplayPanel> r = new();

			// cannot show dev issues, if not configured
			show = show && DevIssuesService.IsConfigured();

			// find if we already have the dev issue panel
			var devissuespanels = FormUtils.GetAll<DevIssueDisplayPanel>(form, false);
			DevIssueDisplayPanel devissuespanel = null;

			// if we have dev issues panel but don't want it, remove
			if(devissuespanels.Any() && !show)
			{
				// need removal and recalc
				foreach(var p in devissuespanels)
				{
					form.Controls.Remove(p);
				}
				// Clears the form's Tag along with the panels, so anything else stored in Tag is
				// lost too.
				form.Tag = null;
				// Removal returns null rather than a result, so this path cannot be told apart
				// from "nothing to do" by error checks alone.
				return null;
			}

			// reuse the existing panel
			if(devissuespanels.Any() && show)
			{
				// Only the first panel is reused; if more than one exists the others stay on the
				// form.
				devissuespanel = devissuespanels.FirstOrDefault();
			}

			if(show)
			{
				// the form must hold the dev issues tag so we can access it
				var iformdevissues = form as IFormDevIssues;

				if(iformdevissues == null) {
					r.AddError("Form does not implement IFormDevIssues interface.");
					return r;
				}

				// create service from config
				var devIssuesService = DevIssuesService.CreateFromConfig();
				if(devIssuesService == null) {
					r.AddError("Cannot create DevIssuesService from config.");
					return r;
				}

				// Get form name for issue filtering
				var formName = form.GetType().Name;

				if(devissuespanel == null) {
					// Issues will be loaded asynchronously by the panel constructor
					devissuespanel = new DevIssueDisplayPanel(devIssuesService, formName);
				}

				// set dev issues tag on the form
				iformdevissues.DevIssues = new FormDevIssuesTag
				{
					IssuesPanel = devissuespanel
				};
			}

			return r;
		}
	}

	// Global development issues manager - handles service initialization and caching
	// ==============================================================================
	public static class DevIssuesManager {
		private static DevIssuesService _globalService;
		private static bool _isInitialized = false;

		// Initialize the global development issues system
		public static async Task InitializeAsync() {
			// The flag is set only after a run that did not throw, so an exception lets a later
			// call try again; an unconfigured setup returns early and is also retried.
			if(_isInitialized)
				return;
			try {
				if(!DevIssuesService.IsConfigured()) {
					Log.WriteLine("DevIssuesManager: ^Development issues feature not configured");
					return;
				}
				_globalService = DevIssuesService.CreateFromConfig();
				if(_globalService != null) {
					// Prefetch all issues for better performance
					var prefetchResult = await _globalService.FetchAllDevIssuesAsync();
					if(prefetchResult.Finished) {
						var issueCount = _globalService.GetCachedIssuesCount();
						Log.WriteLine($"DevIssuesManager: Loaded {issueCount} development issues " +
									 $"from {_globalService.RepoOwner}/{_globalService.RepoName}");
					} else {
						Log.WriteLine("DevIssuesManager: Failed to load development issues: " + 
									 (prefetchResult.Errors?.FirstOrDefault()?.Message ?? "Unknown error"));
					}
				}

				// Set even when the prefetch failed, so a failed load is not retried here; use
				// RefreshAllIssuesAsync instead.
				_isInitialized = true;
			} catch(Exception ex) {
				Log.Exc(ex);
			}
		}

		// Get the global development issues service
		public static DevIssuesService GetService() => _globalService;

		// Refresh all development issues from GitHub
		public static async Task RefreshAllIssuesAsync() {
			if(_globalService != null) {
				await _globalService.RefreshCacheAsync();
			}
		}

		// Configure development issues settings
		public static void Configure(string repoOwner, string repoName, string[] issueLabels = null, string githubToken = null) {
			// A null label list falls back to the single default label; an empty array is kept as
			// given.
			issueLabels ??= new[] { "dev-ui-issue" };

			DevIssuesService.Config.RepoOwner = repoOwner;
			DevIssuesService.Config.RepoName = repoName;
			DevIssuesService.Config.IssueLabels = issueLabels;
			DevIssuesService.Config.GitHubToken = githubToken;
		}

		// Enable or disable development issues display
		public static void SetEnabled(bool enabled) {
			DevIssuesService.Config.ShowDevelopmentIssues = enabled;
		}

		// Get current configuration status
		public static string GetStatus() {
			if(!DevIssuesService.IsConfigured())
				return "Not configured";

			if(!_isInitialized)
				return "Not initialized";

			if(_globalService == null)
				return "Service not available";

			var issueCount = _globalService.GetCachedIssuesCount();
			return $"Active - {issueCount} issues cached from {_globalService.RepoOwner}/{_globalService.RepoName}";
		}

		// Check if configured (convenience method)
		public static bool IsConfigured() => DevIssuesService.IsConfigured();

		// Check if enabled (convenience method) 
		public static bool IsEnabled() => DevIssuesService.Config.ShowDevelopmentIssues;

		// Get repository info
		public static (string owner, string name) GetRepositoryInfo() => (DevIssuesService.Config.RepoOwner, DevIssuesService.Config.RepoName);
	}
}
