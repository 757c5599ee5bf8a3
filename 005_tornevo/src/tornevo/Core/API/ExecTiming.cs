/*
 * Records a start time on construction and an end time on Stop, using Configuration.Now for both,
 * and tags the measurement with an execution kind.
 */
using System;

namespace tornevo.Core.API
{
    public class ExecTiming
    {
        public tornevo.Core.ORM.ExecTimingEnum ExecKind { get; set; }
        public ExecTiming(tornevo.Core.ORM.ExecTimingEnum kind = tornevo.Core.ORM.ExecTimingEnum.Synchronous) { this.ExecKind = kind; this.Start = Configuration.Now; }
        /// <summary>
        /// Each call overwrites End, so Duration reflects the latest Stop.
        /// </summary>
        public TimeSpan Stop() { this.End = Configuration.Now; return this.Duration; }
        public System.DateTime Start { get; set; }
        public System.DateTime End { get; set; }
        /// <summary>
        /// Before Stop runs, End is default(DateTime), so this is negative.
        /// </summary>
        public System.TimeSpan Duration { get => this.End - this.Start; }
    }
}
