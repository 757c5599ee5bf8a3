using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;

using tornevo.Core;
using tornevo.Core.API.Utils;

namespace DaltaVio.DX.Controls.DXLayout;

public static class DXLayoutExt_Events
{
	private class LayoutControlEventTracker
	{
		private readonly LayoutControl layoutControl;
		/// <summary>
		/// Subscriber list; every editor hook fans out to all entries, in the order they were
		/// added.
		/// </summary>
		private readonly List<LayoutControlEditValueChangingEventHandler> handlers = [];
		/// <summary>
		/// Maps each editor to the exact delegate attached to it, so the same instance can be
		/// unsubscribed later.
		/// </summary>
		private readonly Dictionary<BaseEdit, ChangingEventHandler> editorHandlers = [];
		public LayoutControlItem[] layoutControlItems { get; private set; }

		public LayoutControlEventTracker(LayoutControl control)
		{
			layoutControl = control;

			// Initial subscription
			layoutControl.ControlAdded += LayoutControl_ControlAdded;
			layoutControl.ControlRemoved += LayoutControl_ControlRemoved;
			layoutControl.Disposed += LayoutControl_Disposed;

			// Subscribe to existing editors
			layoutControlItems = layoutControl.GetAllLayoutItems([typeof(BaseEdit)], true, true, false, true);
			foreach (LayoutControlItem item in layoutControlItems)
				AttachToEditor(item);
		}

		public void AddHandler(LayoutControlEditValueChangingEventHandler handler)
		{
			handlers.Add(handler);
		}

		/// <summary>
		/// Returns true once no subscribers remain, which tells the caller to tear the tracker
		/// down.
		/// </summary>
		public bool RemoveHandler(LayoutControlEditValueChangingEventHandler handler)
		{
			handlers.Remove(handler);
			return handlers.Count == 0;
		}

		public void Cleanup()
		{
			// Unsubscribe from the LayoutControl
			layoutControl.ControlAdded -= LayoutControl_ControlAdded;
			layoutControl.ControlRemoved -= LayoutControl_ControlRemoved;
			layoutControl.Disposed -= LayoutControl_Disposed;

			// Unsubscribe from all editors
			foreach (KeyValuePair<BaseEdit, ChangingEventHandler> kvp in editorHandlers.ToList())
				kvp.Key.EditValueChanging -= kvp.Value;

			editorHandlers.Clear();
			handlers.Clear();
		}

		private void LayoutControl_ControlAdded(object sender, ControlEventArgs e)
		{
			if (e.Control is BaseEdit editor)
			{
				var layoutItem = layoutControl.GetItemByControl(editor);
				if (layoutItem is not null)
				{
					AttachToEditor(layoutItem);
					// Only added items are appended; removed editors stay in this array after they
					// are detached.
					layoutControlItems = layoutControlItems.Append(layoutItem).ToArray();
				}
			}
		}

		private void LayoutControl_ControlRemoved(object sender, ControlEventArgs e)
		{
			if (e.Control is BaseEdit editor)
				DetachFromEditor(editor);
		}

		/// <summary>
		/// Unhooks everything when the form control is disposed, but the entry in trackersByControl
		/// is only removed through RemoveEditValueChangingHandler.
		/// </summary>
		private void LayoutControl_Disposed(object sender, EventArgs e)
		{
			Cleanup();
		}

		private void AttachToEditor(LayoutControlItem layoutItem)
		{
			// The ContainsKey check stops an editor from being hooked twice when it is both
			// already present and added again.
			if (layoutItem.Control is not BaseEdit editor || editorHandlers.ContainsKey(editor))
					return;

			ChangingEventHandler handler = (sender, args) =>
			{
				var wrappedArgs = new LayoutControlEditValueChangingEventArgs(layoutItem, args);
				// Iterates a snapshot so a subscriber may add or remove handlers during the
				// callback.
				foreach (var subscriber in handlers.ToList())
				{
					try
					{
						// Exceptions are caught per subscriber so one failure does not stop the
						// rest from running.
						subscriber(editor, wrappedArgs);
					}
					catch (Exception ex)
					{
						Debug.WriteLine($"Error in EditValueChanging handler: {ex}");
					}
				}
			};

			editorHandlers[editor] = handler;
			editor.EditValueChanging += handler;
		}

