/*
 * Result types that pair a Result payload with a LogTaskStatus, so the ITaskResult extension
 * helpers can mark them failed or completed. There is a generic form, a non-generic form, and a
 * bool form whose own AsFailed and AsSuccess also set the payload.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model.Logging;
using System;

namespace alneria.API.DBTasks.Upgrade
{
    /// <summary>
    /// Status starts as NotStarted. AsFailed, AsSuccess and IsFailed are extensions of ITaskResult,
    /// so they are reachable only through an ITaskResult reference.
    /// </summary>
    public class CheckFuncResult<T> : Result<T>, ITaskResult<T>
    {
        public LogTaskStatus CheckStatus { get => _checkFuncStatus; }

        public void SetStatus(LogTaskStatus status) => _checkFuncStatus = status;

        /// <summary>
        /// Routes the interface's AddError to the base Result; the public SetStatus satisfies the
        /// interface's other member implicitly.
        /// </summary>
        void ITaskResult.AddError(string message) => base.AddError(message);

        private LogTaskStatus _checkFuncStatus = LogTaskStatus.NotStarted;
    }

    public class CheckFuncResult : Result, ITaskResult
    {
        public LogTaskStatus CheckStatus { get => _checkFuncStatus; }

        void AddError(string message) => base.AddError(message);

        /// <summary>
        /// Forwards to the private AddError above, which in turn calls the base Result's AddError.
        /// </summary>
        void ITaskResult.AddError(string message)
        {
            AddError(message);
        }

        public  void SetStatus(LogTaskStatus status) => _checkFuncStatus = status;

        void ITaskResult.SetStatus(LogTaskStatus status)
        {
            SetStatus(status);
        }

        private LogTaskStatus _checkFuncStatus = LogTaskStatus.NotStarted;
    }

    public class CheckFuncResultSimple : CheckFuncResult<bool>
    {
        public void AsFailed(string message)
        {
            ((ITaskResult)this).AsFailed(message);
            // The status is set first; the bool payload then mirrors the outcome, so callers can
            // read either one.
            Object = false;
        }

        public void AsSuccess()
        {
            ((ITaskResult)this).AsSuccess();
            Object = true;
        }
    }

}
