/*
 * Extension helpers over DevExpress layout controls that find the layout item hosting a WinForms
 * control, list layout items with their chain of parent groups, and show, hide or insert controls
 * inside a layout. The listing methods share one filter: the control type, visibility, enabled
 * state and a real caption, where an item only counts as captioned when its Text is non-empty and
 * differs from its Name. Parent chains come from CollectParentGroups, which walks Parent links and
 * leaves out the root group. The show and hide helpers all funnel into SetVisibility. That method
 * falls back to plain Control.Visible when no layout control encloses the control.
 */
using DaltaVio.DX.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraLayout.Utils;
using tornevo.Core;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
namespace DaltaVio.DX.Controls.DXLayout;

public static class DXLayoutExt
{
    /// <summary>
    /// The DevExpress Padding constructor takes left, right, top, bottom; each null argument keeps
    /// the original side.
    /// </summary>
    public static DevExpress.XtraLayout.Utils.Padding Adjust(this DevExpress.XtraLayout.Utils.Padding orig, int? left = null, int? right = null, int? top = null, int? bottom = null) => new DevExpress.XtraLayout.Utils.Padding(left ?? orig.Left, right ?? orig.Right, top ?? orig.Top, bottom ?? orig.Bottom);

    /// <summary>
    /// Padding_ takes its sides in a different order (left, top, right, bottom), so the arguments
    /// are reordered here; mixing the two overloads up silently swaps top and right.
    /// </summary>
    public static tornevo.Core.Padding_ Adjust(this tornevo.Core.Padding_ orig, int? left = null, int? right = null, int? top = null, int? bottom = null) => new tornevo.Core.Padding_(left ?? orig.Left, top ?? orig.Top, right ?? orig.Right, bottom ?? orig.Bottom);

    public static void SetLayoutControlCustomization(this Control parent, bool allow)
    {
        // should_include_self makes a parent that is itself a LayoutControl get the settings too,
        // not only nested ones.
        var lcontrols = parent.GetAll<LayoutControl>(should_include_self: true);
        foreach (var lc in lcontrols)
        {
            lc.AllowCustomization = allow;
            // Mode and property grid are set regardless of allow, so disabling customization still
            // resets them.
            lc.CustomizationMode = CustomizationModes.Default;
            lc.OptionsCustomizationForm.ShowPropertyGrid = true;
        }
    }

    public static LayoutControl? GetLayoutControl(this Control child) => child.GetParent<LayoutControl>();

    public static LayoutControlItem? GetLayoutItem(this Control child)
    {
        // Nearest enclosing LayoutControl; null when there is none, and GetItemByControl may also
        // yield null if the control is not registered as an item.
        var lc = child.GetParent<LayoutControl>();
        return lc?.GetItemByControl(child);
    }

    public static List<BaseLayoutItem> GetAllParentItems(this LayoutControlItem item, Func<BaseLayoutItem, bool>? stopCondition = null)
    {
        var parents = new List<BaseLayoutItem>();
        CollectParentGroups(item, parents, stopCondition);
        return parents;
    }

    public static Dictionary<LayoutControlItem, List<BaseLayoutItem>> GetAllLayoutItemsWithParents(this LayoutControl layoutcontrol, Type[]? ofTypes = null, bool onlyVisible = true, bool onlyEnabled = true, bool onlyWithText = true)
    {
        var result = new Dictionary<LayoutControlItem, List<BaseLayoutItem>>();
        // Empty space items are always excluded here whatever the caller asks, and visibility is
        // tested through the item's Visible property.
        var items = layoutcontrol.GetAllLayoutItems(ofTypes, onlyVisible, onlyEnabled, onlyWithText, excludeEmptySpaceItems: true);
        foreach (var item in items)
        {
            List<BaseLayoutItem>? parents = item.GetAllParentItems();
            // Add throws on a duplicate key, so each item must appear once in the source.
            result.Add(item, parents);
        }
        return result;
    }

    /// <summary>
    /// Returns the key and caption a lookup would use for row i; value may come back null and
    /// display stays empty when nothing matches.
    /// </summary>
    public static (object value, string display) GetTextValue(this RepositoryItemLookUpEdit properties, object i)
    {
        string display = "";
        object? value = null;
        if (i is ICaption icap)
        {
            display = icap.Caption;
            // ORMObject.Code is preferred, then the boxed int Code of ICaption<int>; if neither
            // applies value remains null and the ValueMember fallback below runs.
            value = (i as ORMObject)?.Code ?? (i as ICaption<int>)?.Code as object;
        }
        else if (properties.DisplayMember is string displayMember && ObjectProperties.GetPropValue(i, displayMember) is { Finished: true, Object: { } ob })
        {
            display = ob.ToDefaultString();
        }
        if (value == null && properties.ValueMember is string vp && ObjectProperties.GetPropValue(i, vp) is { Finished: true, Object: { } obj })
            value = obj;
        return (value, display);
    }

