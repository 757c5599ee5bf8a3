/*
 * Creates layout components by reflection, passing the stored arguments then the cancellation
 * source, so each component type needs a public constructor taking exactly that argument list.
 */
namespace tornevo.Core.Output.ConsoleEx;

public class LayoutComponentFactory(System.Threading.CancellationTokenSource cancellationSource, params object[] parameter_list)
{
    private readonly object[] _parameters = parameter_list;
    private readonly System.Threading.CancellationTokenSource _cancellationSource = cancellationSource;

    public BaseLayoutComponent Create<T>() where T : BaseLayoutComponent
    {
        var instance = (BaseLayoutComponent)System.Activator.CreateInstance(typeof(T), [.. _parameters, _cancellationSource]);
        return instance;
    }
}
