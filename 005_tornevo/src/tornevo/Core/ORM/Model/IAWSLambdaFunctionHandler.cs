/*
 * A function handler located by assembly, namespace, class and method names, added to the
 * FunctionHandler string from IFunctionHandler.
 */
namespace tornevo.Core.ORM.Model;

public interface IAWSLambdaFunctionHandler : IFunctionHandler
{
	public string Assembly { get; set; }
	public string Namespace { get; set; }
	public string ClassName { get; set; }
	public string MethodName { get; set; }
}
