/*
 * Adds items to a Result and rewrites the ones it already holds. Each error, warning and exception
 * helper builds a ResultItem (through ResultItem.SetItemValues, ResultItem.CreateItemCommon or a
 * ResultRequestExceptionItem constructor), fixes its kind and visibility, appends it to Items and
 * returns it so the caller can set more on it. Appending fires the collection-change logging
 * handler that the parameterless constructor attaches, so under the default log strategy items are
 * logged as they arrive. Exception items also get a direct Log.Exc call when that handler has not
 * already marked them Logged.
 */
using Newtonsoft.Json;
using System;
using tornevo.Core.ORM.Model;
using static tornevo.Core.API.Utils.TextUtils;
using tornevo.Core.API.Utils;

namespace tornevo.Core.API
{
	public partial class Result
	{
		/// <summary>
		/// Overwrites only the fields whose argument is non-null, on every item already held; a
		/// null argument leaves that field as it is on each item. Items of kind excludekind are
		/// removed first.
		/// </summary>
		public void UpdateItems(string entityname = null,
			int? index = null, string fieldname = null,
			ResultItemKindEnum? itemkind = null, ResultItemKindEnum? excludekind = null)
		{
			if (Items != null)
			{
				// The matches are copied into a list first, because removing from Items while
				// enumerating a Where query over the same collection would break the enumeration.
				if (excludekind != null) foreach (var item in Items.Where(x => x.Kind == excludekind).ToList()) Items.Remove(item);
				for (int i = 0; i < Items.Count; i++)
				{
					if (entityname != null) Items[i].EntityName = entityname;
					if (index != null) Items[i].Index = index;
					if (fieldname != null) Items[i].Field = fieldname;
					if (itemkind != null) Items[i].Kind = (ResultItemKindEnum)itemkind;
				}
			}
		}
		/// <summary>
		/// Skips a null item and returns this result, so calls can be chained.
		/// </summary>
		public Result AddItem(ResultItem ri)
		{
			if (ri != null) this.Items.Add(ri);
			return this;
		}
		public ResultItem<TResultItem> AddErrorItem<TResultItem>(TResultItem item, 
			string

			message = null, string message2 = null,
			string field = null,
			string tag = null,
			int origin = 0,
			string code = null, string source = null,
			MessageVisibility visibility = MessageVisibility.User) where TResultItem : struct, Enum
		{
			// Forwards with the kind fixed to Error, and the returned item carries the enum value
			// next to the message.
			return AddItem<TResultItem>(ResultItemKindEnum.Error, item,
				message:message,
				message2:message2,
				field:field,
				tag:tag,origin: origin,
				code: code, source: source, visibility: visibility);
		}
		private ResultItem<TResultItem> AddItem<TResultItem>(ResultItemKindEnum kind, TResultItem item, string message, string message2 = null, string field = null, string tag = null, int origin = 0,
			string code = null, string source = null, MessageVisibility visibility = MessageVisibility.User)
		{
			// The item is built with this result's current LogStrategy and then appended through
			// AddItem(ResultItem).
			var item2 = ResultItem.CreateItemCommon<TResultItem>(item, LogStrategy, message, kind,
				message2, visibility, tag, field, origin,
				code, source);
			this.AddItem(item2);
			return item2;
		}
		/// <summary>
		/// Shortcut for an error at User visibility that records an exception type.
		/// </summary>
		public virtual ResultItem AddError(Type? setExcType, string message)
		{
			return this.AddError(message, visibility: MessageVisibility.User, setExcType: setExcType);
		}
		public virtual ResultItem AddError(string message, string message2 = null,
			string field = null,
			string tag = null,
			int origin = 0,
			string code = null, string source = null,
			MessageVisibility visibility = MessageVisibility.User,
			object itemObject = null,
			Type? setExcType = null)
		{
			// ri is passed as null and the item SetItemValues returns is the one appended and
			// returned; numeric is 0 and index and createdAt stay null on this path.
			var rival = ResultItem.SetItemValues(
				ri: null, logStrategy: LogStrategy, setExcType: setExcType,
				message: message, kind: ResultItemKindEnum.Error, message2: message2, field: field,
				tag: tag, origin: origin, code: code, source: source, numeric: 0, index: null, createdAt: null, visibility: visibility);
			AddItem(rival);
			return rival;
		}
		public virtual ResultItem AddError(Str[] messages,
			string field = null,string tag = null,int origin = 0,string code = null,string source = null,MessageVisibility visibility = MessageVisibility.User,
			object itemObject = null,Type setExcType = null)
		{
			// Element 0 becomes the message and element 1 becomes message2, with null where
			// TryGetValue finds no element, so a one-element array gives an error without
			// message2.
			return AddError(
				messages.TryGetValue(0, out var m0) ? m0 : null,
				messages.TryGetValue(1, out var m1) ? m1 : null,
				field, tag, origin, code, source, visibility, setExcType:setExcType);
		}
		private ResultItem AddItem(ResultItemKindEnum kind, string message, string message2 = null, string field = null, string tag = null, int origin = 0, string code = null, string source = null,
			int? index = null, int numeric = 0, MessageVisibility visibility = MessageVisibility.User, object itemObject = null)
		{
			// Unlike AddError, this path lets the caller choose the kind and set index, numeric
			// and itemObject.
			var rival = ResultItem.SetItemValues(ri: null, logStrategy: LogStrategy,
				message: message, kind: kind, message2: message2, field: field,
				tag: tag, origin: origin, code: code, source: source, numeric: numeric, index: index, createdAt: null,
				visibility: visibility, itemObject: itemObject);

			this.AddItem(rival);
			return rival;
		}

