/*
 * Holds the start and end colors of a color transition as Spectre colors and as RGB tuples, with
 * the typing rate passed to TypingSettings.
 */
using System;
using Spectre.Console;

namespace tornevo.Core.Output;

public class ColorSettings(System.ConsoleColor colorStart, 
							System.ConsoleColor colorEnd, 
							TypingSimulatedRate rate = TypingSimulatedRate.Normal) 
: TypingSettings(rate)
{
	

	public (int Red, int Green, int Blue) ColorStartRGB { get; set; } = ToRgb(colorStart);
	public (int Red, int Green, int Blue) colorEndRGB { get; set; } = ToRgb(colorEnd);
	public Color ColorStart { get; } = colorStart;
	public Color ColorEnd { get; } = colorEnd;

	/// <summary>
	/// Receives ConsoleColor arguments through Spectre's implicit conversion to Color.
	/// </summary>
	private static (int Red, int Green, int Blue) ToRgb(Color color) => (color.R, color.G, color.B);
}
