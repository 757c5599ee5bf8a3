/*
 * Pairs a step name with the delegate Flow runs for it; the one-argument constructor names the
 * step after the delegate's method, and RestoreStep adds only that constructor.
 */
using System;
using DevExpress.Utils;

namespace DaltaVio
{
    public class FlowStep
    {
        public Function<object, object> Action { get; set; }
        public string Name { get; set; }
        public FlowStep(string name, Function<object, object> action)
        {
            this.Name = name;
            this.Action = action;
        }
        public FlowStep(Function<object, object> action) {
            this.Action = action;
            this.Name = action.Method.Name;
        }
    }
    public class RestoreStep : FlowStep
    {
        public RestoreStep(Function<object, object> action) : base(action) { }
    }
}
