/*
 * Event data that reports how far a step value has moved from Initial toward Target, and is
 * recalculated each time UpdateValues is called. Setting Initial or Target triggers
 * CalcInitialValues, which counts steps with GetTotalStepsUntil into MaxValue. CalcCurrentValue
 * then counts the steps from Initial to Current. When a step count reports errors, the method
 * returns early and keeps the earlier numbers. Failures are gathered in the shared Result.
 */
using tornevo.Core.API;
using System;

namespace tornevo.Core
{
    public class ProgressEventArgs<T> : EventArgs where T : class, IProgressSteps
    {
        public T Current { get; private set; }
        public T Initial { get; private set; }
        public T Target { get; private set; }

        public int MaxValue { get; private set; }
        public int CurrentValue { get; private set; }
        public decimal ProgressPerc { get; private set; }
        public decimal? StepProgress { get; private set; }
        public string StepName { get; private set; }

        public Result Result { get; private set; }
        public bool Completed { get; private set; }
        public void SetCompleted() => Completed = true;
        public ProgressEventArgs(T current, T initial, T target, string stepName = null, decimal? stepProgress = null)
        {
            UpdateValues(current, initial, target, false, stepName, stepProgress);
        }

        public void UpdateValues(T current, T initial = null, T target = null, bool? completed = null, string stepName = null, decimal? stepProgress = null)
        {
            // A null completed resets Completed to false, so any update clears an earlier
            // SetCompleted unless true is passed.
            if (null != completed) Completed = completed.Value; else Completed = false;
            if (null == Result) Result = new Result();

            bool calcInitialValues = false;
            if (null != initial)
            {
                Initial = initial;
                calcInitialValues = true;
            }

            if (null != target)
            {
                Target = target;
                calcInitialValues = true;
            }

            StepProgress = stepProgress;
            StepName = stepName;

            // MaxValue is set here before CalcCurrentValue, which caps CurrentValue at MaxValue
            // and divides by it.
            if (calcInitialValues) CalcInitialValues();

            // A new Initial or Target alone still recalculates progress against the existing
            // Current.
            if (calcInitialValues || null != current)
            {
                if (null != current) Current = current;
                CalcCurrentValue();
            }
        }

        private void CalcInitialValues()
        {
            Result<int> result = Initial.GetTotalStepsUntil(Target);
            if (Result.CheckValue(result).HasErrors) return;

            MaxValue = result.Object;
            // An empty range would give zero, so one step is used to keep the division in
            // CalcCurrentValue valid.
            if (MaxValue == 0) MaxValue = 1; //Set at least as 1
        }

        private void CalcCurrentValue()
        {
            if (Current.CompareTo(Target) > 0) Current = Target; //Safeguard

            Result<int> result = Initial.GetTotalStepsUntil(Current);
            if (Result.CheckValue(result).HasErrors) return;

            CurrentValue = result.Object;
            if (CurrentValue > MaxValue) CurrentValue = MaxValue; //Safeguard
            // The result is a fraction, not a percentage: 3 of 12 steps gives 0.25.
            ProgressPerc = ((decimal)CurrentValue) / ((decimal)MaxValue);
        }
    }
}
