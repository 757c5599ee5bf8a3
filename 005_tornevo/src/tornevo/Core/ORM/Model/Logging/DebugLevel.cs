namespace tornevo.Core.ORM.Model.Logging
{
    /// <summary>
    /// How much is logged. A message is written when Configuration.DebugLevel is at or above its
    /// level (IsLevel), so errors, warnings and information show at Default, and the Debug levels
    /// only when switched on.
    /// </summary>
    public enum DebugLevel
    {
        Critical = -3,
        Warning = -2,
        Information = -1,
        Default = 0,
        Debug = 1,
        DebugQueries = 2,
        DebugAll = 3,
    }
}
