/*
 * Progress event data with a percentage and total and transferred byte counts; each is set on its
 * own, and none is derived from the others here.
 */
using System;

namespace DaltaVio
{
    public class FlowProgressData : EventArgs {
        private int percentdone;
        private long totalbytes;
        private long transferredbytes;
        public int PercentDone { get { return percentdone; } set { percentdone = value; } }
        public long TotalBytes { get { return totalbytes; } set { totalbytes = value; } }
        public long TransferredBytes { get { return transferredbytes; } set { transferredbytes = value; } }
    }
}
