namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
/// A view part whose content can refresh itself on every display tick.
/// </summary>
public interface IAutoUpdatable
{
    bool GetAutoUpdateEnabled();

    bool SetAutoUpdateEnabled(bool value);
}
