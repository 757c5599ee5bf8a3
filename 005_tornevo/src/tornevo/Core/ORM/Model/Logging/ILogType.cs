namespace tornevo.Core.ORM.Model.Logging
{
    /// <summary>
    /// A log format (such as AwsLambdaLog) whose lines are parsed into its line types.
    /// </summary>
    public interface ILogType
    {
    }

    /// <summary>
    /// A line type that matches ordinary log lines (not the header lines of a format).
    /// </summary>
    public interface ILogLineType : ILogLineTypeBase
    {
    }

    /// <summary>
    /// Where a kind of line stands in a log: the header lines at its start, the others in the middle.
    /// </summary>
    public enum LogLinePosition
    {
        Start,
        Middle,
    }
}
