/*
 * Event data for FlowBegin and FlowFinish: the running Flow and its FlowResult, which is null at
 * FlowBegin.
 */
using System;

namespace DaltaVio
{
    public class FlowArgs : EventArgs
    {
        private Flow flow;
        private FlowResult result;
        public Flow Flow
        {
            get { return flow; }
            set { flow = value; }
        }
        public FlowResult Result
        {
            get { return result; }
            set { result = value; }
        }
    }
}
