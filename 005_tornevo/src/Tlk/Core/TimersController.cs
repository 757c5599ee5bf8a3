/*
 * Keeps named System.Timers timers and their handlers in two shared static dictionaries. SetTimer
 * creates and starts a new timer for a name, stops any timer already registered under that name,
 * and records the handler. Execute runs a recorded handler right away on a background thread.
 * RemoveTimer stops a timer but leaves both dictionary entries in place.
 */
using System.Collections.Generic;
using System.Timers;
using System.Threading;
using Timer = System.Timers.Timer;

namespace Tlk.Core
{
    public static class TimersController
    {
        public static Dictionary<string, Timer> timers = new Dictionary<string, Timer>();
        public static Dictionary<string, ElapsedEventHandler> timersEvents = new Dictionary<string, ElapsedEventHandler>();

        /// <summary>
        /// The interval is given in seconds and converted to milliseconds, so 30 gives 30000. With
        /// executenow, the handler also runs once immediately through Execute.
        /// </summary>
        public static void SetTimer(string name, int interval_seconds, bool executenow, ElapsedEventHandler ontimerelapsed)
        {
            Timer timer = new Timer();
            timer.Elapsed -= ontimerelapsed;
            timer.Elapsed += ontimerelapsed;
            timer.Interval = interval_seconds * 1000;
            timer.Start();
            if (!timers.ContainsKey(name)) timers.Add(name, timer);
            else
            {
                // Stops the previous timer before its slot is overwritten, so that timer no longer
                // fires.
                RemoveTimer(name);
                timers[name] = timer;
            }
            if (!timersEvents.ContainsKey(name)) timersEvents.Add(name, ontimerelapsed);
            else timersEvents[name] = ontimerelapsed;
            if(executenow)
            {
                Execute(name);
            }
        }
        public static void RemoveTimer(string name)
        {
            if (timers.ContainsKey(name))
            {
                timers[name].Enabled = false;
                timers[name].Stop();
            }
        }
        public static void Execute(string name)
        {
            if (timersEvents.ContainsKey(name))
            {
                Thread thread = new Thread(new ThreadStart(() =>
                {
                    // The handler is looked up by name when the thread runs, and it receives null
                    // for both the sender and the event arguments.
                    timersEvents[name].Invoke(null, null);
                }));
                thread.IsBackground = true;
                thread.Start();
            }            
        }
    }
}
