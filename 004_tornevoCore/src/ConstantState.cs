/*
 * Four shared Result<State> values for callers; Editable is one instance created once and shared,
 * while Hidden, Immutable and Disabled build a new Result on each access.
 */
using tornevo.Core.API;

namespace tornevo.Core;
public class ConstantState
{
    public static Result<State> Editable = new Result<State>() { Object = State.Editable };
    public static Result<State> Hidden => new Result<State>() { Object = State.Hidden };
    public static Result<State> Immutable => new Result<State>() { Object = State.Immutable };
    public static Result<State> Disabled => new Result<State>() { Object = State.Disabled };
}
