/*
 * ExplainRecommentation is one recommendation together with the context of the plan row it came
 * from. Equality and hashing both use the ToString text, which holds the base fields and the
 * recommendation. Conditions and Occurrences are not part of that text, so two entries that differ
 * only in those fields are equal. Occurrences starts at 1.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;

using Newtonsoft.Json;

using System;
using System.Collections.Generic;

namespace tornevo.Core.Connectivity.Analysis;

public class ExplainRecommentation
    : SqlExplainCommandBase
    , IEquatable<ExplainRecommentation>
    , IEqualityComparer<ExplainRecommentation>
{
    [JsonProperty("Recommentation"), Common("Recommentation")]
    public string Recommentation { get; set; }

    /// <summary>
    /// These overrides add a Common attribute, so the conditions appear as columns in the table
    /// view.
    /// </summary>
    [JsonProperty("index_condition"), Common("Index Condition")]
    public override string IndexCondition { get; set; }

    [JsonProperty("attached_condition"), Common("Attached Condition")]
    public override string AttachedCondition { get; set; }

    [JsonProperty("Occurrences"), Common("Occurrences")]
    public int Occurrences { get; set; } = 1;

    public bool Equals(ExplainRecommentation other)
    {
        if (other == null) return false;

        // Compares the full ToString text with EqNoCase.
        return ToString().EqNoCase(other.ToString());
    }

    public bool Equals(ExplainRecommentation x, ExplainRecommentation y)
    {
        if (x == y) return true;

        if (x == null || y == null) return false;

        return x.ToString().EqNoCase(y.ToString());
    }

    public int GetHashCode(ExplainRecommentation obj)
    {
        // Lowercases the same text that Equals compares, so entries whose texts differ only in
        // case give the same hash.
        return obj.ToString().ToLowerInvariant().GetHashCode();
    }

    public override string ToString()
    {
        return new[]
        {
            base.ToString(),
            $"Recommentation: {Recommentation}"
        }.ToText(", ");     
    }
}
