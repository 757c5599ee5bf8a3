/*
 * Flags for repairing date-time text; FixDotToColon is bit 1 and None is zero.
 */
using System;

namespace System;

[Flags]
public enum DateTimeFixOptions
{
	None = 0,
	FixDotToColon = 1
}
