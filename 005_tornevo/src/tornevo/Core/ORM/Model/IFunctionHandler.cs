/*
 * Exposes a read-only FunctionHandler string that every implementer must provide.
 */
namespace tornevo.Core.ORM.Model;

public interface IFunctionHandler
{
	abstract string FunctionHandler { get; }
}
