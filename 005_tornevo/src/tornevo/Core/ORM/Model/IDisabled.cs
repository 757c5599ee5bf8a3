/*
 * Anything with a settable Disabled flag.
 */
namespace tornevo.Core.ORM.Model;

public interface IDisabled
{
	bool Disabled { get; set; }
}
