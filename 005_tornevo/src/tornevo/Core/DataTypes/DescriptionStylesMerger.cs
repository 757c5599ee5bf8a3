using System;
using System.Linq;
using DevExpress.Utils;

namespace tornevo.Core.DataTypes;

/// <summary>
/// Helper class for merging description styles
/// </summary>
public static class DescriptionStylesMerger
{
    /// <summary>
    /// Merges two description styles. Property style overrides global style where conflicts exist,
    /// but preserves non-conflicting flags from both.
    /// </summary>
    public static DescriptionStyles MergeStyles(DescriptionStyles globalStyle, DescriptionStyles propertyStyle)
    {
        // If property style is Default, use global style unchanged
        if (propertyStyle == DescriptionStyles.Default)
            return globalStyle;

        // Define conflicting flag groups - only one flag from each group should be active
        var conflictingGroups = new[]
        {
            new[] { DescriptionStyles.VerboseValues, DescriptionStyles.CompactFormat },
            new[] { DescriptionStyles.SkipPropertyNames, DescriptionStyles.IncludePropertyName }
            // QuoteNames is NOT conflicting - it should always be preserved
        };

        // Starts from the global flags so that flags the property does not set are kept.
        var merged = globalStyle;

        // Process each flag in property style
        foreach (var propFlag in Enum.GetValues<DescriptionStyles>())
        {
            // Walks every defined enum value, so a combined value in the enum is applied as a
            // whole when all of its bits are present.
            if (propFlag == DescriptionStyles.Default || !propertyStyle.HasFlag(propFlag))
                continue;

            // Add the property flag
            merged |= propFlag;

            // Remove any conflicting flags from the same group
            var conflictGroup = conflictingGroups.FirstOrDefault(group => group.Contains(propFlag));
            // A flag outside both conflict groups, such as QuoteNames, is only added and never
            // removes anything.
            if (conflictGroup != null)
            {
                foreach (var conflictingFlag in conflictGroup.Where(f => f != propFlag))
                {
                    // The property flag beats its rival from the global style, e.g. global
                    // VerboseValues with property CompactFormat gives CompactFormat only.
                    merged &= ~conflictingFlag;
                }
            }
        }

        return merged;
    }

    /// <summary>
    /// Alternative merge that adds the flags of both styles without resolving conflicts
    /// </summary>
    public static DescriptionStyles MergeStylesAdditive(DescriptionStyles globalStyle, DescriptionStyles propertyStyle)
    {
        // Start with global style flags
        var merged = globalStyle;

        // Add property style flags (this may create conflicts)
        merged |= propertyStyle;

        // No conflict is resolved, so VerboseValues and CompactFormat can both end up set.
        return merged;
    }

    /// <summary>
    /// Merge that completely overrides when property style has any non-Default flags
    /// </summary>
    public static DescriptionStyles MergeStylesOverride(DescriptionStyles globalStyle, DescriptionStyles propertyStyle)
    {
        // If property style is specified (not Default), use it entirely
        return propertyStyle != DescriptionStyles.Default ? propertyStyle : globalStyle;
    }

    /// <summary>
    /// Extension method for fluent style merging
    /// </summary>
    public static DescriptionStyles MergeWith(this DescriptionStyles globalStyle, DescriptionStyles propertyStyle)
    {
        // This is the merge the Describe path uses.
        return MergeStyles(globalStyle, propertyStyle);
    }

    /// <summary>
    /// Check if two styles have conflicting flags
    /// </summary>
    public static bool HasConflicts(DescriptionStyles style1, DescriptionStyles style2)
    {
        // Conflicts are checked in both directions because either style can hold either flag of a
        // pair.
        if (style1.HasFlag(DescriptionStyles.VerboseValues) && style2.HasFlag(DescriptionStyles.CompactFormat))
            return true;

        if (style1.HasFlag(DescriptionStyles.CompactFormat) && style2.HasFlag(DescriptionStyles.VerboseValues))
            return true;

        if (style1.HasFlag(DescriptionStyles.SkipPropertyNames) &&
            style2.HasFlag(DescriptionStyles.IncludePropertyName)) return true;

        if (style1.HasFlag(DescriptionStyles.IncludePropertyName) &&
            style2.HasFlag(DescriptionStyles.SkipPropertyNames)) return true;

        return false;
    }
}

//Example usage:
public class StyleMergingExamples
{
    public void ExampleUsage()
    {
        var globalStyle = DescriptionStyles.Default;
        var propertyStyle = DescriptionStyles.CompactFormat | DescriptionStyles.IncludePropertyName;

        // Using conflict-resolving merge
        var merged1 = DescriptionStylesMerger.MergeStyles(globalStyle, propertyStyle);

        // Using additive merge (keeps both)
        var merged2 = DescriptionStylesMerger.MergeStylesAdditive(globalStyle, propertyStyle);

        // Using complete override
        var merged3 = DescriptionStylesMerger.MergeStylesOverride(globalStyle, propertyStyle);
        // Result: Only CompactFormat + IncludePropertyName

        // Using fluent extension method
        var merged4 = globalStyle.MergeWith(propertyStyle);
        // Same as merged1

        // Checking for conflicts
        bool hasConflicts = DescriptionStylesMerger.HasConflicts(globalStyle, propertyStyle);
    }
}
