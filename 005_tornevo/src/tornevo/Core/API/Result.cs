/*
 * Holds the outcome of an operation as an observable list of items (errors, warnings, exception
 * items, data-change markers) and derives its status from them: a result is finished when it is
 * not cancelled and holds no error item. Results of sub-operations are folded in through the
 * Check, CheckRun and CheckValue methods, which call MergeItems so that the sub-result's items,
 * chosen item by item by merge strategy, land in this list, while the sub-result itself is
 * returned to the caller. Every addition to Items raises the collection-change handler, which logs
 * new items under the default strategy and marks them Logged so they are not written twice.
 * Callers can then show the errors, serialize the whole object with Newtonsoft.Json, or call
 * IfErrorThrowExc to turn held exceptions and errors into thrown exceptions.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Threading.Tasks;
using static tornevo.Core.API.Utils.TextUtils;
using Attributes = tornevo.Core.ORM.Model.Attributes;
using System.Transactions;
using tornevo.Core.API.Utils;

namespace tornevo.Core.API
{
	[ClassAttributes]
	public partial class Result : ORMObject, ILoggable
	{
		/// <summary>
		/// Read by the LogStrategy initializer when each instance is created, so changing it
		/// affects only results created afterwards.
		/// </summary>
		protected static LogStrategies DefaultLogStrategy = LogStrategies.LogDefault;
		public LogStrategies LogStrategy { get; set; } = DefaultLogStrategy;

		/// <summary>
		/// This constructor does not chain to the parameterless one, so the item collection, the
		/// timestamps, the merge strategy and the logging hook set there are not set here.
		/// </summary>
		public Result(Dict row) : base(row)
		{
		}
		public Result(string errorMessage, LogStrategies? logStrategy = null) : this()
        {
			// this() has already run, so the strategy is in place before AddError builds and
			// appends the item and before the logging handler sees it.
			if (logStrategy != null) LogStrategy = (LogStrategies)logStrategy;
			if (!string.IsNullOrEmpty(errorMessage)) this.AddError(errorMessage);
        }
		public Result()
		{
			// The collection is created before the handler is attached, and the handler belongs to
			// this instance of the collection: assigning a new collection to Items later leaves
			// the new one without logging.
			Items = new ObservableCollection<ResultItem>();
			CreatedAt = Configuration.Now;
			TimeStamp = Configuration.Now;
			MergeStrategy = MergeStrategyEnum.Merge;
			Items.CollectionChanged += HandleLogging;
		}
		public Result(LogStrategies? logStrategies = null) : this()
		{
			if (logStrategies != null) LogStrategy = (LogStrategies)logStrategies;
		}
		public Result(ResultItem ri) : this()
		{
			// The item goes through Items.Add, so the logging handler fires for it like any other
			// addition.
			Items.Add(ri);
		}


		protected void HandleLogging(object? sender, NotifyCollectionChangedEventArgs e)
		{
			// Only additions are logged; removals (such as those in UpdateItems) and replacements
			// are ignored.
			if (e.Action != NotifyCollectionChangedAction.Add) return;
			if (LogStrategy == LogStrategies.LogDefault)
				if (e.NewItems != null)
				{
					foreach (ResultItem item in e.NewItems)
					{
						// ShouldLog runs once per added item and walks the whole list each time,
						// but HandleLogItem skips items already marked Logged, so each item is
						// written at most once.
						ShouldLog(LogStrategies.LogDefault, true);
					}
				}
		}

		#region Data Members		
		public int Number { get; set; }
        public bool Handled { get; set; }

        public DateTime TimeStamp { get; set; }
		/// <summary>
		/// Get-only, so it can only be assigned in a constructor; the parameterless one sets Merge,
		/// which MergeItems uses when no strategy is passed.
		/// </summary>
		protected MergeStrategyEnum MergeStrategy
		{
			get;
		}
		public virtual bool HasErrors
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get => !Finished;
		}
		public virtual bool HasWarnings
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get => Warnings?.Any() ?? false;
		}
		public virtual bool Finished
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get => !UserCancelled && this.GetFirstError == null;
		}
		[ModelAttributesOther]
		[Attributes.Common("Overall status of the result", "Συνολική κατάσταση του αποτελέσματος")]
		public ResultStatus Status
		{
			get
			{
				// Cancellation outranks everything: a cancelled result with errors reports
				// UserCancelled. With no cancellation and no errors, one warning gives
				// Success_Warnings and none gives Success.
				if (UserCancelled)
					return ResultStatus.UserCancelled;
				else if (Finished && GetFirstWarning != null)
					return ResultStatus.Success_Warnings;
				else if (Finished)
					return ResultStatus.Success;
				else
					return ResultStatus.Failed_Errors;
			}
		}
		public bool Logged { get; set; }
		public bool UserCancelled { get; set; }
		[ModelAttributes(ApiProvider = APIProviderEnum.Other)]
		[ModelAttributesAPI]
		[Attributes.Common("Build version of the application", "Έκδοση εφαρμογής")]
		public string? BuildVersion { get; set; }
		[ModelAttributes(ApiProvider = APIProviderEnum.Other)]
		[ModelAttributesAPI]
		[Attributes.Common("Build timestamp of the application", "Χρονική σήμανση έκδοσης εφαρμογής")]
		public string? BuildTimestamp { get; set; }

		public void SetVersionInfo()
		{
			BuildVersion = Configuration.PublishVersionFull;
			BuildTimestamp = Configuration.BuildTimestamp;
		}

		[ModelAttributes(ApiProvider = APIProviderEnum.Other, Order = 999)]
		public string Formatted { get; set; }
		[ModelAttributes(ApiProvider = APIProviderEnum.Other, Order = 998)]
		public TextFormatEnum FormattedType { get; set; }

		public virtual ResultItem GetFirstError
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get => GetFirst(ResultItemKindEnum.Error);
		}
		public ResultItem GetFirstWarning
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get => GetFirst(ResultItemKindEnum.Warning);
		}
		public virtual ResultItem? GetFirst(ResultItemKindEnum kind = ResultItemKindEnum.Error, bool onlyIfNotLogged = false, MessageVisibility? visibility = null)
		{
#pragma warning disable CS8602 // Πιθανή αναφορά null.
			// A null visibility matches every item, and onlyIfNotLogged narrows the search to
			// items not yet written to the log.
			var rival = Items.FirstOrDefault(x => x.Kind == kind && (visibility == null || visibility == x.Visibility) && (!onlyIfNotLogged || !x.Logged));
#pragma warning restore CS8602 // Πιθανή αναφορά null.
			return rival;
		}
		public bool HasAnyItem() => Items.Any();
		public string Success { get; set; }

		public static async Task<Result> AsSuccessAsync(string? warning = null)
		{
			var r = Result.AsSuccess(warning);
			// Wraps the synchronous result in a completed task; nothing runs asynchronously.
			return await Task.FromResult(r);
		}
		public static Result AsSuccess(string? warning = null)
		{
			var r = new Result();
			if (warning != null)
				r.AddWarning(warning);
			return r;
		}
		public static async Task<Result> AsFailureAsync(string error, string? warning = null)
		{
			var r = Result.AsFailure(error, warning);
			return await Task.FromResult(r);
		}
		public static Result AsFailure<TResultItem>(TResultItem value, string? error, string field = null) where TResultItem : struct, Enum
		{
			var r = new Result();
			// The error item carries the enum value, so callers can tell failures apart by value
			// and not only by text.
			r.AddErrorItem<TResultItem>(value, error, field: field);
			return r;
		}
		public static Result AsFailure(string error, string? warning = null)
		{
			// Goes through the Result(string) constructor, which adds no error for a null or empty
			// string, so AsFailure("") returns a result that is still Finished.
			var r = new Result(error);
			if (warning != null)
				r.AddWarning(warning);
			return r;
		}
		public bool AnyDataChanges() => (Items != null && Items.Any(p => p.Kind == ResultItemKindEnum.DataChanged));


		public virtual ObservableCollection<ResultItem> Items { get; set; }
		public IEnumerable<ResultItem<K>> GetResultItems<K>(ResultItemKindEnum[] includeKind = null)
		{
			return GetResultItems(includeKind)?.Select(x => x.GetResultItem<K>());
		}
		public IEnumerable<ResultItem> GetResultItems(ResultItemKindEnum[] includeKind = null)
		{
			// A null includeKind means every kind, and the method returns null when Items is null.
			return this.Items?.Where(x => includeKind == null || includeKind.Contains(x.Kind));
		}

		[ModelAttributesAPI]
		[Attributes.Common("Error Messages", "Μηνύματα Σφαλμάτων")]
		public virtual ResultItem[] Errors
		{
			get
			{
				// Built fresh on each read from Items, so the array is a snapshot and changing it
				// does not change the result.
				return this.Items.Where(x => x.Kind == ResultItemKindEnum.Error).ToArray();
			}
			set
			{
				// The setter appends to Items rather than replacing anything, and each appended
				// item fires the logging handler; a null array is ignored.
				if (value == null)
				{
					return;
				}
				value.ToList().ForEach(x => Items.Add(x));
			}
		}
		[ModelAttributesAPI(ApiProvider = APIProviderEnum.Other)]
		[Attributes.Common("Warning Messages", "Μηνύματα Προειδοποιήσεων")]
		public virtual ResultItem[] Warnings
		{
			get
			{
				// Same snapshot-on-read and append-on-write behaviour as Errors, for warning
				// items.
				return this.Items.Where(x => x.Kind == ResultItemKindEnum.Warning).ToArray();
			}
			set
			{
				if (value == null)
				{
					return;
				}
				value.ToList().ForEach(x => Items.Add(x));
			}
		}
		[ModelAttributes(ApiProvider = APIProviderEnum.Other)]
		public string Logs { get; set; }

		#endregion
		#region Overrides
		private void Items_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add) this.Handled = false;
		}
		public void Execute(Action action)
        {
			Execute("", action);
        }

		public Result Execute(string label, Action action)
		{
			// ResultExceptionHandler.Run receives this result, so whatever it records during the
			// action lands in this result's items.
			return ResultExceptionHandler.Run(label, this, action);
		}
		public Result<F> HasValue<F>(Result<F> other)
		{
			// Records the failure on this result, not on other; for example a Result<string> with
			// a null Object adds "Missing object (String).".
			if (other.Object == null) this.AddError($"Missing object ({typeof(F).Name}).");
			return other;
		}
		private ILoggable Logger => this;
		public bool ShouldCreateLog(LogStrategies stragegy) => Loggable.ShouldCreateLog(this, stragegy);
		protected void ShouldLog(LogStrategies logAtCheck, bool markAsLogged = true)
		{
			// Nothing is written and Logged stays false when ShouldCreateLog refuses the strategy
			// or the list is empty.
			if (ShouldCreateLog(logAtCheck))
				if (Items.Any()) 
				{ 
					foreach (var item in Items)
					{
						HandleLogItem(item);
					}
					if (markAsLogged) this.Logged = true;
				}
		}
		private void HandleLogItem(ResultItem item)
		{
			// Items already marked Logged are skipped, which keeps repeated ShouldLog passes from
			// writing duplicates.
			if (item?.Logged ?? false) return;
			if (item is ResultRequestExceptionItem ex)
			{
				// Exception items are always logged here, whatever the IgnoreForNormalErrors flag
				// says.
				Log.Exc(item.ErrorMessage, ex.Exception);
				item.Logged = true;
			}
			else if (!LogStrategy.HasFlag(LogStrategies.IgnoreForNormalErrors))
			{
				// Other items are logged and marked only when IgnoreForNormalErrors is absent;
				// otherwise they stay unmarked, so a later pass under another strategy can still
				// write them.
				Log.WriteResult(item);
				item.Logged = true;
			}

		}

		public string Serialize()
		{
			// Serializes every public property, including the computed Errors, Warnings and Status
			// values.
			return JsonConvert.SerializeObject(this);
		}
		public string ErrorsToString
		{
		get
			{
				var r = this.Errors;
				// Returns null when there are no errors, which lets ToString and CheckAndShow
				// leave out the errors part.
				return (r == null || !r.Any()) ? null : r.Select(p => p.ErrorMessage).ToTSV(); 
			}
		}
		public string WarningToString
		{
			get
			{
				var r = this.Warnings;
				return (r == null || !r.Any()) ? null :
					r.Select(p => (p.Tag is not null ? p.Tag + ": " : "") + p.Message + " " + (p.Message2 ?? "")).ToTSV();
			}
		}

		public TimeSpan Duration { get; set; }
		public double DurationInSeconds => this.Duration.TotalSeconds;
		public string DurationText()
		{
			return TextUtils.DurationText(Duration);
		}
		public override string ToString()
		{
            // Parts with nothing to report are left as null entries in the array handed to
            // ToTextLines.
            var sb = new string[]{
				"Status: " + Status.ToString(),
				ErrorsToString is not null ? "Errors: " + ErrorsToString : null,
				WarningToString is not null ? $"Messages: " + WarningToString : null
				
            };
            return sb.ToTextLines();
        }

		public string ToErrorsTextLines()
		{
			return Errors?.Select(x=>x.ToString()).ToTextLines();
        }

		public Exception GetAnyException()
		{
			// Returns the exception of the first exception item, in insertion order, or null when
			// there is none.
			return Items?.OfType<ResultRequestExceptionItem>().FirstOrDefault()?.Exception;
		}

        public ResultRequestExceptionItem GetAnyExceptionItem()
        {
            return Items?.OfType<ResultRequestExceptionItem>().FirstOrDefault();
        }

		public List<ResultRequestExceptionItem> GetAllExceptionItems()
		{
			return Items?.OfType<ResultRequestExceptionItem>().ToList();
        }

		public void IfErrorThrowExc()
		{
			// Held exceptions take priority: PropagateException throws them when any exist, so
			// plain error items are only reached when no exception item has an exception object.
			var item = this.PropagateException();
			// The returned item is thrown as a plain Exception only when it counts as an error;
			// the "no exception items" item is a warning and falls through to the check below.
			if (item != null && item.IsError)
			{
				throw new Exception(item.ErrorMessage);
            }
			if (this.Errors != null)
			{
				// Exception items are excluded here because they were already dealt with by
				// PropagateException above.
				var nonExcItem = this.Errors.FirstOrDefault(x => !(x is ResultRequestExceptionItem));
				if (nonExcItem != null)
				{
					throw new Exception(nonExcItem.ErrorMessage);
				}
			}
		}

		/// <summary>
		/// Throws the exceptions held by the exception items, or returns an item when there is nothing to throw
		/// </summary>
		private ResultItem PropagateException()
		{
			var exceptions = this.GetAllExceptionItems();
			if (exceptions != null && exceptions.Any())
			{
				// Exception items whose exception object is null are dropped before deciding what
				// to throw.
				var list = exceptions.Select(x => x.Exception).Where(x => x != null).ToList();

				if (list.Count == 0)
				{
					return new ResultItem(message: $"One or more exception objects are missing from " +
						$"the exception items (total: {exceptions.Count})");
				}
				else if (list.Count == 1)
				{
					// A single exception is rethrown as the same object, so callers catch its own
					// type rather than a wrapper.
					throw list.First();
				}
				// Two or more exceptions are thrown together as one AggregateException.
				throw new AggregateException(list);
            }
			return new ResultItem(message: $"No exception items found.", kind: ResultItemKindEnum.Warning);
        }
			




		/// <summary>
		/// Adds rm to the items when it is not null.
		/// Returns false if rm was added, true if rm is null.
		/// </summary>
		public virtual bool Check(ResultItem? rm)
		{
			if (rm != null)
			{
				Items.Add(rm);
				return false;
			}
			return true;
		}
		public virtual bool CheckAndShow(bool istextbox = false)
		{
			// Shows the errors once only: Handled is set after showing, and later calls return
			// false without showing them again.
			if (!Finished)
			{
				if (!Handled)
				{
					Configuration.Out.ShowError(this.ErrorsToString, istextbox: istextbox);
					this.Handled = true;
				}
				return false;
			}
			return true;
		}
		public virtual (bool, OutResult?) CheckAndShowWithQuestion(string question, OutChoices choices = OutChoices.YesNo, bool istextbox = false, bool onlyIfNotHandled = false)
		{
			var ret = true;
			// A finished result returns (true, null). An unfinished one returns false together
			// with the user's choice, or with a null choice when onlyIfNotHandled is set and the
			// errors were already shown.
			if (!Finished)
			{
				OutResult? res = null;
				ret = false;
				if (!onlyIfNotHandled || !Handled)
				{
					var str = (new[] { ErrorsToString, question }).ToTextLines(2);
					res = Configuration.Out.ShowError(str, choices: choices, istextbox: istextbox);
					this.Handled = true;
				}
				return (ret, res);
			}
			return (ret, null);
		}
		public virtual Result<T> CheckAsync<T>(
			Func<Task<Result<T>>?>? other, Type? setExcType = null,
			[CallerArgumentExpression("other")] string methodExpression = "")
		{
			// The task is awaited by blocking first, and the lambda passed to CheckRun then just
			// returns the finished result, so other runs only once.
			var run = AsyncHelper.BlockUntilCompletion(() => other());
			return CheckRun(() => run ,setExcType, methodExpression);
		}
		public virtual Result Check(Result other, Type? setExcType = null)
		{
			// Failed sub-results and successful ones with warnings are both merged, so warnings
			// carry over; the sub-result is returned, not this one.
			if (!other.Finished || other.HasWarnings)
			{
				MergeItems(other, setExcType: setExcType);
			}
			return other;
		}
		public virtual async Task<Result<F>> CheckRunAsync<F>(Func<Task<Result<F>>>? other,
		[CallerArgumentExpression("other")] string methodExpression = "")
		{
			var resOther = await Configuration.ConsoleOut.RunOneLongAsync2(other, methodExpression: methodExpression);
			// Resolves to the generic Check, which merges only failed results, so warnings from a
			// successful run are not carried over.
			return Check(resOther);
		}
		public virtual Result CheckRun(Func<Result>? other, Type? setExcType = null, [CallerArgumentExpression("other")] string methodExpression = "")
		{
			var resOther = Configuration.ConsoleOut.RunOneLong2(other, methodExpression: methodExpression);
			return Check(resOther, setExcType:setExcType);
		}
		public virtual Result<F> CheckRun<F>(Func<Result<F>>? other, Type? setExcType = null, [CallerArgumentExpression("other")] string methodExpression = "")
		{
			var resOther = Configuration.ConsoleOut.RunOneLong2(other, methodExpression: methodExpression);
			return Check(resOther, setExcType: setExcType);
		}
		public virtual Result<F> Check<F>(Result<F> other, Type? setExcType = null)
		{
			// Unlike the non-generic Check, only unfinished results are merged, so warnings of a
			// successful Result<F> stay behind.
			if (!other.Finished)
			{
				MergeItems(other, setExcType: setExcType);
			}
			return other;
		}
		/// <summary>
		/// checkObject also counts a finished result without an object as failed.
		/// </summary>
		public virtual Result<F> CheckValue<F>(Result<F> other, bool copyObject = false, bool checkObject = false)
		{
			// When other failed, its items are merged. When it finished, HasValue still adds an
			// error to this result if the object is null, even when checkObject is false.
			if (checkObject) other.CheckValue();
			if (!other.Finished)
				MergeItems(other);
			else
			{
				this.HasValue(other);
				// copyObject hands the object on to this result when it is a result of the same
				// type (the callers passing true read it from here).
				if (copyObject && this is Result<F> same) same.Object = other.Object;
			}
			return other;
		}

		/// <summary>
		/// The same check, giving back the other result's object.
		/// </summary>
		public virtual Result<F> CheckValue<F>(Result<F> other, out F value)
		{
			// The object is read before the check, so value is set even when other failed and may
			// then be null or default.
			value = other.Object;
			return CheckValue(other);
		}

		public virtual void MergeItems(IEnumerable<ResultItem>? items, MergeStrategyEnum? strategy = null, Type? setExcType = null, ResultItemKindEnum[] includeKind = null)
		{
			if (items == null) return;
			// A null strategy falls back to this result's MergeStrategy, which the parameterless
			// constructor sets to Merge.
			strategy ??= MergeStrategy;
			foreach (var item in items.Where(x => includeKind == null || includeKind.Contains(x.Kind)))
			{
				// The flags are tested in a fixed order: MergeAsWarning first, then Ignore, then
				// Merge. An item with none of these flags ends up with no item to add and is
				// logged as ignored.
				var mse = item.EvaluateStrategy((MergeStrategyEnum)strategy, item.MergeStrategy);
				ResultItem rival = null;

				if (mse.HasFlag(MergeStrategyEnum.MergeAsWarning))
				{
					// Merged as a copy turned into a warning, so an error from the sub-result no
					// longer makes this result fail.
					rival = item.CopyItemValues(kind: ResultItemKindEnum.Warning, strategy: mse);
				}
				else if (mse.HasFlag(MergeStrategyEnum.Ignore))
				{
					rival = null;
				}
				else if (mse.HasFlag(MergeStrategyEnum.Merge))
				{
					// Under plain Merge the same item object is added, so it is shared by both
					// results and a change made through one shows in the other.
					rival = item;
				}

				if (rival == null)
				{
					Log.WriteLine($"Ignoring merging item due to strategy {strategy}: {item.ToString()}", true);
				}
				else
				{
					// setExcType only fills a missing exception type and never overwrites one the
					// item already has.
					if (setExcType != null && rival.ExceptionType == null)
					{
						rival.ExceptionType = setExcType;
					}
					// Goes through Items.Add, so merged items reach the logging handler like local
					// additions.
					Items.Add(rival);
				}
			}
		}
		public virtual void MergeItems(Result result, MergeStrategyEnum? strategy = null, Type setExcType = null)
		{
			if (result == null || result.Items == null) return;
			MergeItems(result.Items, strategy, setExcType);
			// Handled and UserCancelled are only ever copied as true from the other result and
			// never cleared by a merge.
			if (result.Handled) this.Handled = true;
			if (result.UserCancelled) this.UserCancelled = true;
		}

		public virtual void Merge(Result other)
		{
			if (other != null) this.MergeItems(other);
			this.UserCancelled = this.UserCancelled || (other?.UserCancelled ?? false);
			// Other's timestamp is taken only when this one is still the default value, and this
			// result's UserId is kept when it is set.
			if (this.TimeStamp == default && other != null) this.TimeStamp = other.TimeStamp;
			this.UserId = this.UserId ?? other?.UserId;
		}
		public static bool CheckOne(ResultItem rm)
		{
			// Same convention as Check(ResultItem): true means there was no item, but nothing is
			// added.
			if (rm != null)
			{
				return false;
			}
			return true;
		}
		#endregion
	}
}
