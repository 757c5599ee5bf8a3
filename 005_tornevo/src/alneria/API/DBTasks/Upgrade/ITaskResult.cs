/*
 * A minimal task-result contract, with a readable status, a status setter and error adding.
 * Extension methods build the failed and completed transitions on top of it, and a generic
 * interface marks typed results.
 */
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
    }

    /// <summary>
    /// The shared behaviour of ITaskResult (.NET Framework runs no default interface methods).
    /// </summary>
    internal static class TaskResultExtensions
    {
        public static bool IsFailed(this ITaskResult r) => r.CheckStatus == LogTaskStatus.Failed;

        public static void AsFailed(this ITaskResult r, string message) {
            // An empty or null message still marks the result failed; it just records no error.
            if (!String.IsNullOrEmpty(message)) r.AddError(message);
            r.SetStatus(LogTaskStatus.Failed);
        }


        public static void AsSuccess(this ITaskResult r) => r.SetStatus(LogTaskStatus.Completed);
    }
    /// <summary>
    /// Adds no members; it only tags results that carry a typed payload.
    /// </summary>
    internal interface ITaskResult<T> : ITaskResult
    {
    }

}
