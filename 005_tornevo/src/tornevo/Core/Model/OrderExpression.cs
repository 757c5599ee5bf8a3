/*
 * Ordering choice for picking records, with explicit values from None (0) to Random (5).
 */
namespace tornevo.Core.Model;

public enum OrderExpression
{
    None = 0,
    Earliest = 1,
    Oldest = 2,
    Latest = 3,
    First = 4,
    Random = 5
}
