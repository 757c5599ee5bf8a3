using tornevo.Core.API;
using tornevo.Core.ORM.Model.Logging;
using System;

namespace alneria.API.DBTasks.Upgrade
{
    internal interface ITaskResult
    {
        void SetStatus(LogTaskStatus status);
        LogTaskStatus CheckStatus { get; }

        void AddError(string message);

        /// <summary>
        /// Only Failed counts. NotStarted and Completed do not.
        /// </summary>
        public bool IsFailed() => CheckStatus == LogTaskStatus.Failed;

        public void AsFailed(string message) {
            // A null or empty message records no error, but the status still becomes Failed.
            if (!String.IsNullOrEmpty(message)) AddError(message);
            SetStatus(LogTaskStatus.Failed);
        }


        public void AsSuccess() => SetStatus(LogTaskStatus.Completed);
    }
    internal interface ITaskResult<T> : ITaskResult
    {
    }

}
