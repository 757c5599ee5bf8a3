/*
 * Runs a list of FlowSteps one after another, each on an AsyncAction, and feeds each step's output
 * into the next step's input. Start raises FlowBegin and calls ProcessNextCommand, which is also
 * the ActionFinished callback of every started step. index is therefore the shared cursor between
 * asynchronous completions. A FlowResult with OK false ends the run early with FlowFinish. When a
 * TaskForm is set, the step events update its task list.
 */
using System;
using System.Collections.Generic;

namespace DaltaVio
{
    public class Flow
    {
        #region "events"
        public delegate void StepFinishHandler(object sender, StepArgs args);
        private StepFinishHandler stepfinish;
        public event StepFinishHandler StepFinish
        {
            // Subscription changes lock on this instance; raising an event reads the delegate
            // fields without the lock.
            add { lock (this) stepfinish += value; }
            remove { lock (this) stepfinish -= value; }
        }
        public delegate void StepBeginHandler(object sender, StepArgs args);
        private StepBeginHandler stepbegin;
        public event StepBeginHandler StepBegin
        {
            add { lock (this) stepbegin += value; }
            remove { lock (this) stepbegin -= value; }
        }
        public delegate void FlowBeginHandler(object sender, FlowArgs args);
        private FlowBeginHandler flowbegin;
        public event FlowBeginHandler FlowBegin
        {
            add { lock (this) flowbegin += value; }
            remove { lock (this) flowbegin -= value; }
        }
        public delegate void FlowFinishHandler(object sender, FlowArgs args);
        private FlowFinishHandler flowfinish;
        public event FlowFinishHandler FlowFinish
        {
            add { lock (this) flowfinish += value; }
            remove { lock (this) flowfinish -= value; }
        }
        #endregion
        private List<FlowStep> flowsteps;
        private TaskForm tform = null;
        private int index = 0;

        public List<FlowStep> FlowSteps
        {
            get { return flowsteps; }
            set { flowsteps = value; }
        }
        public TaskForm TaskForm
        {
            get { return this.tform; }
            // Adds one task per step at assignment time, so FlowSteps must already be set; a null
            // list throws here.
            set { this.tform = value; PrepareTaskForm(); }
        }
        /// <summary>
        /// index counts the steps already started, so when it is above zero the step at index - 1
        /// has just finished. For steps A and B, Start(x) starts A with x. If A returns an OK
        /// result r1, B starts with r1.ReturnData, and after B, index is 2 and FlowFinish carries
        /// B's result. If r1.OK is false, FlowFinish carries r1 and B never begins.
        /// </summary>
        private void ProcessNextCommand(object o, object result)
        {
            if( index > 0 ) if( stepfinish != null ) stepfinish(o, new StepArgs() { StepName = this.FlowSteps[index - 1].Name, Result = result as FlowResult });

            if ((result is FlowResult) && !((FlowResult)result).OK)
            {
                if (flowfinish != null) flowfinish(o, new FlowArgs() { Flow = this, Result = (FlowResult)result });
            }
            else
            {
                if (this.FlowSteps.Count > index)
                {
                    var flowstep = this.FlowSteps[index++];
                    if (stepbegin != null) stepbegin(o, new StepArgs() { StepName = this.FlowSteps[index - 1].Name, Result = null });
                    AsyncAction<object, object> a = new AsyncAction<object, object>();
                    a.Func = flowstep.Action;
                    if (a.Func != null)
                    {
                        a.ActionFinished += new AsyncAction<object, object>.ActionFinishedHandler(ProcessNextCommand);
                        // A value that is not a FlowResult, such as the argument to Start, is
                        // passed on unchanged.
                        a.Start(result is FlowResult ? ((FlowResult)result).ReturnData : result);
                    }
                }
                else
                {
                    // Result is null here when the last value was not a FlowResult, including a
                    // flow with no steps.
                    if (flowfinish != null) flowfinish(o, new FlowArgs() { Flow = this, Result = result as FlowResult });
                }
            }
        }
        public void Start(object o) {
            this.index = 0;
            if (this.TaskForm != null)
            {
                this.StepBegin += new StepBeginHandler(Flow_StepBegin);
                this.StepFinish += new StepFinishHandler(Flow_StepFinish);
            }
            
            if (flowbegin != null) flowbegin(this, new FlowArgs() { Flow = this, Result = null });
            // The first step therefore sees a null sender in StepBegin.
            ProcessNextCommand(null, o);
        }
        private void PrepareTaskForm()
        {
            if (this.TaskForm == null) return;
            foreach (var fs in this.FlowSteps)
            {
                this.TaskForm.AddTask(new TaskStepUC() { FlowStep = fs, Text = fs.Name });
            }
        }
        private void Flow_StepFinish(object sender, StepArgs args) {
            // A step that returned no FlowResult is shown as succeeded.
            this.TaskForm.ChangeStatus(args.StepName, (args.Result == null || args.Result.OK) ? TaskStepUC.TaskStatus.Success : TaskStepUC.TaskStatus.Error);
        }
        private void Flow_StepBegin(object sender, StepArgs args) {
            this.TaskForm.ChangeStatus(args.StepName, TaskStepUC.TaskStatus.Running);
        }
    }
}
