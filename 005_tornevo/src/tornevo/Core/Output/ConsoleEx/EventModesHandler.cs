/*
 * Immutable pair holding a new value and the value it replaced.
 */
using RadLine;

namespace tornevo.Core.Output.ConsoleEx;

public class EventModesHandler<T>
{
    public EventModesHandler(T value, T previous)
    {
        Value = value;
        Previous = previous;
    }

    public T Value { get; }
    public T Previous { get; }
}
