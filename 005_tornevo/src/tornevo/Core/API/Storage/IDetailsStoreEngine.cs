/*
 * Extends the store engine with detail records tied to a parent by id or by signature, so the last
 * N details or the single latest one can be fetched through either key.
 */
namespace tornevo.Core.API.Storage
{
    using System.Collections.Generic;

    public interface IDetailsStoreEngine<TItem> : IStoreEngine<TItem>
    {
        new void Add(string parentId, string parentSignature, TItem detail);

        List<TItem> GetLastByParentId(string parentId, int totalRecords);
        List<TItem> GetLastByParentSignature(string parentSignature, int totalRecords);

        TItem GetLatestByParentId(string parentId);
        TItem GetLatestByParentSignature(string parentSignature);
    }
}
