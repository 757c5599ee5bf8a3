namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
/// The group a console command is listed under; Specific: a command of one console only.
/// </summary>
public enum CommandTypeCategory
{
    Specific,
}
