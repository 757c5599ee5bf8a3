/*
 * Keeps store items in an in-memory list and mirrors it to a JSON file in the app temp directory.
 * Queries and both Delete overloads match on Name, ItemSignatureId or UniqueId against the shared
 * Items list. RestoreFromFile replaces the list from the file, SaveToFile writes the whole list or
 * appends one NDJSON line, and DeleteAll empties both. SaveAsNDJson sets the format for reading
 * and writing alike.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.Model;
using tornevo.Core.ORM.Model;
using Tlk.API.Licensing;

namespace tornevo.Core.API.Storage;
public class StoreBase<T>(StoreDatasource datasource, string? name, bool save = false) : IStore<T> where T : class, IStoreItem
{
    public StoreDatasource Datasource { get; } = datasource;
    public DataSourceKind StoreType => Datasource.Type;

    /// <summary>
    /// With replace set, the first item whose ItemSignatureId or Name equals the new item's
    /// signature is removed first. The base Delete returns a completed task, so this finishes
    /// before Items.Add runs. Without replace, duplicates build up.
    /// </summary>
    public virtual async void Add(T item, bool replace = true, bool addInExternalStore = true)
    {
        if (replace)
            await Delete(item,addInExternalStore);
        Items.Add(item);
    }
    protected virtual T? SignatureExists(string signature)
    {
        return Items.FirstOrDefault(x => x.Name == signature || x.ItemSignatureId == signature);
    }
    public virtual IEnumerable<T>? GetAll(Func<T, bool>? value, string? name = null, OrderExpression order = OrderExpression.None)
    {
        return GetAll<T>(value, name, order);
    }

    /// <summary>
    /// Filters Items to subtype K, then applies the optional predicate, then an exact Name match
    /// when name is given, then OrderList. The result is never null but may be empty.
    /// </summary>
    public virtual IEnumerable<K>? GetAll<K>(Func<K, bool>? value, string? name = null, OrderExpression order = OrderExpression.None) where K : T
    {
        IEnumerable<K>? all = Items.OfType<K>();

        if (value != null)
        {
            all = all.Where(value);
        }

        return all.Where(x => name == null || x.Name == name).OrderList(order);
    }
    /// <summary>
    /// Succeeds only for 1 to expected matches and returns the first one under the given order.
    /// Example: expected 1 with two matches gives "Multiple items found (total 2, expected 1)." and
    /// a null Object.
    /// </summary>
    public Result<K> GetOne<K>(Func<K, bool>? value, int expected = 1, string? name = null, OrderExpression order = OrderExpression.None)
        where K : class, T
    {
        Result<K> res = new();

        var all = GetAll(value, name, order);
        var tc = all?.Count();
        if (res.Check(LogResults(all, expected)).HasErrors)
            return res;

        res.Object = all!.FirstOrDefault();
        return res;
    }

    protected virtual Result LogResults(IEnumerable<T>? all, int? expectmax = null, string? itemlabel = null)
    {
        Result res = new();

        itemlabel = itemlabel ?? "items";

        var total = all.Count();
        if (total == 0)
        {
            res.AddError($"No {itemlabel} found.");
        }
        else if (expectmax != null && total > expectmax.Value)
        {
            res.AddError($"Multiple {itemlabel} found (total {total}, " +
                $"expected {expectmax.Value}).");
        }
        else
        {
            if (total == 1)
                Log.WriteLineDebug($"One " + itemlabel + " found.");
            else
                Log.WriteLineDebug($"Multiple {itemlabel} found ({total}). " +
                 "Latest one will be used.");
        }
        return res;
    }
    /// <summary>
    /// Removes only the first item matching the given item's ItemSignatureId; no match is not an
    /// error.
    /// </summary>
    public virtual async Task<Result> Delete(T item, bool deleteInExternalStore)
    {
        Result r = new();
        try
        {
            var existing = SignatureExists(item.ItemSignatureId);
            if (existing != null)
                Items.Remove(existing);
        }
        catch (Exception e)
        {
            r.AddException("Error deleting item.", e, MessageVisibility.Internal);
        }
        return await Task.FromResult(r);
    }
    /// <summary>
    /// If the file check fails, this returns before clearing, so the in-memory items stay too.
    /// Otherwise it empties the list and truncates the file.
    /// </summary>
    public virtual Result DeleteAll()
    {
        Result res = new();
        var filename = GetFilename();
        if (!res.Check(FileSystem.CheckIfExists(filename)))
            return res;

        try
        {
            this.Items.Clear();
            File.WriteAllLines(filename, Array.Empty<string>());
        }
        catch (Exception e)
        {
            res.AddException("Error deleting all items.", e, MessageVisibility.Internal);
        }
        return res;
    }
    /// <summary>
    /// A missing file is created empty and Items is left untouched. Otherwise the text is parsed as
    /// NDJSON or as a JSON list, according to SaveAsNDJson, and replaces Items. On a read or parse
    /// exception, Items stays as it was.
    /// </summary>
    public virtual async Task<Result> RestoreFromFile(string? filename = null)
    {
        Result r = new();
        var localFilename = GetFilename(filename);
        FileSystem.EnsureCreateDirPath(localFilename);
        if (!r.Check(FileSystem.CheckIfExists(localFilename)))
        {
            File.OpenWrite(localFilename).Dispose();
            return r;
        }
        try
        {
            string? json = File.ReadAllText(localFilename);

            if(json != null)
            {
                var list = await JsonUtils.DeserializeToListAsync<T>(json, SaveAsNDJson,
                JsonUtils.GetSettingAll(false,true));
                Items = list.ToList();
            }
        }
        catch (Exception e) { r.AddException(e); }
        return r;
    }
    /// <summary>
    /// The path is app_temp_dir joined with a dot plus StoreName and the json extension, without a
    /// sequence number, so each store name maps to one file.
    /// </summary>
    protected virtual string GetFilename(string? filename = null)
    {
        var localFilename = filename ?? Path.Combine(Configuration.app_temp_dir, "." + StoreName);
        var file = FileSystem.BuildFilename("." + StoreName, default, FileExt.json, FileSeq.Without);
        localFilename = TextUtils.Combine(Configuration.app_temp_dir,file);

        return localFilename;
    }
    public virtual async Task<Result> SaveToFile(string? filename = null, T? item = null)
    {
        Result r = new();
        try
        {
            var localFilename = GetFilename(filename);

            FileSystem.EnsureCreateDirPath(localFilename);

            // Check folder exists
            if (localFilename == null || 
                (Path.GetDirectoryName(localFilename) is string dir && !Directory.Exists(dir)))
            {
                r.AddError("Invalid directory.");
                return r;
            }

            // In NDJSON mode only the passed item is appended as one line; the whole list is
            // rewritten only in list mode.
            if (!SaveAsNDJson)
            {
                Result res_saveList = await JsonUtils.WriteJsonList(
                   localFilename,
                   Items,
                   false);
                if (r.Check(res_saveList).HasErrors)
                    return r;
            }
            else
            {
                Result res_saveItem = await JsonUtils.AppendNDJSonItem(localFilename!, item, false);
                if (r.Check(res_saveItem).HasErrors)
                    return r;
            }
        }
        catch (Exception e)
        {
            r.AddException(e);
        }
        return r;
    }
    public bool SaveAlways { get; } = save;
    /// <summary>
    /// Expects exactly one match by Name, ItemSignatureId or UniqueId. Several matches also leave
    /// Object null and are reported as not found. On success, Object holds the removed item.
    /// </summary>
    public virtual async Task<Result<T>> Delete(string key, bool deleteInExternalSource)
    {
        Result<T> result = new();
        var item = GetOne<T>(x => x.Name == key || x.ItemSignatureId == key || x.UniqueId == key);
      
        if(item.Object != null)
        {
            if (result.Check(await Delete(item.Object, deleteInExternalSource)).HasErrors)
                return result;
        }
        else
            result.AddError($"Item with key '{key}' not found.");

        result.Object = item.Object;
        return result;  
    }
    protected List<T> Items { get; set; } = new List<T>();
    public string StoreName { get; } = name ?? datasource?.Name;
    public bool SaveAsNDJson { get; private set; } = true;
}
