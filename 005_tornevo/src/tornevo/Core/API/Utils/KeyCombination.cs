/*
 * Pairs an enum value with a key string and an internal-use flag. The description is read from the
 * enum value through GetAttrDesc once, at construction.
 */
using System;

namespace tornevo.Core.API.Utils
{
    public class KeyCombination<T>  where T : struct, Enum
    {
        public KeyCombination(T name, string keys, bool internaluse)
        {
            Description = name.GetAttrDesc();
            Name = name;
            Keys = keys;
            Internaluse = internaluse;
        }

        public string Description { get; init; }
        public T Name { get; }
        public string Keys { get; init; }
        public bool Internaluse { get; }
    }
}
