/*
 * Button sets that dialogs offer, and the button the user picked. OutChoices runs from -1 to 6 and
 * then jumps to 11, so NoYes is 13. In OutResult, None is 0 and CancelAbort, at 12, has no
 * caption.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core;

public enum OutChoices
{
	None = -1,
	OK,
	OKCancel,
	AbortRetryIgnore,
	YesNoCancel,
	YesNo,
	RetryCancel,
	CancelTryContinue,
	OKCancelAsync = 11,
	YesAllNoCancel = 12,
	NoYes,
}
public enum OutResult
{
	[Common("None", "Κανένα")]
	None = 0,
	[Common("OK", "Εντάξει")]
	OK,
	[Common("Cancel", "Ακύρωση")]
	Cancel,
	[Common("Abort", "Τερματισμός")]
	Abort,
	[Common("Retry", "Επανάληψη")]
	Retry,
	[Common("Ignore", "Παράβλεψη")]
	Ignore,
	[Common("Yes", "Ναι")]
	Yes,
	[Common("No", "Όχι")]
	No,
	[Common("Try Again", "Νέα δοκιμή")]
	TryAgain,
	[Common("Continue", "Συνέχεια")]
	Continue,
	[Common("All Yes", "Ναι σε όλα")]
	AllYes,
	CancelAbort,
}
