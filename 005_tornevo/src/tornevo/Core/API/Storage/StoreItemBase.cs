using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.Model;

namespace tornevo.Core.API.Storage;

public abstract class StoreItemBase : IStoreItem
{
    private IStoreItem storeitem => this;
    /// <summary>
    /// Default items get the name "-".
    /// </summary>
    protected StoreItemBase() : this("-", null) { }
    /// <summary>
    /// uniqueId is not used here; Init assigns a generated id instead.
    /// </summary>
    protected StoreItemBase(string name, string uniqueId, DateTime? createdAt = null)
    {
        storeitem.Init(name);
        // Overwrites the CreatedAt set by Init, keeping a given date.
        this.CreatedAt = createdAt ?? Configuration.NowInfo.ToUTC();
    }
    [ModelAttributesAPI(nameof(CreatedAt))]
    public virtual DateTime? CreatedAt { get; set; }

    public virtual string UniqueId { get; set; }
    [ModelAttributesAPI(nameof(Name))]
    public virtual string Name { get; set; }

    public abstract string ItemSignatureId { get; }
}

public interface IStoreItem
{
    DateTime? CreatedAt { get; set; }
    string UniqueId { get; set; }
    string Name { get; set; }
    /// <summary>
    /// For example Name "job" and UniqueId "a1b2c3" give "job-a1b2c3".
    /// </summary>
    string ItemSignatureId { get; }
}

public interface IStoreItemGuid : IStoreItem
{
}
public interface IStoreItemDate : IStoreItem
{
}

/// <summary>
/// The shared behaviour of store items (extensions: .NET Framework runs no default interface
/// methods).
/// </summary>
public static class StoreItemExtensions
{
    /// <summary>
    /// Items in the asked order of creation: Earliest/Oldest first, Latest first, Random shuffled;
    /// None and First keep the stored order.
    /// </summary>
    public static IEnumerable<T> OrderList<T>(this IEnumerable<T> items, OrderExpression order) where T : IStoreItem => order switch
    {
        OrderExpression.Earliest or OrderExpression.Oldest => items.OrderBy(x => x.CreatedAt),
        OrderExpression.Latest => items.OrderByDescending(x => x.CreatedAt),
        OrderExpression.Random => items.OrderBy(x => Guid.NewGuid()),
        _ => items,
    };

    /// <summary>
    /// Sets the id only when none exists yet, so calling Init again keeps the first id.
    /// </summary>
    public static void Init(this IStoreItem item, string storeName)
    {
        item.CreatedAt = Configuration.NowInfo.ToUTC();
        item.Name = storeName;
        item.SetUniqueId(null);
    }
    /// <summary>
    /// SetUniqueId calls this IStoreItem form, so the Guid and date variants below are not picked
    /// by SetUniqueId.
    /// </summary>
    public static string UniqueFunc(this IStoreItem item)=> Crypto.GetRandomHexNumber(6);
    public static string UniqueFunc(this IStoreItemGuid item) => Guid.NewGuid().ToString();
    public static string UniqueFunc(this IStoreItemDate item)
    {
        // With no CreatedAt the id is null, and two items created in the same second share an id.
        return item.CreatedAt != null ? item.CreatedAt?.ToString("yyyyMMddHHmmss") : null;
    }
    /// <summary>
    /// An existing non-blank id is kept and the refusal returned in the result.
    /// </summary>
    public static Result SetUniqueId(this IStoreItem item, string? uniqueid)
    {
        Result res = new();
        var c = item.CanSetUniqueId(item, uniqueid);
        if (c != null) res.AddItem(c);
        else
            item.UniqueId = uniqueid ?? UniqueFunc(item);
        return res;
    }
    public static ResultItem? CanSetUniqueId(this IStoreItem self, IStoreItem item, string? uniqueid)
    {
        return (!string.IsNullOrWhiteSpace(item.UniqueId)) ?
            new ResultItem("UniqueId is already set for this item.") : null;
    }
}
