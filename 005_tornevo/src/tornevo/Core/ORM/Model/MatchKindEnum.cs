/*
 * Whether matching is exact or uses wildcards.
 */
namespace tornevo.Core.ORM.Model;

public enum MatchKindEnum
{
	Exact,
	Wildcard
}