		private void DetachFromEditor(BaseEdit editor)
		{
			if (editorHandlers.TryGetValue(editor, out var handler))
			{
				editor.EditValueChanging -= handler;
				editorHandlers.Remove(editor);
			}
		}
	}
	public delegate void LayoutControlEditValueChangingEventHandler(object sender, LayoutControlEditValueChangingEventArgs e);
	public class LayoutControlEditValueChangingEventArgs(LayoutControlItem layoutItem, ChangingEventArgs args) : EventArgs
	{
		public LayoutControlItem LayoutItem { get; } = layoutItem;
		public ChangingEventArgs OriginalArgs { get; } = args;
	}
	/// <summary>
	/// Static map keeps one tracker per LayoutControl, so all subscribers for a form share a single
	/// set of editor hooks.
	/// </summary>
	private static readonly Dictionary<LayoutControl, LayoutControlEventTracker> trackersByControl = [];

	public static void AddEditValueChangingHandler(this LayoutControl layoutControl, LayoutControlEditValueChangingEventHandler handler)
	{
		if (!trackersByControl.TryGetValue(layoutControl, out var tracker))
		{
			tracker = new LayoutControlEventTracker(layoutControl);
			trackersByControl[layoutControl] = tracker;
		}

		tracker.AddHandler(handler);
	}

	public static void RemoveEditValueChangingHandler(this LayoutControl layoutControl, LayoutControlEditValueChangingEventHandler handler)
	{
		if (trackersByControl.TryGetValue(layoutControl, out var tracker))
		{
			// Removing a handler that was never added still counts toward the empty check.
			bool lastHandlerRemoved = tracker.RemoveHandler(handler);
			if (lastHandlerRemoved)
			{
				tracker.Cleanup();
				trackersByControl.Remove(layoutControl);
			}
		}
	}

	/// <summary>
	/// Shared handler that rewrites or cancels a pending editor value according to the editor type.
	/// </summary>
	public static void OnAnyEditorValueChangingCommon(object? sender, LayoutControlEditValueChangingEventArgs e)
	{
		// Cast sender to the specific editor
		var editor = sender as BaseEdit;

		// Retrieve the associated LayoutControlItem from the args
		var layoutItem = e.LayoutItem;

		// Get old and new values
		var oldValue = e.OriginalArgs.OldValue;
		var newValue = e.OriginalArgs.NewValue;

		// Equal old and new values skip all normalisation and logging.
		if (object.Equals(oldValue, newValue))
			return; // No change => nothing to do

		// Convert new value to string for manipulations
		string val = newValue?.ToString() ?? string.Empty;

		// Handle the layout item's field prefix (like "Case No:")
		// We'll call a helper to remove the prefix if needed
		val = RemoveFieldPrefix(layoutItem, val);

		try
		{
			// Order matters: LookUpEdit, ComboBoxEdit, DateEdit and others derive from
			// ButtonEdit/TextEdit, so the specific cases must come before those two fallbacks.
			switch (editor)
			{
				case LookUpEdit lookUpEdit:
					HandleLookUpEdit(lookUpEdit, e.OriginalArgs, val);
					break;

				case GridLookUpEdit gridLookUpEdit:
					HandleGridLookUpEdit(gridLookUpEdit, e.OriginalArgs, val);
					break;

				case ComboBoxEdit comboBoxEdit:
					HandleComboBoxEdit(comboBoxEdit, e.OriginalArgs, val);
					break;

				case CheckEdit checkEdit:
					HandleCheckEdit(checkEdit, e.OriginalArgs, val);
					break;

				case DateEdit dateEdit:
					HandleDateEdit(dateEdit, e.OriginalArgs, val);
					break;

				case SpinEdit spinEdit:
					HandleSpinEdit(spinEdit, e.OriginalArgs, val);
					break;

				case RadioGroup radioGroup:
					HandleRadioGroup(radioGroup, e.OriginalArgs, val);
					break;

				case ButtonEdit buttonEdit:
					// Store the cleaned-up text:
					e.OriginalArgs.NewValue = val;
					break;

				case TextEdit textEdit:
					// Default fallback for any other textbox-like editor
					e.OriginalArgs.NewValue = val;
					break;
			}

			// Log when the value was corrected
			if (!object.Equals(newValue, e.OriginalArgs.NewValue))
				Log.WriteLine($"Corrected {editor!.Name} value from '{newValue}' to '{e.OriginalArgs.NewValue}'");
		}
		catch (Exception ex)
		{
			Log.WriteLine($"Error validating {editor!.Name}: {ex.Message}. Change canceled.");
			// Any exception in a handler rejects the change instead of letting a half-converted
			// value through.
			e.OriginalArgs.Cancel = true;
		}
	}

	#region ====  Helper Functions  ====

