/*
 * Outcome record for a flow step or maintenance operation: success flag, error text and code,
 * timestamp, payload and progress percentage. Events let callers wait for asynchronous completion
 * or follow progress.
 */
namespace DaltaVio
{
    using System;

    public class FlowResult
    {
        public event EventHandler AsyncResult;

        public event EventHandler<FlowProgressData> Progress;

        public bool OK { get; set; }

        public string ErrorDesc { get; set; }

        public int ErrorCode { get; set; }

        public DateTime TimeStamp { get; set; }

        public object ReturnData { get; set; }

        public int ProgressPerc { get; set; }

        public void TriggerResultEvent()
        {
            if (this.AsyncResult != null)
            {
                this.AsyncResult(this, EventArgs.Empty);
            }
        }

        public void TriggerProgressEvent(FlowProgressData data)
        {
            // ProgressPerc is stored before the event is raised, so handlers see the new value on
            // the sender.
            this.ProgressPerc = data.PercentDone;
            if (this.Progress != null)
            {
                this.Progress(this, data);
            }
        }
    }
}
