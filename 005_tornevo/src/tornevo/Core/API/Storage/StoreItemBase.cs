using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;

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
    /// <summary>
    /// Sets the id only when none exists yet, so calling Init again keeps the first id.
    /// </summary>
    public void Init(string storeName)
    {
        CreatedAt = Configuration.NowInfo.ToUTC();
        Name = storeName;
        SetUniqueId(null);
    }
    /// <summary>
    /// These UniqueFunc members are called through IStoreItem, so the Guid and date variants in
    /// derived interfaces are not picked by SetUniqueId.
    /// </summary>
    public string UniqueFunc()=> Crypto.GetRandomHexNumber(6);
    string UniqueId { get; set; }
    string Name { get; set; }
    /// <summary>
    /// For example Name "job" and UniqueId "a1b2c3" give "job-a1b2c3".
    /// </summary>
    string ItemSignatureId => Name + "-" + UniqueId;
    /// <summary>
    /// An existing non-blank id is kept and the refusal returned in the result.
    /// </summary>
    public Result SetUniqueId(string? uniqueid)
    {
        Result res = new();
        var c = CanSetUniqueId(this, uniqueid);
        if (c != null) res.AddItem(c);
        else
            UniqueId = uniqueid ?? UniqueFunc();
        return res;
    }
    public ResultItem? CanSetUniqueId(IStoreItem item, string? uniqueid)
    {
        return (!string.IsNullOrWhiteSpace(item.UniqueId)) ?
            new ResultItem("UniqueId is already set for this item.") : null;
    }
}

public interface IStoreItemGuid : IStoreItem
{
    public string UniqueFunc() => Guid.NewGuid().ToString();
}
public interface IStoreItemDate : IStoreItem
{
    public string UniqueFunc()
    {
        // With no CreatedAt the id is null, and two items created in the same second share an id.
        return CreatedAt != null ? CreatedAt?.ToString("yyyyMMddHHmmss") : null;
    }
}