	/// <summary>
	/// Removes a known layout-item prefix (e.g., "Case No:") from the incoming text.
	/// E.g. if Text="Case No:" and user clicked "Edit value of 'Case No: 12345'",
	/// the incoming coverted typed text might be "Case No: 12345" => we only want "12345".
	/// </summary>
	private static string RemoveFieldPrefix(LayoutControlItem layoutItem, string value)
	{
		if (string.IsNullOrEmpty(value))
			return value;

		// If the layout item has a Text like "Case No:", see if the incoming text starts with that.
		if (layoutItem is not null)
		{
			// Example: caption "Case No:" trims to "Case No", so "Case No: 12345" becomes "12345"
			// once the colon and spaces are stripped.
			string? layoutItemText = layoutItem.Text?.TrimEnd(':');
			// StartsWith uses culture-sensitive, case-sensitive comparison.
			if (!string.IsNullOrEmpty(layoutItemText) && value.StartsWith(layoutItemText))
			{
				// Remove that prefix
				value = value[layoutItemText.Length..]
									.TrimStart(':', ' ');
			}
		}

		return value;
	}

	/// <summary>
	/// Handles LookUpEdit logic: match text in the display or value, then set e.NewValue.
	/// </summary>
	private static void HandleLookUpEdit(LookUpEdit editor, ChangingEventArgs args, string newValue)
	{
		// The items are in editor.Properties.DataSource
		if (editor.Properties.DataSource is not System.Collections.IEnumerable items)
			return;

		// e.g. iterate to find a match by display text or value
		object? matchedValue = null;
		bool found = false;

		foreach (object row in items)
		{
			// If LookUpEdit uses ValueMember & DisplayMember, get them:
			string? displayText = null;
			object? valueData = null;
			// If the editor lookup throws, values are read by member name through reflection
			// instead.
			try
			{
				(valueData, displayText) = editor.Properties.GetTextValue(row);
			}
			catch
			{
				// if the data is an anonymous type or an object with properties:
				if (!string.IsNullOrEmpty(editor.Properties.DisplayMember))
					displayText = row.GetPropValue(editor.Properties.DisplayMember)?.Object?.ToString();
				if (!string.IsNullOrEmpty(editor.Properties.ValueMember))
					valueData = row.GetPropValue(editor.Properties.ValueMember)?.Object;
			}

			// Compare incoming text to displayText or to the row's "value"
			if ((displayText is not null && displayText.Equals(newValue, StringComparison.OrdinalIgnoreCase))
				|| (valueData is not null && valueData.ToString()!.Equals(newValue, StringComparison.OrdinalIgnoreCase)))
			{
				matchedValue = valueData; // The actual underlying "value"
				found = true;
				break;
			}
		}

		if (found)
		{
			// Make sure we set the matched value, not the raw text
			args.NewValue = matchedValue;
		}
		else
		{
			// If no match, cancel the change
			args.Cancel = true;
		}
	}

	/// <summary>
	/// Handles GridLookUpEdit logic similarly to LookUpEdit.
	/// </summary>
	private static void HandleGridLookUpEdit(GridLookUpEdit editor, ChangingEventArgs args, string newValue)
	{
		// e.g. gridLookUpEdit.Properties.DataSource is your table/binding
		if (editor.Properties.DataSource is not System.Collections.IEnumerable items)
			return;

		object? matchedValue = null;
		bool found = false;

		foreach (object row in items)
		{
			// Some logic to find the corresponding "ValueMember" and "DisplayMember"
			string? displayText = null;
			try
			{
				displayText = editor.Properties.GetDisplayTextByKeyValue(row);
			}
			catch
			{
				if (!string.IsNullOrEmpty(editor.Properties.DisplayMember))
					displayText = row.GetPropValue(editor.Properties.DisplayMember)?.Object?.ToString();
			}

			object? valueData = null;
			try
			{
				if (!string.IsNullOrEmpty(editor.Properties.ValueMember))
					valueData = row.GetPropValue(editor.Properties.ValueMember)?.Object;
			}
			catch
			{
				// fallback
				continue;
			}

			if ((displayText is not null && displayText.Equals(newValue, StringComparison.OrdinalIgnoreCase)) ||
				(valueData is not null && valueData.ToString()!.Equals(newValue, StringComparison.OrdinalIgnoreCase)))
			{
				matchedValue = valueData; // The actual "key" or "value" to store
				found = true;
				break;
			}
		}

		if (found)
		{
			args.NewValue = matchedValue;
		}
		else
		{
			// cancel
			args.Cancel = true;
		}
	}

