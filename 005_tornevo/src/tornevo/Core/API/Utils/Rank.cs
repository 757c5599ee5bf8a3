using tornevo.Core.API.Utils.Reflection;

namespace tornevo.Core.API.Utils;

public class RankBaseAttribute : EnumAttribute
{
    /// <summary>
    /// Initializes a new instance of the <see cref="RankBaseAttribute"/> class.
    /// </summary>
    /// <param name="rank">Indicates the value of the rank. Defaults to 1 that should be usable for 
    /// either a RankLowerWins or RankHigherWins. It is only different if the enum derives instances of both 
    ///RankLowerWins and RankHigherWins..</param>
    /// <param name="isDefaultValue">Indicates if the attribute should be used as a default value in case of ties.</param>
    /// <param name="lowRankWins">Indicates if the lower rank should win in case of ties.</param>
    /// <param name="isFallbackRank">Indicates if the rank is a fallback rank.</param>
    public RankBaseAttribute(int rank = 1, bool isDefaultValue = false, bool lowRankWins = true, bool isFallbackRank = false)
        : base()
    {
        Rank = rank;
        LowRankWins = lowRankWins;
        IsFallbackRank = isFallbackRank;
        IsDefaultValue = isDefaultValue;
    }

    /// <summary>
    /// Indicates the value of the rank.
    /// </summary>
    public int Rank { get; set; }
    /// <summary>
    /// Indicates if the lower rank should win in case of ties.
    /// </summary>
    public bool LowRankWins { get; }
    /// <summary>
    /// Indicates if the rank is a fallback rank. Defaults to false.
    /// A fallback rank is a rank that can be used when no other rank is available. Aka: it is the last resort.
    /// </summary>
    public bool IsFallbackRank { get; set; }
    /// <summary>
    /// Indicates if the attribute should be used as a default value in case of ties.
    /// Defaults to false.
    /// </summary>
    public bool IsDefaultValue { get; set; }

    /// <summary>
    /// Compares the rank to another RankBaseAttribute based on whether lower rank wins or higher rank wins.
    /// </summary>
    /// <param name="otherAttr">The other RankBaseAttribute to compare.</param>
    /// <param name="lowerRankWins">Indicates if the lower rank should win in case of ties.</param>
    /// <returns>Returns an integer less than zero if this instance is less than the otherAttr, zero if they are equal, 
    /// or greater than zero if this instance is greater than the otherAttr.</returns>
    public int CompareRankTo(RankBaseAttribute otherAttr, bool lowerRankWins)
    {
        if (lowerRankWins)
            return this.Rank.CompareTo(otherAttr.Rank); // Lower rank wins
        else
            return otherAttr.Rank.CompareTo(this.Rank); // Higher rank wins
    }
    /// <summary>
    /// Returns -1 when only this rank is not a fallback and NotFallbackWins is set, and +1 when
    /// only this rank is a fallback and FallbackWins is set; the sign follows the rule that a
    /// negative result picks the first value.
    /// </summary>
    internal int CompareByFallback(RankBaseAttribute otherAttr, bool notFallbackWins, bool fallbackWins)
    {
        if (notFallbackWins && !this.IsFallbackRank && otherAttr.IsFallbackRank) // Not fallback wins
            return -1; // This rank is less than the other rank, so not fallback wins
        else if (fallbackWins && this.IsFallbackRank && !otherAttr.IsFallbackRank) // Fallback wins
            return +1; // This rank is greater than the other rank, so fallback wins
        else
            return 0; // No comparison can be made, both ranks are either fallback or not fallback
    }
    
    /// <summary>
    /// Whichever value equals the resolver wins, with the first value checked first; 0 when neither
    /// matches.
    /// </summary>
    internal int CompareByResolver<TEnum>(TEnum resolver, TEnum? one, TEnum? other) where TEnum : struct
    {
        if(one?.Equals(resolver) == true) // first value equals to the resolver eum value
            return -1;
        else if( other?.Equals(resolver) == true) // second value equals to the resolver eum value
            return +1;
        else
            return 0; // In this case nothing has been found, so return 0. and the evaluation will be not effective.
    }
}

public class RankDefaultAttribute : RankBaseAttribute
{
    public RankDefaultAttribute(int rank = 0, bool lowRankWins = true)
        : base(rank, isDefaultValue: true, lowRankWins: lowRankWins)
    {
    }

}

