using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.API.Storage
{
    public class DetailsStoreEngineBase<TItem> : StoreEngineBase<TItem>, IDetailsStoreEngine<TItem>
    where TItem : class, IStoreItem
    {
        // Dictionaries to store sorted lists of TItem entries, keyed by their parent ID, with key as DateTime (CreatedAt).
        private readonly Dictionary<string, SortedList<DateTime, TItem>> _detailStorageByParentId = new Dictionary<string, SortedList<DateTime, TItem>>();
        /// <summary>
        /// Items are indexed by parent ID, by parent signature, or by both, depending on which keys
        /// are given.
        /// </summary>
        private readonly Dictionary<string, SortedList<DateTime, TItem>> _detailStorageByParentSignature = new Dictionary<string, SortedList<DateTime, TItem>>();

        // Event raised when an item is added.
        public override event EventHandler<TItem> ItemAdded;

        public DetailsStoreEngineBase(string storeName) : base(storeName)
        {
        }

        /// <summary>
        /// Two details under the same key with equal CreatedAt make SortedList.Add throw. This can
        /// leave the item in one index but not in the other.
        /// </summary>
        public void Add(string parentId, string parentSignature, TItem detail)
        {
            // CreatedAt is required to keep the details items sorted by time of arrival.
            if (((IStoreItem)detail)?.CreatedAt == null) throw new Exception("Detail item must have a valid CreatedAt timestamp.");

            // Add item to the storage based on parent ID.
            if (parentId != null)
            { 
                if (!_detailStorageByParentId.ContainsKey(parentId))
                {
                    _detailStorageByParentId[parentId] = new SortedList<DateTime, TItem>();
                }
                // Keyed by timestamp, so the list stays in arrival order whatever order items are
                // added in.
                _detailStorageByParentId[parentId].Add(detail.CreatedAt.Value, detail);
            }

            // Add item to the storage based on parent signature.
            if (parentSignature != null)
            {
                if (!_detailStorageByParentSignature.ContainsKey(parentSignature))
                {
                    _detailStorageByParentSignature[parentSignature] = new SortedList<DateTime, TItem>();
                }
                _detailStorageByParentSignature[parentSignature].Add(detail.CreatedAt.Value, detail);

                // Raise the ItemAdded event.
                ItemAdded?.Invoke(this, detail);
            }

            // Add to the main engine, so the item can be accessed by GetFromStore.
            Add(detail);
        }

        // Retrieves the latest items for a given parent ID, newest first.
        public List<TItem> GetLastByParentId(string parentId, int totalRecords)
        {
            // Throws when parentId is null, since Dictionary rejects null keys.
            if (_detailStorageByParentId.ContainsKey(parentId))
            {
                // Retrieve last records (up to totalRecords).
                var items = _detailStorageByParentId[parentId].Values;
                int count = Math.Min(totalRecords, items.Count);
                // Reverse walks back from the end, so index 0 holds the newest item. A count of
                // zero or less returns an empty list.
                return new List<TItem>(items.Reverse().Take(count));
            }
            return new List<TItem>();
        }

        // Retrieves the latest items for a given parent signature, newest first.
        public List<TItem> GetLastByParentSignature(string parentSignature, int totalRecords)
        {
            if (_detailStorageByParentSignature.ContainsKey(parentSignature))
            {
                // Retrieve last records (up to totalRecords).
                var items = _detailStorageByParentSignature[parentSignature].Values;
                int count = Math.Min(totalRecords, items.Count);
                return new List<TItem>(items.Reverse().Take(count));
            }
            return new List<TItem>();
        }

        // Gets the latest item by parent ID.
        public TItem GetLatestByParentId(string parentId)
        {
            if (_detailStorageByParentId.ContainsKey(parentId))
            {
                var items = _detailStorageByParentId[parentId];
                // Sorted ascending by CreatedAt, so the last entry is the newest. An existing key
                // always has at least one item.
                return items.Values[items.Count - 1];
            }
            return null;
        }

        // Gets the latest item by parent signature.
        public TItem GetLatestByParentSignature(string parentSignature)
        {
            if (_detailStorageByParentSignature.ContainsKey(parentSignature))
            {
                var items = _detailStorageByParentSignature[parentSignature];
                return items.Values[items.Count - 1];
            }
            return null;
        }
    }
}
