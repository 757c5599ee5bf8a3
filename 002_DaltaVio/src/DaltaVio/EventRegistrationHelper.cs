/*
 * Records which event names have been registered on which controls, so that a repeat registration
 * can be detected and logged. Entries are grouped by the control's hash code as a string, and each
 * entry holds the control's name, type, event name and registration time.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DaltaVio
{
    public class EventRegistrationHelper
    {
        Dictionary<string, List<EventDetails>> registered;
        public EventRegistrationHelper()
        {
            registered = new Dictionary<string, List<EventDetails>>();

        }
        
        /// <summary>
        /// A match found by EqNoCase on the same control adds a result item carrying the earlier
        /// entry and its text, and the text is also logged; without forceifexists the call returns
        /// there without setting Object. For example, registering Click twice on one button returns
        /// the earlier entry on the second call, while forcing stores a second Click entry.
        /// </summary>
        public Result<EventDetails> RegisterNew(Control control, string eventname, bool forceifexists = false)
        {
            var r = new Result<EventDetails>();
            var hash = control.GetHashCode().ToString();
            if(!registered.ContainsKey(hash ))
            {
                registered.Add(hash, new List<EventDetails>());
            }
            var find = registered[hash].FirstOrDefault(x => x.EventName.EqNoCase(eventname));
            if (find != null)
            {
                var text = find.ToTextLines();
                var ri = new ResultItem(text) { Object = find };
                r.Items.Add(ri);

                tornevo.Core.Log.WriteLine(text, true);
                if (forceifexists == false)
                    return r;
            }
            var e = new EventDetails()
            {
                ControlName = control.Name,
                ControlType = control.GetType().Name,
                EventName = eventname,
                HashCode = hash,
                RegistrationTime = Configuration.Now
            };
            registered[hash].Add(e);
            r.Object = e;
            return r;
        }
        /// <summary>
        /// Uses the delegate's method name as the event name, never forces, and reports the
        /// result's Finished flag.
        /// </summary>
        internal bool RegisterNew<Targ, Tres>(Control control, Func<Targ, Tres> func)
        {
            Result<EventDetails> res=this.RegisterNew(control, func.Method.Name);
            return res.Finished;
        }

    }
    public class EventDetails
    {
        public string EventName { get; set; }
        public DateTime RegistrationTime { get; set; }
        public string ControlName { get; set; }
        public string HashCode { get; set; }
        public string ControlType { get; set; }

        public string ToTextLines()
        {
            var lines = new string[] { ControlName, ControlType, EventName, RegistrationTime.ToDefaultString() };

            return lines.ToTextLines();
        }
    }
}