public class WinStrategyDetails
{
    public bool IsValidated { get; set; } = false;
    public WinStrategyDetails(RankEvalutionStrategyEnum winStrategy)
    {
        this.WinStrategy = winStrategy;
        // Each strategy flag is read on its own; conflicting combinations are only reported by
        // GetDetails.
        this.LowerRankWins = winStrategy.HasFlag(RankEvalutionStrategyEnum.LowerRankWins);
        this.HigherRankWins = winStrategy.HasFlag(RankEvalutionStrategyEnum.HigherRankWins);
        this.NotFallbackWins = winStrategy.HasFlag(RankEvalutionStrategyEnum.NotFallbackWins);
        this.FallbackWins = winStrategy.HasFlag(RankEvalutionStrategyEnum.FallbackWins);
        this.CompareRanksIfSameFallbacks = winStrategy.HasFlag(RankEvalutionStrategyEnum.ResolveOnlyIfSameFallbacks);
        this.RequiresResolver = WinStrategy.HasFlag(RankEvalutionStrategyEnum.ResolveByOther);
    }
    public RankEvalutionStrategyEnum WinStrategy { get; set; }
    public bool LowerRankWins { get; set; }
    public bool HigherRankWins { get; set; }
    public bool NotFallbackWins { get; set; }
    public bool FallbackWins { get; set; }
    public bool CompareRanksIfSameFallbacks { get; }
    public bool RequiresResolver { get; }
    private ResultItem? error { get; set; } = null;
    public ResultItem? Error
    {
        get
        {
            if (!this.IsValidated)
                GetDetails();
            return error;
        }
    }
    /// <summary>
    /// With a resolver strategy, the resolver must be present and equal one of the two values.
    /// </summary>
    public ResultItem? Validate<TEnum>(TEnum? one, TEnum? other, TEnum? resolver) where TEnum : struct, Enum
    {
        if (this.IsValidated && Error is not null)
            return Error;
        if (this.RequiresResolver)
        {

            if (!resolver.HasValue) return new ResultItem("This evaluation strategy requires a resolver to determine the winner but no resolver was provided.");
            if ((one?.Equals(resolver.Value) != true) && (other?.Equals(resolver.Value) != true)) return new ResultItem("This evaluation strategy requires a resolver to determine the winner but the resolver does not match either of the enum values.");
        }
        return null;
    }
    /// <summary>
    /// Details are cached per strategy value, so each combination is validated once.
    /// </summary>
    public static WinStrategyDetails GetDetails(RankEvalutionStrategyEnum winStrategy)
    {
        WinStrategyDetails? cachedDetails;
        RankStrategiesDetails.TryGetValue(winStrategy, out cachedDetails);
        if (cachedDetails is null)
        {
            cachedDetails = new(winStrategy);
            cachedDetails.GetDetails();
        }

        return cachedDetails;
    }

    private void GetDetails()
    {

        // Allows at most one rank direction; having both is an error, and having neither means
        // ranks are never compared.
        int counterCompareRanks = (LowerRankWins ? 1 : 0) + (HigherRankWins ? 1 : 0);

        if (counterCompareRanks > 1)
        {
            SetError(new ResultItem("Cannot use both LowerRankWins and HigherRankWins in the same evaluation strategy."));
        } else
        {
            int counterCompareFallbacks = (NotFallbackWins ? 1 : 0) + (FallbackWins ? 1 : 0);
            if (counterCompareFallbacks > 1) // This is a sanity check, as the strategy should not contain both NotFallbackWins and FallbackWins
            {
                SetError(new ResultItem("Cannot use both NotFallbackWins and FallbackWins in the same evaluation strategy."));
            }
            
            
        }
        this.IsValidated = true;
        RankStrategiesDetails.Add(this.WinStrategy, this); // Cache the details for future use
    }

    public void SetError(ResultItem resultItem)
    {
        error = resultItem;
    }

    private readonly static RankEvalutionStrategyEnum DefaultByRankStrategy = RankEvalutionStrategyEnum.NotFallbackWins | RankEvalutionStrategyEnum.ResolveOnlyIfSameFallbacks | RankEvalutionStrategyEnum.LowerRankWins;

