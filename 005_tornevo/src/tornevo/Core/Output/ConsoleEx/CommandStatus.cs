namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
/// The outcome of a console command message.
/// </summary>
public enum CommandStatus
{
    Pending,
    Completed,
    Failed,
    Cancelled,
}
