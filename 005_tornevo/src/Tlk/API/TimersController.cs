/*
 * Keeps named System.Timers timers and their elapsed handlers in two shared static dictionaries,
 * so a timer can be replaced, stopped or fired on demand by name. SetTimer creates and starts a
 * new timer and stops any previous timer under the same name before overwriting it. It also
 * records the handler, which Execute later runs on a background thread.
 */
namespace Tlk.API
{
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Timers;
	using tornevo.Core;
	using tornevo.Core.API.Utils.Reflection;

	public static class TimersController
	{
		public static Dictionary<string, Timer> timers = new Dictionary<string, Timer>();
		public static Dictionary<string, ElapsedEventHandler> timersEvents = new Dictionary<string, ElapsedEventHandler>();

		public static void SetTimer(string name, int interval_seconds, bool executenow, ElapsedEventHandler ontimerelapsed)
		{
			var timer = new System.Timers.Timer();
			timer.Elapsed -= ontimerelapsed;
			timer.Elapsed += ontimerelapsed;
			// The interval is in milliseconds: 30 seconds becomes 30000. Because AutoReset keeps
			// its default, the timer fires repeatedly.
			timer.Interval = interval_seconds * 1000;
			timer.Start();

			// Add or update the timer in the dictionary
			if (!timers.ContainsKey(name))
				timers.Add(name, timer);
			else
			{
				// The old timer is stopped before its entry is overwritten; otherwise it would
				// keep firing with no reference left in the dictionary.
				RemoveTimer(name);
				timers[name] = timer;
			}

			// Add or update the event handler in the dictionary
			if (!timersEvents.ContainsKey(name))
				timersEvents.Add(name, ontimerelapsed);
			else
				timersEvents[name] = ontimerelapsed;

			if (executenow)
			{
				Execute(name);
			}
			
		}

		/// <summary>
		/// Only stops the timer; the entry and its handler stay in both dictionaries, so Execute
		/// still runs that name's handler.
		/// </summary>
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
				var thread = new System.Threading.Thread(() =>
				{
					// The handler receives a null sender and null event args, so it must not rely
					// on either.
					timersEvents[name].Invoke(null, null);
				});
				thread.IsBackground = true;
				thread.Start();
			}
		}
	}
}
