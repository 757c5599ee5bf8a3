/*
 * Contract a view implements to report the progress of a flow over an ORMObject type: status text,
 * each step's start, percent, completion or cancellation, an overview of all steps with optional
 * text before it, and an awaitable wait for the user.
 */
using tornevo.Core.ORM.Model;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace tornevo.Core.API.Admin;

/// <summary>
/// Interface for flow progress view implementations (Console, SAP, etc.)
/// </summary>
public interface IFlowProgressReporter<T> where T: ORMObject, new()
{
    void UpdateStatus(string message, DialogType dialogType = DialogType.Information);

    void StartStep(int stepIndex, string stepDescription );

    void UpdateStepProgress(int stepIndex, int percentDone);

    void CompleteStep(int stepIndex, bool success, string? errorMessage = null);

    void CancelStep(int stepIndex);


    void ShowFlowOverview(string header, List<(string stepName, string stepDescription)> stepDetails, string? preFlowText = null);

    /// <summary>
    /// The bool comes back through a Task, and the token lets the caller stop the wait.
    /// </summary>
    Task<bool> WaitForUserInput(CancellationToken cancellationToken);
}