    public static Dictionary<LayoutControlItem, List<BaseLayoutItem>> GetAllLayoutItemsWithParents(this IEnumerable<LayoutControlItem> items, Type[]? ofTypes = null, bool onlyVisible = true, bool onlyEnabled = true, bool onlyWithText = true)
    {
        var itemsWithParents = new Dictionary<LayoutControlItem, List<BaseLayoutItem>>();
        // Unlike the LayoutControl overload, visibility here requires LayoutVisibility.Always and
        // empty space items are not removed.
        var filteredItems = items.Where(x => (ofTypes == null || (x.Control != null && ofTypes.Any(t => t.IsAssignableFrom(x.Control.GetType())))) && (!onlyVisible || x.Visibility == LayoutVisibility.Always) && (!onlyEnabled || x.Enabled) && (!onlyWithText || x.HasText()));
        foreach (var item in filteredItems)
        {
            var parents = new List<BaseLayoutItem>();
            CollectParentGroups(item, parents);
            itemsWithParents.Add(item, parents);
        }
        return itemsWithParents;
    }

    /// <summary>
    /// Lazily enumerated through yield, so the filter and parent walk run only when the caller
    /// iterates; captions are ordered nearest group first.
    /// </summary>
    public static IEnumerable<(IComponent item, string itemText, List<string> parentCaptions)> GetLayoutItemsWithTextAndParentCaptions(this IEnumerable<LayoutControlItem> items, Type[]? ofTypes = null, bool onlyVisible = true, bool onlyEnabled = true, bool onlyWithText = true)
    {
        Dictionary<LayoutControlItem, List<BaseLayoutItem>> itemsWithParents = items.GetAllLayoutItemsWithParents(ofTypes, onlyVisible, onlyEnabled, onlyWithText);
        foreach (var kvp in itemsWithParents)
        {
            LayoutControlItem item = kvp.Key;
            List<BaseLayoutItem> parents = kvp.Value;
            string itemText = item.Text;
            List<string> parentCaptions = parents.Select(p => p.Text).ToList();
            yield return (item, itemText, parentCaptions);
        }
    }
    public static IEnumerable<(LayoutControlItem item, string itemText, List<string> parentCaptions)> GetLayoutItemsWithTextAndParentCaptions(this LayoutControl layoutcontrol, Type[]? ofTypes = null, bool onlyVisible = true, bool onlyEnabled = true, bool onlyWithText = true)
    {
        Dictionary<LayoutControlItem, List<BaseLayoutItem>> itemsWithParents = layoutcontrol.GetAllLayoutItemsWithParents(ofTypes, onlyVisible, onlyEnabled, onlyWithText);
        foreach (var kvp in itemsWithParents)
        {
            LayoutControlItem item = kvp.Key;
            List<BaseLayoutItem> parents = kvp.Value;
            string itemText = item.Text;
            List<string> parentCaptions = parents.Select(p => p.Text).ToList();
            yield return (item, itemText, parentCaptions);
        }
    }

    /// <summary>
    /// Recursive walk up the Parent links, appending nearest first. A LayoutControlGroup without
    /// its own parent is the root and is never added. A group matching stopCondition is still added
    /// before the walk ends. Example: item in group A inside group B under the root gives [A, B];
    /// with a stop on A it gives [A].
    /// </summary>
    public static void CollectParentGroups(BaseLayoutItem item, List<BaseLayoutItem> parents, Func<LayoutControlGroup, bool>? stopCondition = null)
    {
        BaseLayoutItem? parent = item.Parent;
        if (parent != null && !(parent is LayoutControlGroup && parent.Parent == null))
        {
            parents.Add(parent);
            if (parent is LayoutControlGroup layoutControlGroup && stopCondition != null && stopCondition(layoutControlGroup))
                return;
            CollectParentGroups(parent, parents, stopCondition);
        }
    }

