/*
 * Outcome of an operation, with each member captioned in English and Greek through Common; Success
 * is zero.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API;

[Common("Result Status", "Κατάσταση Αποτελέσματος")]
public enum ResultStatus
{
	[Common("Success", "Επιτυχία")]
	Success = 0,

	[Common("Failure", "Αποτυχία")]
	Failed_Errors = 1,

	[Common("Success with Warnings", "Επιτυχία με ειδοποίηση")]
	Success_Warnings = 2,

	[Common("Not Executed", "Δεν εκτελέστηκε")]
	UserCancelled = 3
}
