/*
 * Distinguishes intent identifiers (1) from transaction identifiers (2); zero has no name.
 */
namespace tornevo.Core.Model.POS;

public enum IdentifierTypeEnum
{
    IntentId = 1,
    TransactionId = 2
}
