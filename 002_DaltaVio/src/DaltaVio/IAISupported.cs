/*
 * Attaches a DevExpress Behavior type to a user control's components. By default layout controls
 * are included, grid controls are left out and nothing is excluded, and forceDetach is off.
 */
using System.Collections.Generic;
using DevExpress.XtraBars;

namespace DaltaVio {
    public interface IAISupported {
        void AttachToUserControl<TBehavior>(IEnumerable<System.ComponentModel.IComponent> excludedItems = null, bool includeLayoutControls = true, bool includeGridControls = false, bool forceDetach = false) where TBehavior : DevExpress.Utils.Behaviors.Behavior;
    }
}
