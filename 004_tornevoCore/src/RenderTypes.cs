/*
 * Row kinds spaced by tens, and field states where each Default variant sits five above its plain
 * state, e.g. Hidden 1 and DefaultHidden 6.
 */
using tornevo.Core.API;

public enum RenderRowType : int
{
    Unknown = 0,
    DataRow = 10,
    NewRow = 20,
    GroupHead = 30,
}

public enum State : int
{
    Absent = 0,
    Hidden = 1,
    Immutable = 2,
    Disabled = 3,
    Editable = 4,
    DefaultAbsent = 5,
    DefaultHidden = 6,
    DefaultImmutable = 7,
    DefaultDisabled = 8,
    DefaultEditable = 9,
}

/// <summary>
/// Computes a field State for a RenderContext, wrapped in a Result.
/// </summary>
public delegate Result<State> StateCondition(RenderContext context);
