/*
 * Records task state changes for display and keeps a registry of tasks keyed by UniqueId.
 * TransitionDetail captures one change with its actor, reason and time. It reads its name and
 * signature from the task, so they follow the task, and renders its From and To states as
 * ANSI-coloured text. TransitionsStoreEngine adds a task dictionary to the transition store it
 * inherits, and supports chaining tasks, lookup by id or signature, and queries filtered by state.
 */
using tornevo.Core.API;
using tornevo.Core.API.Storage;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.Model.Executor
{
    public class TransitionDetail : StoreItemBase
    {
        public TaskStateEnum? PreviousState { get; }
        public TaskStateEnum NewState { get; }
        public string Actor { get; }

        public string Reason { get; }

        [ModelProperty("Time")]
        public DateTime Timestamp { get; }

        [ModelProperty("Task")]
        public override string Name { get => Task.Name; }

        [ModelProperty("From")]
        public string From { get => PreviousState.HasValue ? GetStateMarkup(PreviousState.Value) : "None"; }

        [ModelProperty("To")]
        public string To { get => GetStateMarkup(NewState); }
        public Task Task { get; }
        public override string ItemSignatureId { get => Task.ItemSignatureId; }

        public TransitionDetail(Task task, TaskStateEnum? previousState, TaskStateEnum newState, string actor, string reason)
            : base(task.Name, null, Configuration.Now)
        {
            Task = task;
            PreviousState = previousState;
            NewState = newState;
            Actor = actor;
            Reason = reason;
            // The base constructor receives Configuration.Now as the creation time, and Timestamp
            // copies it back so that both agree.
            Timestamp = (DateTime)CreatedAt!;
        }

        public override string ToString()
        {
            // LastExecution is truncated to whole seconds, so 2.9 s prints as 2.
            return " [" + new[] { "Name=" + Task.Name, $"NewState={NewState}", "Reason=" + Reason, "PreviousState=" + (PreviousState?.ToString() ?? "(none)"), $"LastExecution={(int)Task.LastExecutionDuration.TotalSeconds}", $"Timestamp={Timestamp}", "Actor=" + Actor }.ToText(", ") + "]";
        }

        private (ConsoleColor, ConsoleColor?) GetStateColor(TaskStateEnum state)
        {
            // Every state shares a black background; states not listed, such as Created, fall back
            // to white.
            ConsoleColor? altcolor = ConsoleColor.Black;

            return state switch
            {
                TaskStateEnum.NotStarted => (ConsoleColor.White, altcolor),
                TaskStateEnum.Running => (ConsoleColor.Blue, altcolor),
                TaskStateEnum.Completed => (ConsoleColor.Green, altcolor),
                TaskStateEnum.Failed => (ConsoleColor.Red, altcolor),
                TaskStateEnum.Disabled => (ConsoleColor.Yellow, altcolor),
                TaskStateEnum.Killing => (ConsoleColor.DarkYellow, altcolor),
                TaskStateEnum.Killed => (ConsoleColor.Red, altcolor),
                _ => (ConsoleColor.White, altcolor)
            };
        }
        private string GetStateMarkup(TaskStateEnum state)
        {
            var sc = GetStateColor(state);
            return state.ToString().AnsiColor(sc.Item1, sc.Item2);
        }
    }

    public class TransitionsStoreEngine(string storeName) : DetailsStoreEngineBase<TransitionDetail>(storeName)
    {
        protected readonly Dictionary<string, Task> _taskStorage = [];

        /// <summary>
        /// The previous entry is read before Add so a new task cannot depend on itself. The first
        /// task added gets no dependency, and a UniqueId already present is not re-added but still
        /// gains the dependency.
        /// </summary>
        public void AddAfter(Task task)
        {
            //Get the last task in the dependency list
            var last = _taskStorage.LastOrDefault();
            Add(task);

            //now add it as a dependency. The Uniqueid are what is stored and reference the object in _taskStorage
            if (last.Value != null)
                task.Dependencies.Add(last.Value);
        }

        /// <summary>
        /// The first task stored under a UniqueId wins; later tasks with the same id are ignored
        /// without error.
        /// </summary>
        public void Add(Task task)
        {
            if (!_taskStorage.ContainsKey(task.UniqueId))
            {
                _taskStorage.Add(task.UniqueId, task);
            }
        }

        /// <summary>
        /// Every transition stored.
        /// </summary>
        public IEnumerable<TransitionDetail> GetAll() => GetAll(null);

        public Task? GetTaskByUniqueId(string id)
        {
            return _taskStorage.ContainsKey(id) ? _taskStorage[id] : null;
        }

        public Task? GetTaskBySignature(string signature)
        {
            // Returns the first task whose signature matches, or null, because the default pair
            // has a null Value.
            return _taskStorage.FirstOrDefault(x => x.Value.ItemSignatureId == signature).Value;
        }

        /// <summary>
        /// last works as a cursor: only keys that sort after it by string.CompareTo are returned. A
        /// null or empty states array applies no state filter.
        /// </summary>
        public Result<IEnumerable<Task>> GetTasksByState(string? last = null, params TaskStateEnum?[]? states)
        {
            var result = new Result<IEnumerable<Task>>().ExecuteMerge(() =>
                _taskStorage
                    .Where(x => last == null || x.Key.CompareTo(last) > 0 )
                    .Where(x => states == null || states.Length == 0 || states.Contains(x.Value.State))
                    .Distinct()
                    .Select(x => x.Value)
            );

            return result;
        }
        public Result<IEnumerable<Task>> GetRunningTasks(string? last = null)
        {
            return GetTasksByState(last, TaskStateEnum.Running);
        }


        public Result<IEnumerable<Task>> GetNonStartedTasks(string? last = null)
        {
            return GetTasksByState(last, SchedulerEngine.NotStartedStates);
        }
    }
}
