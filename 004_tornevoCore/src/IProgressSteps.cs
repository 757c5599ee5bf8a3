/*
 * Progress steps that can be compared and can count the steps up to a target.
 */
using tornevo.Core.API;

namespace tornevo.Core;

public interface IProgressSteps
{
    int CompareTo(IProgressSteps other);

    Result<int> GetTotalStepsUntil(IProgressSteps target);
}
