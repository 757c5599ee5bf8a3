using tornevo.Core.DataTypes;
using System;

namespace tornevo.Core.API.Utils.Eval
{
    /// <summary>
    /// Defines the basic operations for evaluating ranks and performing actions.
    /// </summary>
    public interface IEvaluator<TEnum, TContext>
        : ILoggable, IDescribable
        where TEnum : Enum
    {
        /// <summary>
        /// Derives the associated RankEnum, Enum or FallbackEnum, Enum based on the implementing evaluator and context.
        /// The derivation logic is defined within the IEvaluator classes that provide context.
        /// Simple IEvaluators can also use existing values.
        /// </summary>
        /// <param name="context">The context in which the derivation is performed.</param>
        /// <returns
        /// >The derived RankEnum
        /// or FallbackEnum
        /// associated with the IEvaluator. </returns>
        TEnum Derive(TContext context);

        /// <summary>
        /// Compares two ranks to determine the evaluation strategy.
        /// </summary>
        /// <param name="a">First rank.</param>
        /// <param name="b">Second rank.</param>
        /// <returns>The rank indicating which one wins based on the evaluation strategy.</returns>
        TEnum Compare(TEnum a, TEnum b);

        /// <summary>
        /// Evaluates and returns the determined decision strategy between this IEvaluator and another IEvaluator.
        /// </summary>
        /// <param name="other">The other IEvaluator to evaluate against.</param>
        /// <returns>The determined IEvaluator with the appropriate evluation strategy.</returns>
        IEvaluator<TEnum, TContext> Evaluate(IEvaluator<TEnum, TContext> other);
    }
}
