/*
 * Stores log entries tied to a parent object that has a description, and raises an event for each
 * one added. Each AddLog overload wraps its ResultItem in a TaskLogsResultItem, initialises its
 * store record with this engine's store name, and passes it to the central AddLog. That method
 * adds the entry under its store identifiers and then notifies subscribers. GetLatestLogs reads
 * entries back and filters them by kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API.Storage;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.Model.Executor;
using Task = tornevo.Core.Model.Executor.Task;

namespace tornevo.Core.API
{
    /// <summary>
    /// Specialisation with Task as the parent type; it only forwards the store name.
    /// </summary>
    public class TaskLogStorageEngine : LogStoreEngine<tornevo.Core.Model.Executor.Task>
    { public TaskLogStorageEngine(string storeName) : base(storeName) { } }

    public class LogsResultItem<TParent> : ResultItem, IStoreItem where TParent : class, IDescription
    {
        #region Props
        /// <summary>
        /// Takes message, visibility, tag, field, code, kind and creation time from the given item
        /// and its store record.
        /// </summary>
        public LogsResultItem(TParent parent, ResultItem resultItem) : base(resultItem.Message, resultItem.Visibility, resultItem.Tag, resultItem.Field, resultItem.Code, resultItem.Kind, resultItem.AsStoreItem.CreatedAt)
        {
            this.Parent = parent;
        }
        public TParent Parent { get; set; }

        [ModelProperty("Timestamp")]
        public virtual DateTime? Timestamp => this.AsStoreItem.CreatedAt?.ToLocalTime();

        [ModelProperty("ParentName", DataProvision.OnlyIfPresent)]
        public virtual string ParentName => ((IDescription)this.Parent)?.Description?.EnsureMarkup();

        [ModelProperty("Message")]
        public override string Message => base.Message.EnsureMarkup().Trim();
        #endregion
    }

    public class LogStoreEngine<TParent> : DetailsStoreEngineBase<LogsResultItem<TParent>>, ILogStorageEngine where TParent : class, IDescription
    {
        public LogStoreEngine(string storeName) : base(storeName) { }

        public override event EventHandler<LogsResultItem<TParent>> ItemAdded;

        /// <summary>
        /// Both other overloads end here; the event is raised only after Add has stored the entry.
        /// </summary>
        public void AddLog(TaskLogsResultItem taskResultItem)
        {
            var _self = taskResultItem as LogsResultItem<TParent>;
            var _item = taskResultItem.AsStoreItem;
            var _onlyModificationStorage = (_self.Parent as Task)?.State is TaskStateEnum.Running;

            Add(_item?.UniqueId, _item?.ItemSignatureId, _self);

            ItemAdded?.Invoke(this, _self);
        }

        public void AddLog(ResultItem resultItem)
        {
            // Logs without a parent, with the source set to Unknown.
            var _tli = new TaskLogsResultItem(null, resultItem, tornevo.Core.Model.Executor.LogSourceEnum.Unknown);

            _tli.AsStoreItem.Init(this.StoreName);
            this.AddLog(_tli);
        }

        public void AddLog(TParent task, ResultItem resultItem, tornevo.Core.Model.Executor.LogSourceEnum logSource)
        {
            var _onlyModificationStorage = (task as Task)?.State is TaskStateEnum.Running;
            // A TParent that is not a Task gets no parent task.
            var _tli = new TaskLogsResultItem(task as Task, resultItem, logSource);

            _tli.AsStoreItem.Init(this.StoreName);

            this.AddLog(_tli);
        }

        public List<LogsResultItem<TParent>> GetLatestLogs(int? totalRecords = null, ResultItemKindEnum[] severity = null, DateTime? since = null)
        {
            // Severity filtering runs after GetAll returns, so any cap GetAll applies is counted
            // before entries are dropped; a null array keeps every kind, an empty one keeps none.
            return GetAll(null, since, totalRecords)
                   .Where(x => severity == null || severity.Contains(x.Kind))
                   .ToList();
        }
    } 

}
