namespace tornevo.Core.API.Admin;

/// <summary>
/// Represents different view types for the FlowProgressView
/// </summary>
public enum UIViewType
{
    /// <summary>
    /// Display styles a flow progress view can use; Console is a text-only view.
    /// </summary>
    StepProgressBar,

    VerticalLabels,

    HorizontalThin,

    Console,
    DLG,
    Normal,
}
