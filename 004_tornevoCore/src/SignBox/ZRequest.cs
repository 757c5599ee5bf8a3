/*
 * Bounds for a Z operation, by date range and by number range.
 */
using System;

namespace tornevo.Core.SignBox;

public class ZRequest
{
	public DateTime DateStart { get; set; }
	public DateTime DateEnd { get; set; }
	public int NumberStart { get; set; }
	public int NumberEnd { get; set; }

	/// <summary>
	/// Static, so one value is shared by all ZRequest instances and every caller.
	/// </summary>
	public static bool SendFiles { get; set; }
}
