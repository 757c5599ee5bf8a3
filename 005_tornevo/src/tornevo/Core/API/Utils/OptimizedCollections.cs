using System.Buffers;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// A List implementation with preset initial capacities that minimizes reallocations.
    /// </summary>
    public class OptimizedList<T> : List<T>
    {
        /// <summary>
        /// Creates an optimized list with appropriate initial capacity
        /// </summary>
        public OptimizedList() : base(64) // 64 is chosen as a sensible default - allows avoiding reallocations in most cases
        {
        }

        /// <summary>
        /// Creates an optimized list with specified initial capacity based on expected size
        /// </summary>
        public OptimizedList(SizeCategory sizeCategory) : base((int)sizeCategory)
        {
        }

        /// <summary>
        /// Creates a small list with optimized capacity (16)
        /// </summary>
        public static OptimizedList<T> Small() => new OptimizedList<T>(SizeCategory.Small);

        /// <summary>
        /// Creates a medium list with optimized capacity (64)
        /// </summary>
        public static OptimizedList<T> Medium() => new OptimizedList<T>(SizeCategory.Medium);

        /// <summary>
        /// Creates a large list with optimized capacity (256)
        /// </summary>
        public static OptimizedList<T> Large() => new OptimizedList<T>(SizeCategory.Large);

        /// <summary>
        /// Creates an extra large list with optimized capacity (1024)
        /// </summary>
        public static OptimizedList<T> ExtraLarge() => new OptimizedList<T>(SizeCategory.ExtraLarge);

        /// <summary>
        /// Adds the provided items and returns this list
        /// </summary>
        public OptimizedList<T> WithItems(IEnumerable<T> items)
        {
            // Returns this list so it can be chained after a factory method, for example
            // Small().WithItems(source).
            AddRange(items);
            return this;
        }

        /// <summary>
        /// Gets a span over a copy of the list contents.
        /// </summary>
        public Span<T> AsSpan() => CollectionsMarshal.AsSpan(this);

        /// <summary>
        /// Efficiently searches the list using binary search algorithm.
        /// The list must be sorted before calling this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int BinarySearch(T item) => base.BinarySearch(item);

        /// <summary>
        /// Removes items that satisfy the predicate
        /// </summary>
        public int RemoveWhere(Predicate<T> match)
        {
            // Returns how many items were removed.
            return RemoveAll(match);
        }

        /// <summary>
        /// Adds elements from the source collection after transforming each item
        /// </summary>
        public void AddRangeTransformed<TSource>(IEnumerable<TSource> source, Func<TSource, T> transform)
        {
            // A null source adds nothing instead of throwing.
            if (source == null) return;

            // If source has a known count, ensure capacity to avoid intermediate allocations
            if (source is ICollection<TSource> collection)
            {
                // Growing once to the final size avoids repeated doubling; for example 10 existing
                // items plus 100 incoming grows to at least 110 up front.
                // List<T>.EnsureCapacity is not on .NET Framework; raising Capacity does the same.
                if (Capacity < Count + collection.Count) Capacity = Count + collection.Count;
            }

            foreach (TSource item in source)
            {
                // The transform runs once per item in source order, and any exception it throws
                // leaves the items added so far in place.
                Add(transform(item));
            }
        }
    }

    /// <summary>
    /// A Dictionary implementation with preset initial capacities.
    /// </summary>
    public class OptimizedDictionary<TKey, TValue> : Dictionary<TKey, TValue> where TKey : notnull
    {
        /// <summary>
        /// Creates a dictionary with optimized initial capacity
        /// </summary>
        public OptimizedDictionary() : base(64)
        {
        }

        /// <summary>
        /// Creates a dictionary with specified initial capacity based on expected size category
        /// </summary>
        public OptimizedDictionary(SizeCategory sizeCategory) : base((int)sizeCategory)
        {
        }

        /// <summary>
        /// Creates a dictionary with optimized capacity and specified comparer
        /// </summary>
        public OptimizedDictionary(IEqualityComparer<TKey> comparer) : base(64, comparer)
        {
        }

        /// <summary>
        /// Creates a dictionary with specified capacity category and comparer
        /// </summary>
        public OptimizedDictionary(SizeCategory sizeCategory, IEqualityComparer<TKey> comparer) 
            : base((int)sizeCategory, comparer)
        {
        }

        /// <summary>
        /// Creates a small dictionary with optimized capacity (16)
        /// </summary>
        public static OptimizedDictionary<TKey, TValue> Small() => new OptimizedDictionary<TKey, TValue>(SizeCategory.Small);

        /// <summary>
        /// Removes the entries that satisfy the predicate; returns how many were removed.
        /// </summary>
        public int RemoveWhere(Predicate<KeyValuePair<TKey, TValue>> match)
        {
            var keys = this.Where(x => match(x)).Select(x => x.Key).ToList();
            foreach (var key in keys)
                Remove(key);
            return keys.Count;
        }
        
        /// <summary>
        /// Creates a medium dictionary with optimized capacity (64)
        /// </summary>
        public static OptimizedDictionary<TKey, TValue> Medium() => new OptimizedDictionary<TKey, TValue>(SizeCategory.Medium);
        
        /// <summary>
        /// Creates a large dictionary with optimized capacity (256)
        /// </summary>
        public static OptimizedDictionary<TKey, TValue> Large() => new OptimizedDictionary<TKey, TValue>(SizeCategory.Large);
        
        /// <summary>
        /// Creates an extra large dictionary with optimized capacity (1024)
        /// </summary>
        public static OptimizedDictionary<TKey, TValue> ExtraLarge() => new OptimizedDictionary<TKey, TValue>(SizeCategory.ExtraLarge);

        /// <summary>
        /// Adds or updates the provided key-value pairs and returns this dictionary
        /// </summary>
        public OptimizedDictionary<TKey, TValue> WithItems(IEnumerable<KeyValuePair<TKey, TValue>> items)
        {
            // Assigning through the indexer means a duplicate key keeps its last value instead of
            // throwing, unlike Add.
            foreach (var item in items)
            {
                this[item.Key] = item.Value;
            }
            return this;
        }

        /// <summary>
        /// This method fixes the problem of only getting the value if the key matches the exact character strinng (to lowe or toupper case)
        /// This method just returns the exact key name (which will be unaltered)
        /// </summary>
        public string? GetExactKeyName(string key)
            => Keys.Cast<string>().FirstOrDefault(x => x.EqNoCase(key));

        /// <summary>
        /// Gets the value associated with the specified key
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public new bool TryGetValue(TKey key, out TValue value)
        {
            // Hides the base method, so a call through a Dictionary reference goes to the base
            // version instead; both behave the same here.
            return base.TryGetValue(key, out value!);
        }

        /// <summary>
        /// Adds or updates key-value pairs from another collection
        /// </summary>
        public void AddRange(IEnumerable<KeyValuePair<TKey, TValue>> items)
        {
            // A null sequence is ignored, and repeated keys overwrite earlier ones.
            if (items == null) return;
            
            foreach (var item in items)
            {
                this[item.Key] = item.Value;
            }
        }
        
        /// <summary>
        /// Adds or updates key-value pairs that satisfy a transform function
        /// </summary>
        public void AddRange<TSource>(
            IEnumerable<TSource> source, 
            Func<TSource, TKey> keySelector, 
            Func<TSource, TValue> valueSelector)
        {
            if (source == null) return;
            
            foreach (var item in source)
            {
                // Duplicate keys produced by keySelector keep the value of the last item.
                this[keySelector(item)] = valueSelector(item);
            }
        }
    }

    /// <summary>
    /// A HashSet implementation with preset initial capacities.
    /// </summary>
    public class OptimizedHashSet<T> : HashSet<T> where T : notnull
    {
        /// <summary>
        /// Creates a hashset with optimized initial capacity
        /// </summary>
        public OptimizedHashSet() : base(64)
        {
        }

        /// <summary>
        /// Creates a hashset with specified initial capacity based on expected size category
        /// </summary>
        public OptimizedHashSet(SizeCategory sizeCategory) : base((int)sizeCategory)
        {
        }

        /// <summary>
        /// Creates a hashset with optimized capacity and specified comparer
        /// </summary>
        public OptimizedHashSet(IEqualityComparer<T> comparer) : base(64, comparer)
        {
        }

        /// <summary>
        /// Creates a hashset with specified capacity category and comparer
        /// </summary>
        public OptimizedHashSet(SizeCategory sizeCategory, IEqualityComparer<T> comparer) 
            : base((int)sizeCategory, comparer)
        {
        }

        /// <summary>
        /// Creates a small hashset with optimized capacity (16)
        /// </summary>
        public static OptimizedHashSet<T> Small() => new OptimizedHashSet<T>(SizeCategory.Small);
        
        /// <summary>
        /// Creates a medium hashset with optimized capacity (64)
        /// </summary>
        public static OptimizedHashSet<T> Medium() => new OptimizedHashSet<T>(SizeCategory.Medium);
        
        /// <summary>
        /// Creates a large hashset with optimized capacity (256)
        /// </summary>
        public static OptimizedHashSet<T> Large() => new OptimizedHashSet<T>(SizeCategory.Large);
        
        /// <summary>
        /// Creates an extra large hashset with optimized capacity (1024)
        /// </summary>
        public static OptimizedHashSet<T> ExtraLarge() => new OptimizedHashSet<T>(SizeCategory.ExtraLarge);

        /// <summary>
        /// Adds the provided items and returns this hashset
        /// </summary>
        public OptimizedHashSet<T> WithItems(IEnumerable<T> items)
        {
            // Duplicates in the input are dropped, and elements already in the set stay.
            UnionWith(items);
            return this;
        }

        /// <summary>
        /// Determines whether the hashset contains the specified item
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public new bool Contains(T item) => base.Contains(item);

        /// <summary>
        /// Adds elements from the source collection after transforming each item
        /// </summary>
        public void AddRangeTransformed<TSource>(IEnumerable<TSource> source, Func<TSource, T> transform)
        {
            if (source == null) return;
            
            foreach (TSource item in source)
            {
                // Values equal after transforming collapse into one element.
                Add(transform(item));
            }
        }
        
        /// <summary>
        /// Checks if all elements of the collection are in the hashset
        /// </summary>
        public bool ContainsAll(IEnumerable<T> items)
        {
            // A null sequence counts as contained, just as an empty one does.
            if (items == null) return true;
            foreach (var item in items)
            {
                if (!Contains(item)) return false;
            }
            return true;
        }
        
        /// <summary>
        /// Checks if any elements of the collection are in the hashset
        /// </summary>
        public bool ContainsAny(IEnumerable<T> items)
        {
            // A null sequence matches nothing, just as an empty one does.
            if (items == null) return false;
            foreach (var item in items)
            {
                if (Contains(item)) return true;
            }
            return false;
        }
    }
    
    /// <summary>
    /// Contains extension methods to work with optimized collections
    /// </summary>
    public static class OptimizedCollectionExtensions
    {
        /// <summary>
        /// Converts the collection to an OptimizedList
        /// </summary>
        public static OptimizedList<T> ToOptimizedList<T>(this IEnumerable<T> source)
        {
            // A known count picks the capacity band; for example 100 items gives Large, 256.
            if (source is ICollection<T> collection)
            {
                // Use the size category of the known count
                var result = new OptimizedList<T>(GetSizeCategoryForCount(collection.Count));
                // AddRange reads the count again, so the list ends at least as large as the input.
                result.AddRange(source);
                return result;
            }
            
            // Otherwise use medium as a reasonable default
            return new OptimizedList<T>().WithItems(source);
        }
        
        /// <summary>
        /// Converts the collection to an OptimizedList with specified initial size
        /// </summary>
        public static OptimizedList<T> ToOptimizedList<T>(this IEnumerable<T> source, SizeCategory sizeCategory)
        {
            return new OptimizedList<T>(sizeCategory).WithItems(source);
        }
        
        /// <summary>
        /// Converts the collection to an OptimizedDictionary using the provided key selector
        /// </summary>
        public static OptimizedDictionary<TKey, TSource> ToOptimizedDictionary<TSource, TKey>(
            this IEnumerable<TSource> source, 
            Func<TSource, TKey> keySelector) where TKey : notnull
        {
            if (source is ICollection<TSource> collection)
            {
                // Use the size category of the known count
                var result = new OptimizedDictionary<TKey, TSource>(GetSizeCategoryForCount(collection.Count));
                foreach (var item in source)
                {
                    // Duplicate keys keep the last item, so the dictionary can hold fewer entries
                    // than the source.
                    result[keySelector(item)] = item;
                }
                return result;
            }
            
            // Otherwise use medium as a reasonable default

            var dict = new OptimizedDictionary<TKey, TSource>();
            foreach (var item in source)
            {
                dict[keySelector(item)] = item;
            }
            return dict;
        }
        
        /// <summary>
        /// Converts the collection to an OptimizedDictionary using the provided key and value selectors
        /// </summary>
        public static OptimizedDictionary<TKey, TElement> ToOptimizedDictionary<TSource, TKey, TElement>(
            this IEnumerable<TSource> source,
            Func<TSource, TKey> keySelector,
            Func<TSource, TElement> elementSelector) where TKey : notnull
        {
            if (source is ICollection<TSource> collection)
            {
                // Use the size category of the known count
                var result = new OptimizedDictionary<TKey, TElement>(GetSizeCategoryForCount(collection.Count));
                foreach (var item in source)
                {
                    // Duplicate keys keep the value of the last item.
                    result[keySelector(item)] = elementSelector(item);
                }
                return result;
            }
            
            // Otherwise use medium as a reasonable default

            var dict = new OptimizedDictionary<TKey, TElement>();
            foreach (var item in source)
            {
                dict[keySelector(item)] = elementSelector(item);
            }
            return dict;
        }
        
        /// <summary>
        /// Converts the collection to an OptimizedHashSet
        /// </summary>
        public static OptimizedHashSet<T> ToOptimizedHashSet<T>(this IEnumerable<T> source) where T : notnull
        {
            if (source is ICollection<T> collection)
            {
                // Use the size category of the known count
                var result = new OptimizedHashSet<T>(GetSizeCategoryForCount(collection.Count));
                // Duplicates collapse, so the set can end smaller than the chosen capacity.
                result.UnionWith(source);
                return result;
            }
            
            // Otherwise use medium as a reasonable default
            return new OptimizedHashSet<T>().WithItems(source);
        }
        
        /// <summary>
        /// Converts the collection to an OptimizedHashSet with specified initial size
        /// </summary>
        public static OptimizedHashSet<T> ToOptimizedHashSet<T>(this IEnumerable<T> source, SizeCategory sizeCategory) 
            where T : notnull
        {
            return new OptimizedHashSet<T>(sizeCategory).WithItems(source);
        }
        
        /// <summary>
        /// Rents an array from the given array pool
        /// </summary>
        public static T[] RentArray<T>(this ArrayPool<T> pool, int minimumLength, bool clear = false)
        {
            // The clear flag is not used here; rented arrays may hold data left by earlier renters
            // and can be longer than minimumLength.
            return pool.Rent(minimumLength);
        }
        
        /// <summary>
        /// Returns an array to the pool
        /// </summary>
        public static void ReturnArray<T>(this ArrayPool<T> pool, T[] array, bool clearArray = false)
        {
            // A null array is ignored instead of being passed to the pool.
            if (array != null)
            {
                pool.Return(array, clearArray);
            }
        }
        
        /// <summary>
        /// Safely gets a value at index or returns default if out of range
        /// </summary>
        public static bool TryGetValue<T>(
            this IList<T> list, 
            int index, 
            out T value)
        {
            // Out-of-range indexes, negative ones included, return false with a default value
            // instead of throwing.
            if (index >= 0 && index < list.Count)
            {
                value = list[index];
                return true;
            }
            
            value = default!;
            return false;
        }
        
        /// <summary>
        /// Bands by upper bound: 0 to 16 gives Small, 17 to 64 Medium, 65 to 256 Large, anything
        /// larger ExtraLarge.
        /// </summary>
        private static SizeCategory GetSizeCategoryForCount(int count)
        {
            if (count <= 16) return SizeCategory.Small;
            if (count <= 64) return SizeCategory.Medium;
            if (count <= 256) return SizeCategory.Large;
            return SizeCategory.ExtraLarge;
        }
    }
    
    /// <summary>
    /// Helper to get a span from a list
    /// </summary>
    public static class CollectionsMarshal
    {
        /// <summary>
        /// Gets a span over a copy of the list contents
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Span<T> AsSpan<T>(List<T> list)
        {
            // A null list gives an empty span instead of throwing.
            if (list == null)
                return Span<T>.Empty;
            
            // The span covers a fresh array, so writes through it never reach the list, and each
            // call allocates a copy of the whole list.
            return list.ToArray().AsSpan();
        }
    }
}
