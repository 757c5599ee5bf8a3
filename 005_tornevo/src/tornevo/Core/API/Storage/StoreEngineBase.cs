/*
 * Holds items in a plain in-memory list, with filtering, ordering and most-recent lookups. Save,
 * SaveOne and Load only return an empty Result, so nothing outlives the instance. The IStore
 * StoreType property throws NotSupportedException, and derived classes must supply the ItemAdded
 * event.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.Model;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Storage;


public abstract class StoreEngineBase<TItem>(string storeName) : IStoreEngine<TItem> where TItem : IStoreItem
{
    protected readonly List<TItem> _storage = new List<TItem>();
    public string StoreName { get; } =  storeName;

    DataSourceKind IStore<TItem>.StoreType => throw new NotSupportedException();

    public void Add(TItem item)
    {
        _storage.Add(item);
    }

    /// <summary>
    /// Items with a null Name pass whatever name is asked; others must equal it ignoring case. The
    /// predicate runs after the name filter.
    /// </summary>
    public IEnumerable<TItem> GetAll(Func<TItem, bool> value, string name, OrderExpression sort)
    {
        return _storage.Where(x => x.Name == null || 
                    TextUtils.EqNoCase(x.Name, name))
                    .Where(value).OrderList(sort);
    }

    /// <summary>
    /// When since is given, items lacking CreatedAt are dropped. totalRecords takes the first N in
    /// insertion order, not the newest.
    /// </summary>
    public IEnumerable<TItem> GetAll(string? storeName, DateTime? since = null, int? totalRecords = null)
    {
        var result = _storage.Where(item =>
        (!since.HasValue || (item is IStoreItem storeItem && storeItem.CreatedAt.HasValue && storeItem.CreatedAt.Value >= since.Value)) &&
        (storeName == null || (item is IStoreItem namedItem && namedItem.Name == storeName)));

        if (totalRecords.HasValue)
        {
            result = result.Take(totalRecords.Value);
        }

        return result;
    }

    public async Task<Result> Save()
    {
        return await Task.FromResult(new Result());
    }
    public async Task<Result> SaveOne(TItem item)
    {
        return await Task.FromResult(new Result());
    }
    public async Task<Result> Load()
    {
        return await Task.FromResult(new Result());
    }

    public abstract event EventHandler<TItem> ItemAdded;

    /// <summary>
    /// Newest first by CreatedAt, capped at totalrecords.
    /// </summary>
    public List<TItem>? GetLastByUniqueId(string uniqueId, int totalrecords)
    {
        return _storage.Where(item => item is IStoreItem storeItem && storeItem.UniqueId == uniqueId)
                       .OrderByDescending(item => ((IStoreItem)item).CreatedAt)
                       .Take(totalrecords).ToList();
    }
}
