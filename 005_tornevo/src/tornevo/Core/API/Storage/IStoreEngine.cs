/*
 * Extends IStore with persistence. Items can be read by unique id, or by store name since a date.
 * An event reports added items, and Save, SaveOne and Load run asynchronously and return Result.
 */
namespace tornevo.Core.API.Storage
{
    using tornevo.Core.Model;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IStoreEngine<TItem> : IStore<TItem>
    {
        List<TItem> GetLastByUniqueId(string uniqueId, int totalrecords);

        event EventHandler<TItem> ItemAdded;

        IEnumerable<TItem> GetAll(string storeName, DateTime? since = null, int? totalRecords = null);

        Task<Result> Save();

        Task<Result> SaveOne(TItem item);

        Task<Result> Load();
    }
}
