/*
 * Adapts the generic progress event data to Version values, wrapping each Version in a
 * VersionProgress before passing it to the base class. Initial or target values that are null stay
 * null. The Version overload of UpdateValues changes only Current and passes completed as false.
 */
using tornevo.Core.PersistentData;
using System;

namespace tornevo.Core
{
    public class VersionProgressEventArgs : ProgressEventArgs<VersionProgress>
    {
        public VersionProgressEventArgs(Version current, Version initial, Version target, string stepName = null, decimal? stepProgress = null) : this(new VersionProgress(current), null != initial ? new VersionProgress(initial) : null, null != target ? new VersionProgress(target) : null, stepName, stepProgress) { }
        public VersionProgressEventArgs(VersionProgress current, VersionProgress initial, VersionProgress target, string stepName = null, decimal? stepProgress = null) : base(current, initial, target, stepName, stepProgress)
        {
        }

        public void UpdateValues(Version current, string stepName = null, decimal? stepProgress = null)
        {
            // Null initial and target keep the stored range, and completed false clears any
            // earlier SetCompleted.
            UpdateValues(new VersionProgress(current), null, null, false, stepName, stepProgress);
        }
    }
}
