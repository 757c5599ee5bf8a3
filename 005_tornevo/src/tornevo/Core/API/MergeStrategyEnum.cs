/*
 * Merge, MergeAsWarning and Ignore are single bits. Each Default member shares the value of one of
 * them, so an Enum name lookup may return either name.
 */
using tornevo.Core.API.Utils;

namespace tornevo.Core.API;

[Flags]
public enum MergeStrategyEnum
{
	Default = 0,
	[RankBase(10, false, true, false)]
	Merge = 0B001,
	[RankBase(10, false, true, false)]
	MergeAsWarning = 0B010, 
	[RankBase(10, false, true, false)]
	Ignore = 0B100,
	[RankDefault(100, true)]
	DefaultMerge = Merge,
	[RankDefault(100, true, IsDefaultValue = true)]
	DefaultMergeAsWarning = MergeAsWarning, 
	[RankDefault(100, true)]
	DefaultIgnore = Ignore,
}
