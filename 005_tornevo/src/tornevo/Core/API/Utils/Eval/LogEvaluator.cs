/*
 * Specialises PriorityEvaluator for log strategies with string contexts and includes a demo of
 * creating and combining such evaluators.
 */
namespace tornevo.Core.API.Utils.Eval
{
    public class LogEvaluator : PriorityEvaluator<LogStrategies, string>
    {
        /// <summary>
        /// Passes highRankWins first and the optional strategy second to the base, the reverse of
        /// the next constructor's order.
        /// </summary>
        public LogEvaluator(LogStrategies? strategy = null, bool highRankWins = true)
            : base(highRankWins, strategy)
        {
        }

        /// <summary>
        /// C# picks this overload for a plain argument such as new
        /// LogEvaluator(LogStrategies.LogDefault), because the exact type beats the conversion to
        /// LogStrategies? above.
        /// </summary>
        public LogEvaluator(LogStrategies value, bool highRankWins = true)
            : base(value, highRankWins)
        {
        }

        /// <summary>
        /// The function maps a string context to a strategy, and the demo passes an environment
        /// name.
        /// </summary>
        public LogEvaluator(Func<string, LogStrategies> condition, bool highRankWins = true)
            : base(condition, highRankWins)
        {
        }

        // Advanced usage demonstration
        public class UsageExample
        {
            /// <summary>
            /// With environment set to production, the context lambda below returns
            /// LogByDebugLevel, and any other string would give Ignore.
            /// </summary>
            public static void Demo()
            {
                // Environment context
                var environment = "production";
                
                // Base evaluator
                var baseOperator = new LogEvaluator(LogStrategies.LogDefault);
                
                // Compare different log strategies
                var compareStrategy = baseOperator.Compare(
                    LogStrategies.LogByDebugLevel, 
                    LogStrategies.LogAtShow
                );
                
                // Constant evaluator
                var constDebug = baseOperator.Constant(LogStrategies.LogByDebugLevel);
                
                // Context-based evaluator
                var contextBasedEval = new LogEvaluator(ctx => 
                    ctx == "production" 
                        ? LogStrategies.LogByDebugLevel 
                        : LogStrategies.Ignore);
                
                // Combining evaluators
                var combinedEval = constDebug.Evaluate(contextBasedEval);
                
                // Derive strategy based on environment
                var strategyForEnv = combinedEval.Derive(environment);
                
                // High rank wins strategy
                var priorityEval = baseOperator
                    .Constant(LogStrategies.LogDefault)
                    .Evaluate(baseOperator.Constant(LogStrategies.Ignore));
                
                // Final strategy with highest priority
                var finalStrategy = priorityEval.Derive(environment);
            }
        }
    }
}
