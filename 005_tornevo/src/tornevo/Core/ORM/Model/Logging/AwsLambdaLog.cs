/*
 * Describes the line layouts of an AWS Lambda log, so that lines split into token arrays can be
 * classified and their values placed into properties. Four header kinds are recognised by the
 * prefix of their first token, and DefaultLogLine takes any non-empty line that none of them
 * matches. LogLineProperty attributes give each value's position, key and delimiter: header values
 * are key-value pairs, while default line values are read by position. One shared instance is
 * reached through Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.ORM.Model.Logging
{
    public class AwsLambdaLog : ILogType
    {
        public AwsLambdaLog() { }

        /// <summary>
        /// Lazy creates the instance the first time Instance is read; the public constructor still
        /// lets code make other instances.
        /// </summary>
        private static readonly Lazy<AwsLambdaLog> instance = new Lazy<AwsLambdaLog>(() => new AwsLambdaLog());
        public static AwsLambdaLog Instance => instance.Value;

        /// <summary>
        /// Lists the line kinds with the catch-all DefaultLogLine last.
        /// </summary>
        public Type[] LineTypes = new[] { typeof(HeaderRuntimeLine), typeof(HeaderAgentLine), typeof(HeaderLogLine), typeof(HeaderStartLog), typeof(DefaultLogLine) };

        public class HeaderRuntimeLine : ILogLineTypeBase
        {
            public static string Label = "INIT_START";

            [LogLineProperty("RuntimeVersion", 0, "Runtime Version", ":", true)]
            public string RuntimeVersion { get; set; }

            [LogLineProperty("RuntimeVersionArn", 1, "Runtime Version ARN", ":", true)]
            public string RuntimeVersionArn { get; set; }

            /// <summary>
            /// The static and instance match methods test the same prefix: the static one serves
            /// callers without an instance, and the instance one serves ILogLineTypeBase. Any()
            /// guards p[0], so an empty array matches no kind.
            /// </summary>
            public static bool MatchesCondition(string[] p) => p.Any() && p[0].StartsWith(Label);

            /// <summary>
            /// Header lines are marked Start and default lines Middle.
            /// </summary>
            public LogLinePosition LinePosition = LogLinePosition.Start;

            public bool MatchCondition(string[] p) => p.Any() && p[0].StartsWith(Label);
        }

        public class HeaderAgentLine : ILogLineTypeBase
        {
            public static string Label = "LOGS";

            [LogLineProperty("AgentName", 0, "Name", ":", true)]
            public string AgentName { get; set; }

            [LogLineProperty("AgentState", 1, "State", ":", true)]
            public string AgentState { get; set; }

            [LogLineProperty("AgentTypes", 2, "Types", ":", true)]
            public string AgentTypes { get; set; }

            public static bool MatchesCondition(string[] p) => p.Any() && p[0].StartsWith(Label);

            public LogLinePosition LinePosition = LogLinePosition.Start;

            public bool MatchCondition(string[] p) => p.Any() && p[0].StartsWith(Label);
        }

        public class HeaderLogLine : ILogLineTypeBase
        {
            public static string Label = "EXTENSION";

            [LogLineProperty("AgentName", 0, "Name", ":", true)]
            public string AgentName { get; set; }

            [LogLineProperty("AgentState", 1, "State", ":", true)]
            public string AgentState { get; set; }

            [LogLineProperty("AgentEvents", 2, "Events", ":", true)]
            public string AgentEvents { get; set; }

            public static bool MatchesCondition(string[] p) => p.Any() && p[0].StartsWith(Label);

            public LogLinePosition LinePosition = LogLinePosition.Start;

            public bool MatchCondition(string[] p) => p.Any() && p[0].StartsWith(Label);
        }

        public class HeaderStartLog : ILogLineTypeBase
        {
            /// <summary>
            /// StartsWith checks only the beginning of the token, so an "INIT_START" token does not
            /// match this "START" label.
            /// </summary>
            public static string Label = "START";

            [LogLineProperty("RequestId", 0, "RequestId", ":", true)]
            public string RequestId { get; set; }

            [LogLineProperty("Version", 1, "Version", ":", true)]
            public string Version { get; set; }

            public static bool MatchesCondition(string[] p) => p.Any() && p[0].StartsWith(Label);

            public LogLinePosition LinePosition = LogLinePosition.Start;

            public bool MatchCondition(string[] p) => p.Any() && p[0].StartsWith(Label);
        }

        public class DefaultLogLine : ILogLineType
        {
            [LogLineProperty("Timestamp", 0, "", ":")]
            public DateTime? Timestamp { get; set; }

            [LogLineProperty("RequestId", 1, "", ":")]
            public string RequestId { get; set; }

            [LogLineProperty("LogLevel", 2, "", ":")]
            public string LogLevel { get; set; }
            /// <summary>
            /// Not read from the line, since it has no LogLineProperty attribute; ToDebugLevel can
            /// derive it from LogLevel.
            /// </summary>
            public DebugLevel DebugLevel { get; set; }

            [LogLineProperty("Message", 3, "", ":")]
            public string Message { get; set; }

            /// <summary>
            /// Holds one instance of each header kind so their instance MatchCondition can be
            /// called.
            /// </summary>
            static IEnumerable<ILogLineTypeBase> Ignore =
                new List<ILogLineTypeBase> { new HeaderAgentLine(), new HeaderLogLine(), new HeaderRuntimeLine(), new HeaderStartLog() };

            /// <summary>
            /// True for a non-empty line that no header kind matches.
            /// </summary>
            public static bool MatchesCondition(string[] p) =>
                p.Any() && !Ignore.Any(x => x.MatchCondition(p));

            public LogLinePosition LinePosition = LogLinePosition.Middle;

            public bool MatchCondition(string[] p) => MatchesCondition(p);

            /// <summary>
            /// Matches exact lowercase text only; "INFO" or any other value gives
            /// DebugLevel.Default.
            /// </summary>
            public DebugLevel ToDebugLevel(string logLevel) =>
                logLevel switch
                {
                    "info" => DebugLevel.Information,
                    "warn" => DebugLevel.Warning,
                    "error" => DebugLevel.Critical,
                    "debug" => DebugLevel.Debug,
                    _ => DebugLevel.Default
                };
        }
    }
}
