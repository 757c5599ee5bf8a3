/*
 * Captures a snapshot of accessibility data (name, description, role, state, value) for a control
 * or accessible object, linked to its owning form, parent control and enclosing layout group.
 * Three constructors read an owning control and pass it to SetFromControl, which builds further
 * AccessibilityInfo instances for the form, the parent and the group. ParentInfo and OwnerWindow
 * turn those into text. The snapshot can be serialized to indented JSON, flattened to a string
 * dictionary, or written back into a DevExpress query event through Update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Accessibility;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraLayout;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using tornevo.Core;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using DaltaVio.DX.Controls.DXLayout;

namespace DaltaVio.DX.Forms
{
	public class AccessibilityInfo
	{
		/// <summary>
		/// Default-valued members are left out of the JSON, so a zero ObjectId and null parents do
		/// not appear in ToJsonString output.
		/// </summary>
		private static JsonSerializerSettings settings = new JsonSerializerSettings { Formatting = Formatting.Indented,
																					  ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
																					  DefaultValueHandling = DefaultValueHandling.Ignore,
		};

		public string Name { get; set; }

		[JsonIgnore]
		[Browsable(false)]
		public string DescriptionActual { get; set; }

		/// <summary>
		/// DescriptionActual keeps the raw text, and Update writes that raw text back; Description
		/// is the same text with StripTags applied.
		/// </summary>
		public string Description => DescriptionActual?.StripTags();

		[JsonConverter(typeof(StringEnumConverter))]
		public AccessibleRole? Role { get; }

		[JsonIgnore]
		[Browsable(false)]
		public List<UIAction> UIActions => Role.HasValue ? GetUIActions(Role.Value) : null;

		public int ObjectId { get; private set; }

		private string Action { get; }

		public string Value { get; }

		[JsonIgnore]
		private string OwnerControlName { get; set; }

		public string OwnerControlType { get; set; }

		public string OwnerType { get; private set; }

		private AccessibilityInfo ParentControlInfo { get; set; }

		private AccessibilityInfo ParentGroup { get; set; }

		/// <summary>
		/// A layout group, when present, is preferred over the plain parent control.
		/// </summary>
		public string ParentInfo => ParentGroup?.ToString() ?? ParentControlInfo?.ToString();

		private AccessibilityInfo OwnerWindowInfo { get; set; }
		/// <summary>
		/// Uses the form's name, falling back to its description when the name is null.
		/// </summary>
		public string OwnerWindow => OwnerWindowInfo?.Name ?? OwnerWindowInfo?.Description;

		[JsonConverter(typeof(StringEnumConverter))]
		private AccessibleStates State { get; }

		public AccessibilityInfo(DXAccessible.QueryAccessibleInfoEventArgs e)
		{
			// On an exception the error is logged only if Configuration.LogAny is set, and the
			// instance keeps whatever was assigned before the failure.
			try
			{
				Name = e.Name;
				DescriptionActual = e.Description;
				Role = e.Role;
				SetFromControl(e.OwnerControl);
				Action = e.DefaultAction;
				OwnerType = e.Owner?.GetType().FullName;
			}
			catch (Exception exc)
			{
				if (Configuration.LogAny)
					Log.Exc(exc);
			}
		}

		public AccessibilityInfo(BaseAccessible idxa)
		{
			Name = idxa.AccessibleName;
			DescriptionActual = idxa.AccessibleDescription;
			Role = idxa.AccessibleRole;
			State = idxa.State;
			SetFromControl(idxa.GetOwnerControl());
			Action = idxa.DefaultAction;
			Value = idxa.Value;
			ObjectId = idxa.ObjectId;
		}

		public AccessibilityInfo(IAccessiblePropertiesProvider iapp)
		{
			Name = iapp.AccessibleName;
			DescriptionActual = iapp.AccessibleDescription;
			Role = iapp.AccessibleRole;
			SetFromControl(iapp as Control);
		}

		public AccessibilityInfo(NavigationBarItem nbi)
		{
			Name = nbi.Name;
			DescriptionActual = nbi.Text;
			Role = AccessibleRole.ListItem;
		}

		public AccessibilityInfo(RibbonPage rp)
		{
			Name = rp.AccessibleName ?? rp.Name;
			DescriptionActual = rp.AccessibleDescription ?? rp.Text;
			// A role left at Default is reported as PageTab.
			Role = rp.AccessibleRole != AccessibleRole.Default ? rp.AccessibleRole : AccessibleRole.PageTab;
		}

		public AccessibilityInfo(LayoutControlGroup tg)
		{
			Name = tg.AccessibleName ?? tg.Name;
			DescriptionActual = tg.AccessibleDescription ?? tg.Text;
			Role = tg.AccessibleRole != AccessibleRole.Default ? tg.AccessibleRole : AccessibleRole.PageTab;
		}

		public AccessibilityInfo(Form form)
		{
			// SetFromControl passes c.FindForm(), which can be null; every property then stays
			// unset.
			if (form == null)
				return;
			Name = form.AccessibleName ?? form.Name;
			DescriptionActual = form.AccessibleDescription ?? form.Text;
			// Both Default (-1) and None (0) fail the check and fall back to Window.
			Role = form.AccessibleRole > AccessibleRole.None ? form.AccessibleRole : AccessibleRole.Window;
		}
		public static AccessibilityInfo Get(DXAccessible.QueryAccessibleInfoEventArgs e) => new(e);

		private static List<UIAction> actionsroles = null;

		/// <summary>
		/// Built once on first use: each UIActions value is paired with every role listed in its
		/// UIRolesAttribute, so a value tagged with two roles yields two entries.
		/// </summary>
		public static List<UIAction> UIActionsRoles => actionsroles ??= EnumUtils.GetAllValues<UIActions>().SelectMany(x => EnumUtils.GetEnumAttr<UIRolesAttribute, UIActions>(x, false).Roles?.Select(r => new UIAction { Action = x, Role = r })).ToList();

		public static List<UIAction> GetUIActions(AccessibleRole role) => UIActionsRoles.Where(x => x.Role == role).ToList();

		/// <summary>
		/// Appends the given control and then each ancestor up the Parent chain into the same list,
		/// stopping at null.
		/// </summary>
		private static List<Control> VisitParents(Control parent, List<Control> childinfo)
		{
			if (parent != null)
			{
				childinfo.Add(parent);
				return VisitParents(parent.Parent, childinfo);
			}
			return childinfo;
		}

		public string ToJsonString() => JsonConvert.SerializeObject(this, settings);

		/// <summary>
		/// This is the text that ParentInfo shows for parent and group snapshots.
		/// </summary>
		public override string ToString() => new[] { Name, Description, OwnerType }.ToText();

		internal Dictionary<string, string> ToDictionary()
		{
			// Only public properties are read, so private ones such as Action and State are left
			// out, along with anything marked JsonIgnore.
			var dict = ReflectionUtils.GetAllPropertiesInfo(this,
															flags: BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static,
															exclude_attributes: new[] { typeof(JsonIgnoreAttribute) });

			return dict.ToDictionary(x => x.Key, x => x.Value?.ToDefaultString(false, null, false, true));
		}

		internal void Update(DXAccessible.QueryAccessibleInfoEventArgs e)
		{
			// Values already on this instance win. The event's own values survive only where this
			// one is null; for example, a null Name leaves e.Name as it was.
			string name = this.Name ?? e.Name;
			string desc = this.DescriptionActual ?? e.Description;
			AccessibleRole role = this.Role ?? e.Role;

			e.Name = name;
			e.Role = role;
			e.Description = desc;
		}

		public AccessibilityInfo(Control ownercontrol, object owner)
		{
			var name = ownercontrol.Name;
			string desc = null;
			var ownertype = (owner?.GetType().FullName ?? ownercontrol?.GetType().FullName);

			LayoutItem l = null;
			// The control's layout item is tried first, then the owner as a LayoutItem; either is
			// used only if it has text. Otherwise the control's own text is used, or null when it
			// is blank.
			if ((l = ownercontrol.GetLayoutItem()) is { } && l.HasText() || (l = owner as LayoutItem) is { } && l.HasText())
			{
				desc = l.Text;
			}
			else
			{
				desc = !string.IsNullOrWhiteSpace(ownercontrol.Text) ? ownercontrol.Text : null;
			}

			Name = name;
			DescriptionActual = desc;
			OwnerType = ownertype;
		}

		internal void SetFromControl(Control c)
		{
			if (c == null)
				return;
			OwnerControlType = c.GetType().FullName;
			OwnerControlName = c.Name;
			// A form gets no owner window of its own.
			if (c is not Form)
				OwnerWindowInfo = new AccessibilityInfo(c.FindForm());
			if (c.Parent is { })
			{
				// This two-argument constructor does not call SetFromControl, so the parent
				// snapshot stops one level up and never recurses.
				ParentControlInfo = new AccessibilityInfo(c.Parent, null);
			}
			// Only a group that itself has a parent is recorded.
			if(c.GetLayoutItem() is { Parent: LayoutControlGroup g } && g.Parent is { })
				ParentGroup = new AccessibilityInfo(g);
		}

	}
}