	/// <summary>
	/// Handles ComboBoxEdit logic:
	///  - If user typed? match in Properties.Items
	///  - Else cancel when text editing is not allowed
	/// </summary>
	private static void HandleComboBoxEdit(ComboBoxEdit editor, ChangingEventArgs args, string newValue)
	{
		// Step 1: try to find the matching item by exact text
		int index = -1;
		for (int i = 0; i < editor.Properties.Items.Count; i++)
		{
			string valString = editor.Properties.Items[i]?.ToString() ?? "";
			if (valString.Equals(newValue, StringComparison.OrdinalIgnoreCase))
			{
				index = i;
				break;
			}
			// Partial match for longer input:
			if (valString.Contains(newValue) && newValue.Length > 3)
			{
				index = i;
				break;
			}
		}

		if (index >= 0)
		{
			// We found an item => set to that single known item
			args.NewValue = editor.Properties.Items[index].ToString();
		}
		else
		{
			// For a strictly list-based combo, cancel the change:

			if (editor.Properties.TextEditStyle == TextEditStyles.HideTextEditor || editor.Properties.TextEditStyle == TextEditStyles.DisableTextEditor)
				args.Cancel = true;
		}
	}

	/// <summary>
	/// Handles CheckEdit logic: parse the incoming text into bool, then set args.NewValue.
	/// </summary>
	private static void HandleCheckEdit(CheckEdit editor, ChangingEventArgs args, string newValue)
	{
		bool parsedBool = false;
		string lower = newValue.ToLowerInvariant().Trim();
		// Anything not in this list, including empty text, becomes unchecked rather than being
		// rejected.
		if (lower == "true" || lower == "yes" || lower == "1" || lower == "on" || lower == "checked" || lower == "y")
		{
			parsedBool = true;
		}

		// Convert to the editor's ValueChecked / ValueUnchecked:
		args.NewValue = parsedBool ? editor.Properties.ValueChecked : editor.Properties.ValueUnchecked;
	}

	/// <summary>
	/// Handles DateEdit logic: try parse into DateTime.
	/// </summary>
	private static void HandleDateEdit(DateEdit editor, ChangingEventArgs args, string newValue)
	{
		if (string.IsNullOrWhiteSpace(newValue))
		{
			// Empty text clears the date
			args.NewValue = null;
		}
		else
		{
			// Parsing follows the current culture.
			if (DateTime.TryParse(newValue, out DateTime parsedDate))
			{
				args.NewValue = parsedDate;
			}
			else
			{
				// can't parse => cancel
				args.Cancel = true;
			}
		}
	}

	/// <summary>
	/// Handles SpinEdit logic: parse numeric.
	/// </summary>
	private static void HandleSpinEdit(SpinEdit editor, ChangingEventArgs args, string newValue)
	{
		if (string.IsNullOrWhiteSpace(newValue))
		{
			args.NewValue = null;
		}
		else
		{
			if (decimal.TryParse(newValue, out decimal parsedDec))
			{
				// Clamp with MinValue/MaxValue (both zero means no limits)
				if (editor.Properties.MinValue != 0 || editor.Properties.MaxValue != 0)
				{
					if (parsedDec < editor.Properties.MinValue) parsedDec = editor.Properties.MinValue;
					if (parsedDec > editor.Properties.MaxValue) parsedDec = editor.Properties.MaxValue;
				}

				args.NewValue = parsedDec;
			}
			else
			{
				args.Cancel = true;
			}
		}
	}

	/// <summary>
	/// Handles RadioGroup logic.
	/// </summary>
	private static void HandleRadioGroup(RadioGroup editor, ChangingEventArgs args, string newValue)
	{
		// The newValue might be "Yes"/"No" or "0"/"1" or the actual description
		// Find the matching RadioGroupItem:
		var items = editor.Properties.Items;
		object? matchedVal = null;
		bool found = false;

		foreach (RadioGroupItem item in items)
		{
			// Compare to either item.Description or item.Value
			if (item.Description is not null && item.Description.Equals(newValue, StringComparison.OrdinalIgnoreCase))
			{
				matchedVal = item.Value; // The radio group "Value"
				found = true;
				break;
			}
			else if (item.Value is not null && item.Value.ToString()!.Equals(newValue, StringComparison.OrdinalIgnoreCase))
			{
				matchedVal = item.Value;
				found = true;
				break;
			}
		}

		if (found)
		{
			args.NewValue = matchedVal;
		}
		else
		{
			args.Cancel = true;
		}
	}
	#endregion
}
