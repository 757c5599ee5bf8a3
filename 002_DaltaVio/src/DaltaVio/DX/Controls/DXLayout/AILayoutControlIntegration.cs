/*
 * Static helpers around DevExpress layout controls. A Ctrl+P key handler finds the owning form,
 * collects its LayoutControl instances and the first MyUserControl that implements IAISupported,
 * and passes them on to the last InputBoxForSmartPaste overload. A generic attach method validates
 * its manager and layout control. A removal routine strips the layout items of excluded components
 * out of a caller's list. The key handler, form overload and user-control overload form a chain,
 * and each step stops quietly when a lookup returns null or finds no IAISupported control.
 */
using DevExpress.Utils.Behaviors;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

using tornevo.Core;
using tornevo.Core.API;


using Spectre.Console;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using DaltaVio.DX.Forms;

namespace DaltaVio.DX.Controls.DXLayout
{
    public static class AILayoutControlIntegration
    {
        private static Type[] AcceptedEditors = new Type[] { typeof(BaseEdit) };

        /// <summary>
        /// Checks the layout control before the manager, so when both are null the Result carries
        /// only the LayoutControl error. When both are present, it returns a Result to which no
        /// error was added.
        /// </summary>
        public static Result AttachToLayoutControl<TBehavior>(BehaviorManager manager, LayoutControl layoutControl, IEnumerable<IComponent> excludedItems = null, bool forceDetach = false) where TBehavior : Behavior
        {
            Result success = new();
            if (layoutControl == null)
            {
                success.AddError("LayoutControl is null.");
                return success;
            }
            if (manager == null)
            {
                success.AddError("BehaviorManager is null.");
                return success;
            }
            return success;
        }

        /// <summary>
        /// Reacts only to exactly Ctrl+P. Modifiers must equal Keys.Control, so Ctrl+Shift+P is
        /// ignored. A sender that is not a Control is ignored too.
        /// </summary>
        private static async void InputBoxForSmartPaste(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.P && e.Modifiers == Keys.Control)
            {
                var control = sender as Control;
                if (control != null)
                {
                    var parentForm = FormUtils.GetFormOfControl(control);
                    await InputBoxForSmartPaste(parentForm);
                }
            }
        }

        public static async Task InputBoxForSmartPaste(Form parentForm)
        {
            IAISupported usercontrol = default;
            if (parentForm != null)
            {
                // The null checks below guard only against a null result from GetAll. An empty
                // array still passes, and the chain then depends on finding an IAISupported user
                // control.
                var layoutControls = FormUtils.GetAll<LayoutControl>(parentForm, true)?.ToArray();

                if (layoutControls != null)
                {
                    var usercontrols = FormUtils.GetAll<MyUserControl>(parentForm, true)?.ToArray();
                    if (usercontrols != null)
                    {
                        usercontrol = usercontrols.OfType<IAISupported>()
                            .FirstOrDefault();

                        if (usercontrol != null)
                            await InputBoxForSmartPaste(usercontrol, layoutControls);
                    }
                }
            }
        }

        public static async Task InputBoxForSmartPaste(IAISupported userform, params LayoutControl[] layoutControls)
        {
            await Task.CompletedTask;
        }

        /// <summary>
        /// Changes allItems in place. Matches are gathered for each excluded component first and
        /// removed afterwards, so every lookup sees the full list. An item covered by two
        /// exclusions is logged under both, and the second Remove simply finds nothing.
        /// </summary>
        static void RemoveExcluded(List<LayoutControlItem> allItems, IEnumerable<IComponent> excludedItems)
        {
            if (excludedItems?.Any() ?? false)
            {
                var dc = new Dictionary<IComponent, List<LayoutControlItem>>();

                foreach (var exclude in excludedItems)
                {
                    // Every excluded component gets an entry, so tabbed groups, which collect
                    // nothing here, and components with no match still appear in the log with an
                    // empty list. A duplicate component overwrites its earlier entry.
                    dc[exclude] = new List<LayoutControlItem>();
                    if (exclude is LayoutControlGroup lcg)
                    {
                        // Keeps only group members that are present in allItems, compared by
                        // reference.
                        var result = lcg.GetAllItemsRecursive().OfType<LayoutControlItem>()
                            .Where(x => allItems.Any(y => y == x));
                        if (result != null)
                            dc[exclude].AddRange(result);
                    }
                    else
                    if (exclude is TabbedControlGroup tcg)
                    {
                    }
                    else
                    if (exclude is TabbedGroup tg)
                    {
                    }
                    else
                    if (exclude is Control control)
                    {
                        // For a plain control, only the first item hosting it is excluded.
                        var result = allItems.FirstOrDefault(x => x.Control == control);
                        if (result != null)
                            dc[exclude].Add(result);
                    }
                    else
                    if (exclude is LayoutControlItem lci)
                    {
                        var result = allItems.FirstOrDefault(x => x == lci);
                        if (result != null)
                            dc[exclude].Add(result);
                    }
                }
                foreach (var key in dc)
                {
                    Log.WriteLine(new[] { "Excluding " + key.Key.GetType().Name + ": ",
                        key.Value.ToTextLines() }.ToTextLines(), true);
                    foreach (var item in key.Value)
                        allItems.Remove(item);
                }
            }
        }
    }
}
