/*
 * Result types for payment-provider calls that carry the provider's response object together with
 * its transaction result and status. PosResultBase holds an untyped Object and both values, each
 * starting as Unknown. PosResult<T> reads Object back as T and, when merging another
 * PosResultBase, takes over its result and status. The CheckAndShow overrides in PosResult<T> and
 * PosResult<T, K> run the base check, then log the response when it is a transaction response.
 */
using System;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model.Logging;

namespace tornevo.Core.API.External.POS.Services {
    public class PosResult<T, K> : ResultPair<T, K> {
        protected tornevo.Core.AnsiConsoleOut Out => tornevo.Core.Configuration.ConsoleOut;

        public override bool CheckAndShow(bool istextbox = false)
        {
            bool hasErrors = base.CheckAndShow(false);

            if (Object is Model.POS.PosTransactionResponseBase posTransactionResponse)
            {
                Out.LogInfo(message: $"Sale response: {posTransactionResponse}", subject: null, dialogtype: DialogType.Information);
            }

            return hasErrors;
        }

    }

}

namespace tornevo.Core.API.External.POS.Services {
    public abstract class PosResultBase : Result {
        public object Object { get; set; }
        public T GetObject<T>() where T : class => Object as T;

        /// <summary>
        /// The setters are internal, so code outside this assembly can read these values but not
        /// set them.
        /// </summary>
        public TransactionResult? TransactionResult { get; internal set; } = Services.TransactionResult.Unknown;
        public TransactionStatus? TransactionStatus { get; internal set; } = Services.TransactionStatus.Unknown;
    }

    public class PosResult<T> : PosResultBase where T : class {
        protected tornevo.Core.AnsiConsoleOut Out => tornevo.Core.Configuration.ConsoleOut;

        public override void MergeItems(Result r, MergeStrategyEnum? strategy = null, Type setExcType = null)
        {
            base.MergeItems(r, strategy, setExcType);

            if(r is PosResultBase posres)
            {
                // Values are copied as they are, null included, so the result and status of the
                // last merged PosResultBase win.
                TransactionResult = posres.TransactionResult;
                TransactionStatus = posres.TransactionStatus;
            }            
        }

        public override bool CheckAndShow(bool istextbox = false)
        {
            bool hasErrors = base.CheckAndShow(false);

            // GetObject yields null when Object is not a T, and nothing is logged in that case.
            if (GetObject() is Model.POS.PosTransactionResponseBase posTransactionResponse)
            {
                Out.LogInfo(message: $"Sale response: {posTransactionResponse}", subject: null, dialogtype: DialogType.Information);
            }

            return hasErrors;
        }

        public T GetObject() => GetObject<T>();
    }
}
