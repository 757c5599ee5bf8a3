using tornevo.Core.ORM.Model;
using System.Threading.Tasks;
using System;

namespace tornevo.Core.API.Admin;

/// <summary>
/// Generic interface for flow progress view implementations (Console, SAP, etc.)
/// </summary>
public interface IFlowProgressBase
{
    /// <summary>
    /// Raised by the view when the user asks to start the flow.
    /// </summary>
    event EventHandler FlowStartRequested;

    event EventHandler FlowCancelRequested;

    event EventHandler FlowCompleted;


    void UpdateStatus(string message, DialogType dialogType = DialogType.Information);

    void UpdateOverallProgress(int percentDone);

    /// <summary>
    /// Builds the step list from the flow set on the typed interface, so that flow must be set
    /// first.
    /// </summary>
    void ConfigureStepsFromFlow(bool includeStepProgressBar = false);

    void ResetAllSteps();

    /// <summary>
    /// Step indices are the positions of the steps configured by ConfigureStepsFromFlow.
    /// </summary>
    void UpdateStepProgress(int stepIndex, int percentDone);

    void MarkStepAsStarted(int stepIndex);

    void MarkStepAsCompleted(int stepIndex);

    /// <summary>
    /// Failure carries a message for display, unlike completion or cancellation.
    /// </summary>
    void MarkStepAsFailed(int stepIndex, string errorMessage);

    void MarkStepAsCancelled(int stepIndex);


    Task Show();

    void Hide();

    void Close();
}

/// <summary>
/// Generic interface for flow progress view implementations with typed entity support
/// </summary>
public interface IFlowProgressBase<T>: IFlowProgressBase where T: ORMObject, new()
{
    /// <summary>
    /// Must be called before StartFlow; FlowProcess and InitialFlowObject stay null until then.
    /// </summary>
    void SetFlow(FlowProcess<T> flow, T initialObject);

    void StartFlow();

    void CancelFlow();


    FlowProcess<T>? FlowProcess { get; }

    T? InitialFlowObject { get; }

    bool IsFlowRunning { get; }
}
