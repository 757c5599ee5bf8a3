/*
 * Event data for StepBegin and StepFinish: the step's name and, once it finishes, its FlowResult
 * or null.
 */
using System;

namespace DaltaVio
{
    public class StepArgs : EventArgs
    {
        private string name;
        private FlowResult result;
        public string StepName
        {
            get { return name; }
            set { name = value; }
        }
        public FlowResult Result
        {
            get { return result; }
            set { result = value; }
        }
    }
}
