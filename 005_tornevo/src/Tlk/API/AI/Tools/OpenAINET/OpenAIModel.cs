/*
 * Catalog of selectable chat models. Each member's Common attribute carries a description and an
 * identifier string, for example "gpt-4o" for GPT_4o, and several members also carry a number. The
 * int values are set explicitly and run from 0 to 17 with no gaps, so a stored or cast number
 * keeps pointing at the same model if members are reordered. A new model should take 18 or higher
 * rather than reuse a number.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace Tlk.API.AI.Tools.OpenAINET;

public enum OpenAIModel : int
{
	[Common("GPT-4o: Our high-intelligence flagship model for complex, multi-step tasks. GPT-4o is cheaper and faster than GPT-4 Turbo.", "gpt-4o", priority: 10)]
	GPT_4o = 0,
	[Common("gpt-4o currently points to this version.", "gpt-4o-2024-05-13")]
	GPT_4o_2024_05_13 = 1,
	[Common("Latest snapshot that supports Structured Outputs.", "gpt-4o-2024-08-06")]
	GPT_4o_2024_08_06 = 2,

	[Common("GPT-4o-mini: Our affordable and intelligent small model for fast, lightweight tasks. GPT-4o-mini is cheaper and more capable than GPT-3.5 Turbo. Currently points to gpt-4o-mini-2024-07-18.", "gpt-4o-mini", priority: 5)]
	GPT_4o_Mini = 3, //cheaper and more capable than GPT-3.5 Turbo. This model is currently points to GPT_4o_Mini_2024_07_18
	[Common("GPT-4.1-mini: ", "gpt-4-1-mini", priority: 5)]
	GPT_4_1_Mini = 4,
	[Common("gpt-4o-mini currently points to this version.", "gpt-4o-mini-2024-07-18")]
	GPT_4o_Mini_2024_07_18 = 5,

	[Common("o1-preview: Reasoning model designed to solve hard problems across domains.", "o1-preview", 10)]
	O1_Preview = 6,
	[Common("o1-preview currently points to this version.", "o1-preview-2024-09-12")]
	O1_Preview_2024_09_12 = 7,

	[Common("o1-mini: Faster and cheaper reasoning model particularly good at coding, math, and science.", "o1-mini", priority: 10)]
	O1_Mini = 8,
	[Common("o1-mini currently points to this version.", "o1-mini-2024-09-12")]
	O1_Mini_2024_09_12 = 9,

	[Common("gpt-4-turbo: The latest GPT-4 Turbo model with vision capabilities. Vision requests can now use JSON mode and function calling. Currently points to gpt-4-turbo-2024-04-09.", "gpt-4-turbo", 4)]
	GPT_4_Turbo = 10,
	[Common("GPT-4 Turbo with Vision model. Vision requests can now use JSON mode and function calling. gpt-4-turbo currently points to this version.", "gpt-4-turbo-2024-04-09")]
	GPT_4_Turbo_2024_04_09 = 11,

	[Common("gpt-4-turbo-preview: GPT-4 Turbo preview model. Currently points to gpt-4-0125-preview.", "gpt-4-turbo-preview", 5)]
	GPT_4_Turbo_Preview = 12,
	[Common("gpt-4-0125-preview: GPT-4 Turbo preview model intended to reduce cases of “laziness” where the model doesn’t complete a task.", "gpt-4-0125-preview")]
	GPT_4_0125_Preview = 13,
	[Common("gpt-4-1106-preview: GPT-4 Turbo preview model featuring improved instruction following, JSON mode, reproducible outputs, parallel function calling, and more.", "gpt-4-1106-preview")]
	GPT_4_1106_Preview = 14,

	[Common("gpt-4: Currently points to gpt-4-0613. See continuous model upgrades.", "gpt-4", 2)]
	GPT_4 = 15,
	[Common("gpt-4-0613: Snapshot of gpt-4 from June 13th 2023 with improved function calling support.", "gpt-4-0613")]
	GPT_4_0613 = 16,

	[Common("gpt-4-0314: Legacy Snapshot of gpt-4 from March 14th 2023.", "gpt-4-0314")]
	GPT_4_0314 = 17
}
