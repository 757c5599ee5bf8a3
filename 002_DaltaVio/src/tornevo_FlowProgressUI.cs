using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using tornevo.Core;
using tornevo.Core.API.Admin;
using tornevo.Core.ORM.Model;

public class FlowProgressUIBaseDesignerInner : FlowProgressUIBase
{
}

/// <summary>
/// User control for running flow process with generic support
/// </summary>
public class FlowProgressUI<T> : FlowProgressUIStepBar<T> where T : ORMObject, new()
{
    /// <summary>
    /// Creates and shows a flow progress dialog with proper parent relationship and centering
    /// </summary>
    /// <param name="flow">The flow process to run</param>
    /// <param name="initialObject">The initial object to process</param>
    /// <param name="parent">Optional parent control to display the dialog over</param>
    /// <param name="autoStart">Whether to automatically start the flow after setup</param>
    /// <param name="viewType">UI View type (normal, compact overall, etc)</param>
    /// <param name="showOverallProgress">Whether to show overall progress percentage</param>
    /// <param name="showAdvancedSettings">Whether to show the advanced settings link</param>
    /// <returns>The created FlowProgressUI instance</returns>
    public static FlowProgressUIBase<T> ShowProgressForFlow(FlowProcess<T> flow, T initialObject, 
        Control parent = null, bool autoStart = false, UIViewType viewType = UIViewType.Normal,
        bool showOverallProgress = true, bool showAdvancedSettings = true)
    {
        // Passes every argument through in the same order to the generic FlowProgressUIBase<T>,
        // which is a different type from the non-generic FlowProgressUIBase. A parameter added
        // there must be added to this signature as well.
        return FlowProgressUIBase<T>.ShowProgressForFlow(flow, initialObject, parent, autoStart, viewType, showOverallProgress, showAdvancedSettings);
    }
}
