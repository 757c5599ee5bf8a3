/*
 * Times named tasks against Configuration.Now and arranges the finished ones into a tree for
 * display. ExecutableContext owns the task list: StartTask creates and starts a task, and a task's
 * Finish records its end, its duration and a snapshot of the tasks still running.
 * BuildExecutionTreeInternal nests each finished task under the latest-starting task whose time
 * span encloses it. ExecutableTaskNode renders one node as its start time, caption and duration. A
 * task is only placed in the tree once both timestamps are set, so Start must come before Finish.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.ORM.Model.Logging;

namespace tornevo.Core
{

	public class ExecutableTask
	{

		/// <summary>
		/// Keeps the string returned by each Out.LogStatus call made through LogStatus.
		/// </summary>
		private List<string> Logs = new();

		public ExecutableTask(ExecutableContext context, string name = null)
		{
			Context = context;
			Name = name;
		}

		public string Name { get; set; }

		public TimeSpan? Duration { get; private set; }

		public DateTime? StartTimestamp { get; internal set; }

		public DateTime? FinishTimestamp { get; internal set; }

		public LogTaskStatus? Status { get; private set; }

        public bool IsRunning
		{
			// A task counts as running only after its start is strictly earlier than the current
			// time and until FinishTimestamp is set.
			get { return StartTimestamp != null && StartTimestamp < Configuration.Now && FinishTimestamp == null; }
		}

		/// <summary>
		/// Holds the tasks that were still running when this task finished, in start order,
		/// captured by Finish.
		/// </summary>
		public List<ExecutableTask> RunningTogether { get; internal set; }

		public ExecutableContext Context { get; }

		public string RunningTogetherPath
		{
			get
			{
				// Joins the snapshot's task names with "->", for example "Load->Parse"; null until
				// Finish has run.
				return RunningTogether != null ? RunningTogether.Select(x => x.Name).ToText("->") : null;
			}
		}

		public bool IsRoot { get; internal set; } = false;

		public bool IsLeafAt(string level = null)
		{
			// Returns true when there is no snapshot or the snapshot holds any task. For an empty
			// snapshot LastOrDefault yields null, so the result is false.
			return RunningTogether == null || RunningTogether.Any() || (RunningTogether.LastOrDefault() is var y && y != null && (level != null && y.Name == level || y.IsRoot));
		}

		public string LogMessage(string label = null, string level = null, bool nominimum = true, string format = "({duration})", DisabledAppearance disabledAppearance = DisabledAppearance.Hide)
		{

			label = label ?? Name;
			// A task that is not a leaf is treated as the deepest one and shown as disabled.
			var isdeepest = !IsLeafAt(level);

			// Under Hide, a non-leaf task produces no message at all, and the caller gets null.
			if (isdeepest && disabledAppearance == DisabledAppearance.Hide) return null;

			var duration = DurationInfo(Duration, nominimum: nominimum, disabled: isdeepest, disabledAppearance: disabledAppearance);
			var runningtogether = RunningTogether != null ? RunningTogetherPath : null;
			string statusinfo = null;
			LogAttribute? status_attr = null;
			if (Status != null) status_attr = Status.Value.GetEnumAttr<LogAttribute, LogTaskStatus>(inherit: false);
			if (status_attr != null)
			{
				var color = status_attr.Criticality;
				var caption = status_attr.Caption;
				statusinfo = caption.AnsiColor(color);
			}
			// Maps the named placeholders to string.Format indices. For example, the default
			// "({duration})" becomes "({1})" and yields something like "(2s)".
			format = format
				.Replace("{label}", "{0}")
				.Replace("{duration}", "{1}")
				.Replace("{together}", "{2}")
				.Replace("{status}", "{3}");
			var message = string.Format(format, label, duration, runningtogether, statusinfo);

			return message;

		}

        public void Start()
        {
			StartTimestamp = Configuration.Now;
        }

        public void Finish(LogTaskStatus? failed = null)
        {
			// The finish time must be set before SetDuration reads it. The snapshot is taken after
			// it, so this task is no longer running and is left out of its own RunningTogether.
			FinishTimestamp = Configuration.Now;
			SetDuration();
			SetStatus(failed);
			RunningTogether = new List<ExecutableTask>(Context.RunningTasks);
        }


        public void SetStatus(LogTaskStatus? status)
        {
			Status = status;
        }


        public TimeSpan SetDuration()
		{
            if (!StartTimestamp.HasValue || !FinishTimestamp.HasValue)
            {

				// Leaves Duration unset when either timestamp is missing.
				return TimeSpan.Zero;
            }

			// For example, a start of 10:00:00 and a finish of 10:00:02.5 give 2.5 seconds.
			Duration= FinishTimestamp.Value- StartTimestamp.Value;
			return Duration.Value;
		}

		public static string DurationInfo(TimeSpan? duration, string format = null,
			bool nominimum = false, bool disabled = false, DisabledAppearance disabledAppearance = DisabledAppearance.Hide)
		{
			string status = null;
			// When nominimum is set, TimeSpan.MinValue is passed to DurationText as the minimum,
			// otherwise null.
			status = duration.DurationText(nominimum ? TimeSpan.MinValue : null,
				disabled: disabled);

			if (!string.IsNullOrEmpty(status))
			{
				// The format is applied only to non-empty text, so a null or empty duration stays
				// unwrapped.
				if (format != null) status = string.Format(format, status);
			}

			return status;
		}

		internal void LogStatus(LogTaskStatus status, string subject, string other_messages = null)
		{
			// Records the status on the task and then stores the logged line in Logs.
			SetStatus(status);
			Logs.Add(Context.Out.LogStatus(status, subject, other_messages, this));
		}
	}

	public class ExecutableContext
	{
		private List<ExecutableTask> tasks;

		public AnsiConsoleOut Out { get; set; }

		public ExecutableContext(AnsiConsoleOut _out)
		{
			tasks = new List<ExecutableTask>();
			Out = _out;
		}

        public IEnumerable<ExecutableTask> Count(string name)
        {
			// Matches names with EqNoCase, unlike FinishTask(string), which uses ==.
			return tasks.Where(x => x.Name.EqNoCase(name));
        }

		public DateTime StartTimestamp
		{
			get
			{
				// Earliest start over all tasks. It is DateTime.MinValue when the list is empty or
				// no task has started.
				return tasks.Count == 0 ? DateTime.MinValue : (tasks.Min(x => x.StartTimestamp) ?? DateTime.MinValue);
			}
		}
		public DateTime FinishTimestamp
		{
			get
			{
				return tasks.Count == 0 ? DateTime.MinValue : (tasks.Max(x => x.FinishTimestamp) ?? DateTime.MinValue);
			}
		}

		public ExecutableTask StartTask(string name)
		{
			// Each call adds a new task, even when a task with the same name already exists.
			var task = new ExecutableTask(this) { Name = name};
			task.Start();
			tasks.Add(task);
			return task;
		}

        public IEnumerable<ExecutableTask> RunningTasks
        {
			get=> tasks.Where(x=> x.IsRunning).OrderBy(x=>x.StartTimestamp);
        }

        public void FinishTask(ExecutableTask task)
        {
			task.Finish();
        }

		public void FinishTask(string name)
		{
			// Only the first task with an exactly equal name is finished, and an unknown name does
			// nothing.
			var task = tasks.FirstOrDefault(x => x.Name == name);
			if (task != null)
			{
                task.Finish();
			}
		}

		public void Clear()
		{
			tasks.Clear();
		}

		public IEnumerable<ExecutableTask> FilterTasks(DisabledAppearance disabledAppearance)
		{
			// Keeps the longest-duration-first order. Under Hide it drops tasks that IsLeafAt()
			// reports as non-leaf.
			return OrderByDuration.Where(x =>
			{
				if (!x.IsLeafAt() && disabledAppearance == DisabledAppearance.Hide) return false;
				return true;
			});
		}

            
        public IEnumerable<ExecutableTask> OrderByDuration
        {
			// In descending order, tasks with a null Duration sort after all timed ones.
			get => tasks.OrderByDescending(x => x.Duration);
			
        }

		public List<ExecutableTaskNode> BuildExecutionTree()
		{
			return BuildExecutionTreeInternal();
		}

		public ExecutableTaskNode BuildExecutionTreeAsSingleRoot()
		{
			var nodes = BuildExecutionTreeInternal();
			// Zero roots give null and a single root is returned as is. Only several roots get a
			// synthetic parent.
			if (nodes.Count == 0) return null;
			if (nodes.Count == 1) return nodes.First();
			var node_root = new ExecutableTaskNode(null, "Execution Root") { IsRoot = true, Level = 0 };
			node_root.Data = new ExecutableTask(this, "Execution Root");
			// The synthetic root spans the context's earliest start to its latest finish, so its
			// duration covers all tasks.
			node_root.Data.StartTimestamp = StartTimestamp;
			node_root.Data.FinishTimestamp = FinishTimestamp;
			node_root.Data.SetDuration();
			foreach (var node in nodes)
			{
				node_root.Children.Add(node);
				node.IsRoot = false;
				node.Level = 1;
				// Reparenting shifts every descendant one level deeper, so the levels are
				// recomputed recursively.
				UpdateChildrenLevels(node);
			}
			return node_root;
		}

		private List<ExecutableTaskNode> BuildExecutionTreeInternal()
		{
			// Unfinished tasks are excluded, because containment needs both ends of the interval.
			var tasksOrdered = tasks
				.Where(t => t.StartTimestamp.HasValue && t.FinishTimestamp.HasValue)
				.OrderBy(t => t.StartTimestamp)
				.ToList();

			if (!tasksOrdered.Any()) return new();

			var taskNodes = tasksOrdered.ToDictionary(
				task => task,
				task => new ExecutableTaskNode(task, task.Name) { IsRoot = false, Level = 0 }
			);

			var roots = new List<ExecutableTaskNode>();

			foreach (var task in tasksOrdered)
			{
				var currentNode = taskNodes[task];
				// Among the tasks whose span encloses this one, the latest-starting task is the
				// innermost. For example, with A 0–10, B 2–8 and C 3–5, C's candidates are A and
				// B, and B is chosen.
				var parentTask = tasksOrdered.Where(p => p != task && p.StartTimestamp <= task.StartTimestamp && task.FinishTimestamp <= p.FinishTimestamp)
					.OrderByDescending(p => p.StartTimestamp).FirstOrDefault();

				if (parentTask != null)
				{
					var parentNode = taskNodes[parentTask];
					parentNode.Children.Add(currentNode);
					currentNode.Level = parentNode.Level + 1;
				}
				else
				{
					// A task with no enclosing task becomes a top-level root.
					currentNode.IsRoot = true;
					roots.Add(currentNode);
				}
			}

			return roots;
		}



		private void UpdateChildrenLevels(TreeNode<ExecutableTask> node)
		{
			// Children are cast to ExecutableTaskNode because every node in these trees is built
			// as one.
			foreach (var child in node.Children.Cast<ExecutableTaskNode>())
			{
				child.Level = node.Level + 1;
				UpdateChildrenLevels(child);
			}
		}

	}




	public class ExecutableTaskNode : TreeNode<ExecutableTask>
	{
		public ExecutableTaskNode(ExecutableTask data, string caption = null) : base(data, caption)
		{
		}

        public override string GetCaption<T1>(T1 context)
        {
			bool parallel = false;
			var c = base.GetCaption<T1>(context);
			var ctx = context as ExecutableContext;
			// A caption shared by more than one task in the context is marked " (*)" and coloured
			// red instead of blue.
			if (ctx != null && ctx.Count(Caption).Count() > 1)
			{
				parallel = true;
				c += " (*)";
			}


            // Joins the start time of day in double brackets, the coloured caption and the
            // duration with spaces.
            return new[]
				{ "[["+Data.StartTimestamp?.KeepTimeOfDayOnly().ToDefaultString()+"]]"
				,c.AnsiColor(parallel ? System.ConsoleColor.Red : System.ConsoleColor.Blue)
                ,Data.Duration.ToDefaultString(false, null, false, true)
				}.ToText(" ", true);

        }

    }
}
