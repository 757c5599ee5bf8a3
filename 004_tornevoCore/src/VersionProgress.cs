/*
 * Wraps a Version so that the progress reporting can compare positions and count steps between two
 * versions. Both the comparison and the step count accept only another VersionProgress. The step
 * count comes from VersionUtils.GetTotalDifferenceSteps.
 */
using System;
using tornevo.Core.API;
using tornevo.Core.API.Utils;

namespace tornevo.Core
{
    public class VersionProgress : IProgressSteps
    {
        public Version Version { get; }

        public VersionProgress(Version version)
        {
            Version = version ?? throw new ArgumentNullException(nameof(version));
        }

        public int CompareTo(IProgressSteps other)
        {
            // A null other also fails this pattern test, so it throws ArgumentException rather
            // than returning a value.
            if (!(other is VersionProgress target))
                throw new ArgumentException("Target must be a VersionProgress object");

            return Version.CompareTo(target.Version);
        }

        public Result<int> GetTotalStepsUntil(IProgressSteps target)
        {
            var r = new Result<int>();

            // Validation errors come back in the Result instead of as exceptions. The method
            // returns early when r.Check reports a failure, and otherwise casts the target to
            // VersionProgress.
            var checkResult = CommonValidation(target);
            if (!r.Check(checkResult))
                return r;

            var targetVersion = (VersionProgress) target;
            r.CheckValue(VersionUtils.GetTotalDifferenceSteps(Version, targetVersion.Version));

            return r;
        }

        /// <summary>
        /// Returns null when the target is a non-null VersionProgress, and otherwise returns an
        /// item describing the problem.
        /// </summary>
        private ResultItem? CommonValidation(IProgressSteps target)
        {
            if (target is null)
                return new ResultItem("Target version cannot be null");

            if (!(target is VersionProgress))
                return new ResultItem("Target must be a VersionProgress object");

            return null;
        }
    }
}