    /// <summary>
    /// Same predicate as the IEnumerable GetAllLayoutItemsWithParents, returned as an array without
    /// parent lookup.
    /// </summary>
    public static LayoutControlItem[] FilterLayoutItems(this IEnumerable<LayoutControlItem> items, Type[]? ofControlTypes = null, bool onlyVisible = true, bool onlyEnabled = true, bool onlyWithText = true)
    {
        return items.Where(x => (ofControlTypes == null || (x.Control != null && ofControlTypes.Any(t => t.IsAssignableFrom(x.Control.GetType())))) && (!onlyVisible || x.Visibility == LayoutVisibility.Always) && (!onlyEnabled || x.Enabled) && (!onlyWithText || x.HasText())).ToArray();
    }
    /// <summary>
    /// onlyWithText defaults to false here, unlike the other listing methods. A null or empty Items
    /// collection gives an empty array. Any failure during filtering is rethrown wrapped, keeping
    /// the inner exception.
    /// </summary>
    public static LayoutControlItem[] GetAllLayoutItems(this LayoutControl layoutcontrol, Type[]? ofControlTypes = null, bool onlyVisible = true, bool onlyEnabled = true, bool onlyWithText = false, bool excludeEmptySpaceItems = true)
    {
        try
        {
            if (layoutcontrol.Items is { } itemsets && itemsets.Any())
            {
                LayoutControlItem[] layoutItems = layoutcontrol.Items.OfType<LayoutControlItem>().Where(x => (ofControlTypes == null || (x.Control != null && ofControlTypes.Any(t => t.IsAssignableFrom(x.Control.GetType())))) && (!onlyVisible || x.Visible) && (!onlyEnabled || x.Enabled) && (!onlyWithText || x.HasText())).Where(x => !excludeEmptySpaceItems || !(x is EmptySpaceItem)).ToArray();
                return layoutItems;
            }
        }
        catch (Exception ex)
        {
            throw new Exception("Error retrieving LayoutControlItems", ex);
        }

        return Array.Empty<LayoutControlItem>();
    }
    public static LayoutControlGroup[] GetLayoutControlGroups(this LayoutControl layoutcontrol, bool onlyVisible = true, bool onlyEnabled = true, bool onlyWithText = false) => layoutcontrol.Items.OfType<LayoutControlGroup>().Where(x => (!onlyVisible || x.Visible) && (!onlyEnabled || x.Enabled) && (!onlyWithText || x.HasText())).ToArray();
    /// <summary>
    /// Groups additionally need TextVisible, so a group whose caption is hidden counts as having no
    /// text.
    /// </summary>
    public static bool HasText(this LayoutControlGroup lc) => !lc.Text.IsEmpty() && lc.Text != lc.Name && lc.TextVisible;
    /// <summary>
    /// Depth-first flattening in group.Items order; nested LayoutControlGroups are expanded in
    /// place and empty space items are dropped. A null group yields an empty sequence.
    /// </summary>
    public static IEnumerable<LayoutControlItem> GetAllItemsRecursive(this LayoutControlGroup? group, bool includeLabelItems = false)
    {
        if (group == null)
            return Enumerable.Empty<LayoutControlItem>();
        List<LayoutControlItem> items = new List<LayoutControlItem>();
        foreach (BaseLayoutItem item in group.Items)
        {
            // This check comes before the generic item check, so with includeLabelItems a label is
            // added once and skipped further.
            if (includeLabelItems && item is SimpleLabelItem l)
            {
                items.Add(l);
                continue;
            }
            if (item is EmptySpaceItem)
            {
                continue;
            }
            if (item is LayoutControlItem lci)
            {
                items.Add(lci);
            }
            else if (item is LayoutControlGroup lcg)
            {
                items.AddRange(GetAllItemsRecursive(lcg, includeLabelItems));
            }
        }
        return items;
    }

    public static bool IsHidden(this Control c)
    {
        var lc = c.GetLayoutControl();
        return IsHidden(c, lc);
    }

    /// <summary>
    /// True only when the control has an item whose Visibility is Never; a control without an item
    /// counts as visible. Items hidden to the customization list are not judged by this test.
    /// </summary>
    public static bool IsHidden(this Control c, LayoutControl lc)
    {
        var lci = lc.GetItemByControl(c);
        return lci != null && lci.Visibility == LayoutVisibility.Never;
    }

    internal static void HideAndKeepSpace(LayoutControl lc, Control c) => Hide(lc, c, true);
    internal static void HideAndForget(LayoutControl lc, Control c) => Hide(lc, c, false);
    internal static void HideAndKeepSpace(this Control c) => Hide(c, true);
    /// <summary>
    /// Each control is resolved to its own layout control, so the array may span several layouts.
    /// </summary>
    internal static void HideAndForget(params Control[] controls)
    {
        foreach (var c in controls)
            HideAndForget(c);
    }

    internal static void HideAndForget(this Control c) => Hide(c, false);
    public static void Hide(this Control c, bool preserve_empty_size) => SetVisibility(c, false, preserve_empty_size);
    public static void ShowOrForget(this Control c, bool isvisible) => SetVisibility(c, isvisible, false);

