/*
 * Anything that exposes a read-only Description string.
 */
namespace tornevo.Core.ORM.Model;

public interface IDescription
{
	string Description { get; }
}