    static Dictionary<RankEvalutionStrategyEnum, WinStrategyDetails> RankStrategiesDetails = new Dictionary<RankEvalutionStrategyEnum, WinStrategyDetails>();


}
public static class RankAttributeUtils
{
    /// <summary>
    /// The result is one or other; ties and a comparison of 0 keep one.
    /// </summary>
    public static Result<TEnum> Evaluate<TEnum>(this TEnum one, TEnum other, RankEvalutionStrategyEnum winStrategy, TEnum? resolver = null) where TEnum : struct, Enum
    {
        Result<TEnum> result = new Result<TEnum>();

        // Equal values return at once, except when both are the enum default, which still goes
        // through evaluation.
        if (!EqualityComparer<TEnum>.Default.Equals(one, default) && one.Equals(other))
        {
            result.Object = one;
            return result;
        }

        var details = WinStrategyDetails.GetDetails(winStrategy);

        if (details.Error is not null )
        {
            result.Check(details.Error);
            return result;
        }
        Dictionary<TEnum, RankBaseAttribute> dict = one.GetAttribute<TEnum, RankBaseAttribute>();
        RankBaseAttribute? one_attr = dict.GetAttribute<TEnum, RankBaseAttribute>(one);
        RankBaseAttribute? other_attr = dict.GetAttribute<TEnum, RankBaseAttribute>(other);

        // A value without a rank attribute returns the value marked as default, or one when none
        // is marked.
        if (other_attr is null || one_attr is null)
        {
            Log.WriteLine("At least one enum value is not configured for rank evaluation.");
            var defaultValue = dict.GetDefaultValueOrNull();
            if (defaultValue.HasValue)
                Log.WriteLine($"Using default value {defaultValue.Value} for rank evaluation.");
            else
            {
                defaultValue = one; // If no default value is set, use the first value
                Log.WriteLine("No default value configured for rank evaluation, returning first enum value.");
            }
            result.Object = defaultValue.Value;
            return result;
        }
        //Check if there are Fallback values.
        bool equalFallbacksFlag = (one_attr.IsFallbackRank == other_attr.IsFallbackRank) ||
                                  (!one_attr.IsFallbackRank && !other_attr.IsFallbackRank);
        // Rank comparison comes first, then the resolver, then fallback state; only the first
        // applicable rule is applied.
        bool canCompare = details.HigherRankWins || details.LowerRankWins;
        bool requiresEqualFallbacksForRanking = details.CompareRanksIfSameFallbacks;
        bool compareRank = canCompare && (!requiresEqualFallbacksForRanking || equalFallbacksFlag);

        bool requiresResolver = details.RequiresResolver && details.Validate<TEnum>(one, other, resolver) is null;
        bool compareRank2 = requiresResolver && (!requiresEqualFallbacksForRanking || equalFallbacksFlag) && (resolver.HasValue && (one.Equals(resolver.Value) || other.Equals(resolver.Value)));

        bool usesFallbacks = details.FallbackWins || details.NotFallbackWins;


        int diffRank = 0;
        // Check if we compare because of rank
        if (compareRank)
        {
            diffRank = one_attr.CompareRankTo(other_attr, details.LowerRankWins);
        }
        else if (compareRank2)
        {
            diffRank = one_attr.CompareByResolver(resolver.Value, one, other);
        }
        else if (usesFallbacks)
        {
            diffRank = one_attr.CompareByFallback(other_attr, details.NotFallbackWins, details.FallbackWins);
        }
        var diff = DecideAfterComparison<TEnum>(diffRank, one, other);
        result.Object = diff;

        return result;
    }
    private static TAttr? GetAttribute<TEnum, TAttr>(this Dictionary<TEnum, TAttr> dict, TEnum one) where TEnum : struct, System.Enum where TAttr : Attribute
    {
        if (dict.TryGetValue(one, out var attr))
            return attr;
        return default;
    }

    /// <summary>
    /// A result of 0 or less picks one, so the first argument wins ties.
    /// </summary>
    private static TEnum DecideAfterComparison<TEnum>(int diffRank, TEnum one, TEnum other)
    {
        if (diffRank <= 0)
            //because of order, ties will return one
            return one;
        return other;
    }
    public static TEnum? GetDefaultValueOrNull<TEnum, TAttr>(this Dictionary<TEnum, TAttr> dict) where TEnum : struct, System.Enum where TAttr :RankBaseAttribute
    {
        RankBaseAttribute? attr;
        foreach (var item in dict)
        {
            attr = (RankBaseAttribute?)item.Value;
            if (attr?.IsDefaultValue == true)
                return item.Key;
        }
        return default;
    }
}
