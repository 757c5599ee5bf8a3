/*
 * Turns a UI action on an accessible element into script command strings, and adds a read-only
 * property descriptor that shows a fixed value in a property grid. GetScript picks the command
 * names and arguments from the action and the element's AccessibleRole, then formats each command
 * as name(args);. An unhandled combination adds no command, so ReadText on a PushButton returns an
 * empty array.
 */
using tornevo.Core.API.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DaltaVio.DX.Forms
{
	public class UIAction
	{
		public UIActions Action { get; set; }
		public AccessibleRole Role { get; set; }
		public AccessibilityInfo Info { get; set; }

		// build script commands for an action on an accessible element
		public static string[] GetScript(UIActions action, AccessibilityInfo info, params object[] values)
		{
			// Each command is a name with ordered key/value arguments. A null key marks a
			// positional argument.
			var commands = new List<(string name, List<(string key, string value)> args)>();

			if(action == UIActions.LeftClick)
			{
				// LeftClick falls back to ClickEditor for any role other than PushButton or
				// ListItem.
				if(info.Role == AccessibleRole.PushButton)
					commands.Add(("ClickButton", new List<(string key, string value)> { (null, Q(info.Description)) }));
				else if(info.Role == AccessibleRole.ListItem)
					commands.Add(("ClickListItem", new List<(string key, string value)> { (null, Q(info.Description)) }));
				else
					commands.Add(("ClickEditor", new List<(string key, string value)> { (null, Q(info.Description)) }));
			}
			else if(action == UIActions.ReadText)
			{
				if(info.Role == AccessibleRole.StaticText)
					commands.Add(("ReadText", new List<(string key, string value)> { (null, Q(info.Description)) }));
			}
			else if(action == UIActions.GetValue)
			{
				// GetValue adds a second argument naming the node kind, and only for the Text and
				// ComboBox roles.
				if(info.Role == AccessibleRole.Text)
					commands.Add(("GetValue", new List<(string key, string value)> { (null, Q(info.Description)), (null, EnumUtils.FullName(XNode.Text)) }));
				if(info.Role == AccessibleRole.ComboBox)
					commands.Add(("GetValue", new List<(string key, string value)> { (null, Q(info.Description)), (null, EnumUtils.FullName(XNode.ComboBox)) }));
			}
			else if(action == UIActions.CopyText)
			{
				if(info.Role == AccessibleRole.StaticText)
					commands.Add(("CopyTextToClipboard", new List<(string key, string value)> { (null, Q(info.Description)) }));
			}
			else if(action == UIActions.WriteText)
			{
				// WriteText ignores the role and needs at least one element in values. If values
				// is empty, values[0] throws.
				commands.Add(("GetTextEditor", new List<(string key, string value)> { (null, Q(info.Description)), ("chooseany", "true") }));
				commands.Add(("SendKeys", new List<(string key, string value)> { (null, Q(values[0].ToString())) }));
			}

			return commands.Select(x =>
			{
				// A keyed argument is rendered as key:value, so ("chooseany", "true") becomes
				// chooseany:true. A null key leaves only the value. Arguments are joined with ",
				// ".
				var args = TextUtils.ToText(x.args.Select(b => (b.key != null ? b.key + ":" : null) + b.value), ", ", true, false, null, false, null, false, false);
				return x.name + "(" + args + ");";
			}).ToArray();
		}

		/// <summary>
		/// Encloses the text between double-quote characters.
		/// </summary>
		private static string Q(string text) => TextUtils.Enclose(text, ("\"", "\""), null);

		/// <summary>
		/// Uses the stored Action and Info. The Role property plays no part here, because GetScript
		/// reads Info.Role.
		/// </summary>
		internal string[] GetScript(params object[] values) => GetScript(Action, Info, values);
	}

	/// <summary>
	/// A read-only row of the accessibility property grid that shows a fixed value (an available
	/// UI action) under its own name and category.
	/// </summary>
	public class CustomPropertyDescriptor : System.ComponentModel.PropertyDescriptor
	{
		readonly object value;
		readonly string category;

		public CustomPropertyDescriptor(object value, string name, string category)
			: base(name, null)
		{
			this.value = value;
			this.category = category;
		}

		public override string Category => category;
		public override System.Type ComponentType => typeof(object);
		public override bool IsReadOnly => true;
		/// <summary>
		/// Falls back to object when the stored value is null.
		/// </summary>
		public override System.Type PropertyType => value?.GetType() ?? typeof(object);
		public override bool CanResetValue(object component) => false;
		/// <summary>
		/// Returns the stored value whatever the component is. SetValue and ResetValue do nothing.
		/// </summary>
		public override object GetValue(object component) => value;
		public override void ResetValue(object component) { }
		public override void SetValue(object component, object value) { }
		public override bool ShouldSerializeValue(object component) => false;
	}
}
