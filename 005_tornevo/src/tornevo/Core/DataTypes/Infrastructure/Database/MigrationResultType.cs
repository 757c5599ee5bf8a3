/*
 * States of a migration run. Each state has an English caption, a Greek caption and a third text
 * with a bracketed colour tag that `[/]` closes, for coloured console output.
 */
using tornevo.Core.ORM.Model.Attributes;
namespace tornevo.Core.DataTypes.Infrastructure.Database;

public enum MigrationResultType
{
    /// <summary>
    /// The values are spaced 0, 5, 10, 20 and 40 and are not positions, so casting a declaration
    /// index to this type would not give the right state.
    /// </summary>
    [Common(@"Not started", @"Δεν ξεκίνησε", @"[light blue] Ready [/]")]
    NotStarted = 0,

    [Common(@"In progress", @"Σε εξέλιξη", @"[Yellow] In progress [/]")]
    InProgress = 5,

    [Common(@"Completed successfully", @"Ολοκληρώθηκε επιτυχώς", @"[green] Completed [/]")]
    CompletedSuccess = 10,

    [Common(@"Completed with errors", @"Ολοκληρώθηκε με σφάλματα", @"[red] Error [/]")]
    CompletedError = 20,

    [Common(@"Cancelled by user", @"Ακυρώθηκε από τον χρήστη", @"[grey] Cancelled [/]")]
    UserCancelled = 40,
}
