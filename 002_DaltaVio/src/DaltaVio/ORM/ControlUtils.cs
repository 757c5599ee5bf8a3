/*
 * Forces window handles to be created for a whole control tree, hidden controls included, through
 * a delegate to Control's non-public CreateControl(bool) cached once per process.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace DaltaVio.ORM {
  public static partial class ControlUtils {
    static readonly MethodInfo CreateControlMethod = typeof(Control).GetMethod("CreateControl", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(bool) }, null);
    // Mono's Control has no CreateControl(bool): there reading Handle creates the window, also of a hidden control.
    static readonly Action<Control, bool> CreateControlFunc = CreateControlMethod != null
      ? (Action<Control, bool>)Delegate.CreateDelegate(typeof(Action<Control, bool>), CreateControlMethod)
      : (c, all) => { var handle = c.Handle; foreach (Control child in c.Controls) CreateControls(child); };

    /// <summary>
    /// An uncreated control is created in one call with the flag set to true, without recursing
    /// here. An already created control is skipped, but its children are still visited, since they
    /// can still lack handles.
    /// </summary>
    public static void CreateControls(this Control target) {
      if (!target.Created) {
        CreateControlFunc(target, true);
        return;
      }
      for (int i = 0; i < target.Controls.Count; i++)
        CreateControls(target.Controls[i]);
    }
  }
}
