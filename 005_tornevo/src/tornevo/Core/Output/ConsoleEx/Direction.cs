namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
/// Where a viewer moves its visible content (TextFileLayoutComponent.MoveVisibleContent).
/// </summary>
public enum Direction
{
    Top,
    Bottom,
    Center,
    DownOne,
    UpOne,
    DownPage,
    UpPage,
}
