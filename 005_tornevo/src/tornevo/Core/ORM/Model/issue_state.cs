/*
 * Issue state filter: all is 0, open is 1, closed is 2.
 */
namespace tornevo.Core.ORM.Model;

public enum issue_state //github
{
	all = 0,
	open = 1,
	closed = 2,
}
