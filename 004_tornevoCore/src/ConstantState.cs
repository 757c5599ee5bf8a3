using tornevo.Core.API;

namespace tornevo.Core;
public class ConstantState
{
    /// <summary>
    /// Editable is one shared instance, so a change to it is seen by every caller. The other states
    /// build a new Result on each access.
    /// </summary>
    public static Result<tornevo.Core.State> Editable = new Result<tornevo.Core.State>() { Object = tornevo.Core.State.Editable };
    public static Result<tornevo.Core.State> Hidden => new Result<tornevo.Core.State>() { Object = tornevo.Core.State.Hidden };
    public static Result<tornevo.Core.State> Immutable => new Result<tornevo.Core.State>() { Object = tornevo.Core.State.Immutable };
    public static Result<tornevo.Core.State> Disabled => new Result<tornevo.Core.State>() { Object = tornevo.Core.State.Disabled };
}