    /// <summary>
    /// Controls are reversed because each one is inserted against the same anchor. Example with
    /// Bottom and controls A, B, C: inserting C, then B, then A directly below the anchor leaves
    /// anchor, A, B, C on screen. The returned items come out in the reversed order C, B, A.
    /// </summary>
    internal static LayoutControlItem[] AddControls(this LayoutControl layoutControl1, LayoutControlItem relative_to, InsertType insertype = InsertType.Bottom, params Control[] controls)
    {
        return Enumerable.Reverse(controls).Select(c => AddControl(layoutControl1, c, null, relative_to, insertype)).ToArray();
    }
    internal static LayoutControlItem AddControl(this LayoutControl layoutControl1, Control control, string? text, LayoutControlItem relative_to, InsertType insert_type = InsertType.Bottom)
    {
        var item = new LayoutControlItem(layoutControl1, control);
        // A null caption hides the label entirely instead of showing an empty one.
        if (text == null)
            item.TextVisible = false;
        else
            item.Text = text;
        item.ContentHorzAlignment = HorzAlignment.Center;
        item.SizeConstraintsType = SizeConstraintsType.Custom;
        // Without an anchor the new item is left where the constructor placed it.
        if (relative_to != null)
            item.Move(relative_to, insert_type);
        return item;
    }


    public static void Hide(this LayoutControl lc, Control c, bool preserve_space_when_hidden) => SetVisibility(c, lc, false, preserve_space_when_hidden);
    public static void ShowControl(this Control c) => SetVisibility(c, true, true);
    public static void Show(LayoutControl lc, Control c) => SetVisibility(c, lc, true, true);

    /// <summary>
    /// Defaults to not preserving space, whereas the public LayoutControl-first overload defaults
    /// to preserving it.
    /// </summary>
    private static void SetVisibility(this Control control, bool isvisible, bool preserve_space_when_hidden = false)
    {
        var lc = control.GetLayoutControl();
        control.SetVisibility(lc, isvisible, preserve_space_when_hidden);
    }

    public static void SetVisibility(LayoutControl lc, Control control, bool isvisible, bool preserve_space_when_hidden = true) => control.SetVisibility(lc, isvisible, preserve_space_when_hidden);
    /// <summary>
    /// With no layout control only Control.Visible is toggled; with one, a control lacking an item
    /// throws. Showing sets Always and restores the item from the customization list when the
    /// DevExpress item reports IsHidden. Hiding either sets Visibility Never, keeping the item in
    /// the layout, or moves it to the customization list.
    /// </summary>
    public static void SetVisibility(this Control control, LayoutControl? lc, bool isvisible, bool preserve_space_when_hidden)
    {
        if (lc == null)
        {
            control.Visible = isvisible;
            return;
        }
        var item = lc.GetItemByControl(control);
        if (item == null) throw new Exception("Item not found in layout control");
        item.ContentVisible = isvisible;
        if (isvisible)
        {
            item.Visibility = LayoutVisibility.Always;
            if (item.IsHidden)
                item.RestoreFromCustomization();
        }
        else
        {
            if (preserve_space_when_hidden)
                item.Visibility = LayoutVisibility.Never;
            else
                item.HideToCustomization();
        }
    }
    internal static bool HasText(this LayoutControl lc) => !lc.Text.IsEmpty() && lc.Text != lc.Name;
    /// <summary>
    /// Falls back to Name when the caption is empty or just repeats the name.
    /// </summary>
    internal static string GetText(this LayoutControl lc) => lc.HasText() ? lc.Text : lc.Name;
    internal static bool HasText(this LayoutItem li) => !li.Text.IsEmpty() && li.Text != li.Name;

    /// <summary>
    /// i is treated as a key value first; if the editor resolves no display text or value for it,
    /// the DisplayMember or ValueMember property is read from i itself.
    /// </summary>
    internal static (object value, string display) GetTextValue(this RepositoryItemGridLookUpEdit properties, object i)
    {
        string display;
        var disMem = properties.DisplayMember;
        var valMem = properties.ValueMember;
        display = properties.GetDisplayTextByKeyValue(i);
        if (string.IsNullOrWhiteSpace(display))
            display = ObjectProperties.GetPropValue(i, disMem).Object.ToDefaultString();
        var value = properties.GetDisplayValueByKeyValue(i);
        if (value == null) value = ObjectProperties.GetPropValue(i, valMem).Object;
        return (value, display);
    }
    /// <summary>
    /// Climbs LayoutControlGroup parents until one reports IsInTabbedGroup; the climb stops with
    /// null at the first parent that is not a LayoutControlGroup. The group found is returned only
    /// when its ParentTabbedGroup is a TabbedControlGroup, otherwise null.
    /// </summary>
    internal static LayoutControlGroup? GetTabPageOfItem(LayoutControlItem item)
    {
        LayoutControlGroup? parentGroup = item.Parent as LayoutControlGroup;

        while (parentGroup != null && !parentGroup.IsInTabbedGroup)
        {
            parentGroup = parentGroup.Parent as LayoutControlGroup;
        }

        // Ensure parentGroup is not null before accessing its properties
        if (parentGroup != null && parentGroup.ParentTabbedGroup is TabbedControlGroup)
        {
            return parentGroup;
        }
        return null;
    }
}
