/*
 * Extension methods read an Octokit issue's body and labels to derive a form identifier and a
 * priority, then build a colour, badge, short title, URL and tooltip from them. GetPriorityColor
 * and GetTooltipText call GetDevelopmentPriority, and IsRelatedToForm and GetTooltipText call
 * GetFormIdentifier, so any change to those two parsers reaches every derived value. Priority
 * falls back to "Medium" when neither body nor labels give one.
 */
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Octokit;
using Issue = Octokit.Issue;
using tornevo.Core.API.Utils;

namespace tornevo.Core;
public static class IssueDevExtensions
{
    // Extrage identificatorul formular din issue
    public static string GetFormIdentifier(this Issue issue)
    {
        if (string.IsNullOrEmpty(issue.Body))
            return null;

        // Caută pattern-urile comune pentru identificarea formularelor
        var match = Regex.Match(issue.Body, @"(?:Form|Module|Screen):\s*([^\r\n]+)", RegexOptions.IgnoreCase);
        return match.Success ? match.Groups[1].Value.Trim() : null;
    }

    // Extrage prioritatea din issue
    public static string GetDevelopmentPriority(this Issue issue)
    {
        if (!string.IsNullOrEmpty(issue.Body))
        {
            // Body text wins over labels, and the match keeps the body's casing, so "priority:
            // HIGH" returns "HIGH" rather than "High".
            var match = Regex.Match(issue.Body, @"Priority:\s*(High|Medium|Low)", RegexOptions.IgnoreCase);
            if (match.Success)
                return match.Groups[1].Value.Trim();
        }

        // Verifică label-urile pentru prioritate
        if (issue.Labels?.Any() == true)
        {
            // Labels are tested by substring, and the high words are checked before the low words,
            // so an issue carrying both kinds of label gets "High".
            bool highPriority = issue.Labels.Any(l => l.Name.ToLower().Contains("urgent") ||
                                                      l.Name.ToLower().Contains("critical") ||
                                                      l.Name.ToLower().Contains("high"));
            if (highPriority) return "High";

            bool lowPriority = issue.Labels.Any(l => l.Name.ToLower().Contains("low") ||
                                                     l.Name.ToLower().Contains("minor"));
            if (lowPriority) return "Low";
        }

        return "Medium"; // Default
    }

    // Obține culoarea bazată pe prioritate
    public static Color GetPriorityColor(this Issue issue)
    {
        var priority = issue.GetDevelopmentPriority();
        // The priority can only be High, Medium or Low in some casing, so lowering it lets body
        // values such as "HIGH" map to red.
        return priority?.ToLower() switch
        {
            "high" => Color.Red,
            "medium" => Color.Orange,
            "low" => Color.Green,
            _ => Color.Gray
        };
    }

    // Obține o descriere scurtă pentru tooltip
    public static string GetShortDescription(this Issue issue, int maxLength = 50)
    {
        if (string.IsNullOrEmpty(issue.Title))
            return "No Title";

        // With maxLength 50, a 60-character title becomes its first 47 characters plus "...", 50
        // in all; maxLength must be at least 3 for Substring to accept the length.
        return issue.Title.Length > maxLength ?
               issue.Title.Substring(0, maxLength - 3) + "..." :
               issue.Title;
    }

    // Obține textul pentru badge
    public static string GetBadgeText(this Issue issue)
    {
        // Numărul issue-ului
        return $"#{issue.Number}";
    }

    // Metodă helper pentru a construi URL-ul GitHub
    public static string GetGitHubUrl(this Issue issue, string repoOwner, string repoName)
    {
        return $"https://github.com/{repoOwner}/{repoName}/issues/{issue.Number}";
    }

    // Verifică dacă issue-ul este relevant pentru un formular
    public static bool IsRelatedToForm(this Issue issue, string formName)
    {
        var formId = issue.GetFormIdentifier();
        // An issue with no form line is never related, whatever formName is passed.
        return !string.IsNullOrEmpty(formId) && TextUtils.EqNoCase(formName, formId, false);
    }

    // Metodă pentru a obține tooltip-ul complet
    public static string GetTooltipText(this Issue issue)
    {
        var priority = issue.GetDevelopmentPriority();
        var formId = issue.GetFormIdentifier();

        // The Form line appears only when an identifier was found; the other lines are always
        // present.
        return $"Issue #{issue.Number}\n" +
               $"Title: {issue.Title}\n" +
               (formId != null ? $"Form: {formId}\n" : "") +
               $"Priority: {priority}\n" +
               $"State: {issue.State}\n" +
               $"Click to open in browser";
    }
}
