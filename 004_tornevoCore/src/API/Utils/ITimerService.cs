/*
 * Pairs a nullable (started, duration) tuple with a TimerChanged event for listeners.
 */
using System;

namespace tornevo.Core.API.Utils;

public interface ITimerService
{
    (DateTime started, int duration)? Timer { get; set; }
    event EventHandler TimerChanged;
}
