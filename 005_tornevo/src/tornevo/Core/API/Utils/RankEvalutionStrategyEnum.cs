namespace tornevo.Core.API.Utils
{
    using System;

    /// <summary>
    /// Enum representing different strategies for evaluating results.
    /// </summary>
    [Flags]
    public enum RankEvalutionStrategyEnum
    {
        /// <summary>
        /// No specific strategy.
        /// </summary>
        None = 0,

        /// <summary>
        /// Not fallback takes precedence.
        /// </summary>
        NotFallbackWins = 1,

        /// <summary>
        /// Fallback takes precedence.
        /// </summary>
        FallbackWins = 2,

        /// <summary>
        /// Resolves only if fallbacks are the same.
        /// </summary>
        ResolveOnlyIfSameFallbacks = 4,

        /// <summary>
        /// Lower rank wins.
        /// </summary>
        LowerRankWins = 8,

        /// <summary>
        /// Higher rank wins.
        /// </summary>
        HigherRankWins = 16,

        /// <summary>
        /// Resolves by other means.
        /// </summary>
        ResolveByOther = 32
    }
}
