/*
 * Outcome of checking an import: no errors, or one of three user id conditions, numbered 0 to 3 in
 * order.
 */
namespace tornevo.Core.DataTypes.Infrastructure.Database;

public enum ValidateImportResult
{
    NoErrors,
    UserIdExists,
    UserIdNotExists,
    UserIdNotSet
}
