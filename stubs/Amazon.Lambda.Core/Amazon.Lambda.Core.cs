// Stand-in for Amazon.Lambda.Core (the interfaces the AWS Lambda runtime hands to a function; not
// served here). Nothing here runs inside Lambda, so only the called members are declared.
namespace Amazon.Lambda.Core
{
    public enum LogLevel
    {
        Trace,
        Debug,
        Information,
        Warning,
        Error,
        Critical,
    }

    public interface ILambdaLogger
    {
        void Log(string message);
        void LogLine(string message);
        void Log(LogLevel level, string message);
    }

    public interface ILambdaContext
    {
        string AwsRequestId { get; }
        string FunctionName { get; }
        string LogGroupName { get; }
        string LogStreamName { get; }
        ILambdaLogger Logger { get; }
    }
}
