/*
 * A list wrapper with a cursor, Index, that wraps around: moving past the last item goes to the
 * first, and moving before the first goes to the last. Adding items moves the cursor to the newest
 * one, and Current reads the item under it. The list passed to the constructor or to Set is stored
 * by reference, so later outside changes to it show through.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace tornevo.Core.API.Utils
{
    public class NavList<T> : IEnumerable<T>
    {
        List<T> list { get; set; }
        public int Index { get; private set; }

        public NavList() : this(null)
        {

        }
        public NavList(List<T> list = null)
        {
            Set(list);
        }

        /// <summary>
        /// A null list is replaced by a new empty one, and the cursor is reset to 0 in every case.
        /// </summary>
        internal void Set(List<T> list = null)
        {
            if (list != null)
                this.list = list;
            else
                this.list = new List<T>();

            Index = FirstIndex;
        }

        int LastIndex { get => list.Count - 1; }
        int FirstIndex { get => 0; }

        public T Current { get => Get(Index); }
        public int Count => ((ICollection<T>)list).Count;

        public bool IsReadOnly => ((ICollection<T>)list).IsReadOnly;

        public T this[int index] { get => ((IList<T>)list)[index]; set => ((IList<T>)list)[index] = value; }

        public int Next() => MoveAt(GetIndex(Index + 1));
        public int Previous() => MoveAt(GetIndex(Index - 1));
        public int MoveAt(int index) => Index = GetIndex(index);

        /// <summary>
        /// Wraps a single step past either end. Example with 3 items: 3 becomes 0 and -1 becomes 2.
        /// Any other out-of-range value also becomes 0 or the last index.
        /// </summary>
        int GetIndex(int index)
        {
            if (index > LastIndex) index = FirstIndex;
            else if (index < FirstIndex) index = LastIndex;

            return index;
        }

        public T Get(int? index = null)
        {
            var loadindex = index ?? Index;
            // An index that GetIndex would wrap is outside 0..last, so Get throws instead of
            // wrapping.
            if (GetIndex(loadindex) != loadindex)
                throw new IndexOutOfRangeException("Index is out of range");

            return list[loadindex];
        }

        public IEnumerator<T> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Add(T item)
        {
            ((ICollection<T>)list).Add(item);
            Index = LastIndex;
        }

        public T Add()
        {
            ((ICollection<T>)list).Add(CreateInstance());

            Index = LastIndex;
            return Get();
        }

        public void Clear()
        {
            ((ICollection<T>)list).Clear();
            // The list is empty at this point, so LastIndex is -1 and the cursor is left at -1.
            Index = LastIndex;
        }

        public void Add(IEnumerable<T> items)
        {
            list.AddRange(items);
            Index = LastIndex;
        }

        internal bool IsAtEnd() => Index == LastIndex;
        internal bool IsAtBegin() => Index == FirstIndex;

        /// <summary>
        /// Types without a public parameterless constructor get default(T), which is null for
        /// reference types. Add() then appends that value.
        /// </summary>
        public T CreateInstance()
        {
            if (HasParameterlessConstructor())
            {
                return Activator.CreateInstance<T>();
            }
            else
            {
                // If the type doesn't have a parameterless constructor, return the default value
                return default(T);
            }
        }

        private bool HasParameterlessConstructor()
        {
            // Check if the type has a public parameterless constructor
            return typeof(T).GetConstructor(Type.EmptyTypes) != null;
        }

        internal void MoveAtEnd() => MoveAt(LastIndex);
        internal void MoveAtBegin() => MoveAt(FirstIndex);
    }
}