		public ResultRequestExceptionItem AddException(Exception exc, string message, 
			MessageVisibility visibility = MessageVisibility.Internal)
		{
			// Differs from the next overload only in argument order; both default to Internal
			// visibility, while the overload taking just an exception defaults to User.
			return AddException(message, exc, visibility);
		}
		public ResultRequestExceptionItem AddException(string message, Exception exc,
			MessageVisibility visibility = MessageVisibility.Internal)
		{
			return AddExceptionCommon(exc, visibility, message);
		}


		protected ResultRequestExceptionItem AddExceptionEnum<TErrorItem>(Exception e, TErrorItem value,
			MessageVisibility visibility = MessageVisibility.User, string? message = null) where TErrorItem : struct, Enum
		{
			// The typed item keeps the enum value together with the exception and is always an
			// error.
			var ri = new ResultRequestExceptionItem<TErrorItem>(e, value, message)
			{
				Kind = ResultItemKindEnum.Error,
				Visibility = visibility
			};
			AddExceptionItemInner(ri, e);
			return ri;
		}

		protected ResultRequestExceptionItem AddExceptionCommon(Exception e, MessageVisibility visibility,
			string? message = null)
		{
			var ri = new ResultRequestExceptionItem(e, message)
			{
				Kind = ResultItemKindEnum.Error,
				Visibility = visibility
			};
			AddExceptionItemInner(ri, e);
			return ri;
		}

		public ResultRequestExceptionItem AddException(Exception exc, MessageVisibility visibility = MessageVisibility.User)
		{
			return AddExceptionCommon(exc, visibility);
		}

		private void AddExceptionItemInner(ResultRequestExceptionItem ri, Exception e)
		{
			// The item is appended before the log check: the Add fires HandleLogging, which may
			// already log the item and set Logged, and the Logged test then stops a second Log.Exc
			// entry.
			this.Items.Add(ri);
			if (LogStrategy == LogStrategies.LogDefault && !ri.Logged) Log.Exc(ri.ErrorMessage, e);
		}

		public ResultItem AddWarning(Exception e, string? message2 = null, string? field = null, string? tag = null, string? code = null, int? index = null)
		{
			// Built directly rather than through SetItemValues, so this is a warning that still
			// holds an exception; IfErrorThrowExc throws exception items of any kind, this one
			// included.
			var ri = new ResultRequestExceptionItem(e, null)
			{
				Field = field,
				Tag = tag,
				Message2 = message2,
				Kind = ResultItemKindEnum.Warning,
				Code = code,
				Index = index
			};
			Items.Add(ri);
			return ri;
		}
		public ResultItem AddWarning(string message, string? message2 = null, string? field = null, string? tag = null, string? code = null, int? index = null, int origin = 0, string source = null,MessageVisibility visibility = MessageVisibility.User)
		{
			var rival = ResultItem.SetItemValues(ri: null, logStrategy: LogStrategy,
				message: message, kind: ResultItemKindEnum.Warning, message2: message2, field: field,
				tag: tag, origin: origin, code: code, source: source, numeric: 0, index: index, createdAt: null,
				visibility: visibility);

			this.AddItem(rival);
			return rival;
		}
		public void SetErrorsOrigin<T>(T origin, bool setAsSource = false, bool addToMessage = false) where T : struct, Enum
		{
			if (Errors != null)
			{
				foreach (var error in Errors)
				{
					// Convert.ToInt32 takes the enum member's underlying number, so a member whose
					// value is 3 stores Origin 3; only error items are changed and warnings keep
					// their origin.
					error.Origin = Convert.ToInt32(origin);
					error.GetOrigin<T>(setAsSource, addToMessage);
				}
			}
		}
		public void SetUserCancelled(ref string message)
		{
			// A non-null AutoResult marks the non-interactive case: the message is prefixed but
			// UserCancelled stays unset. Only the interactive branch sets it, which makes Finished
			// false and Status UserCancelled.
			if (ConsoleOut.AutoResult != null)
			{
				message = "Execution cancelled due to non-interactive mode. " + message;
			}
			else
			{
				message = "User cancelled. " + message;
				UserCancelled = true;
			}
		}

	}
}
