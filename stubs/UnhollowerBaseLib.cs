// Stand-in for UnhollowerBaseLib's array wrapper around IL2CPP arrays: here it wraps a plain array.
using System.Collections;
using System.Collections.Generic;

namespace UnhollowerBaseLib
{
    public class Il2CppReferenceArray<T> : IEnumerable<T>
    {
        private readonly T[] items;

        public Il2CppReferenceArray(T[] items) => this.items = items;

        public int Count => items.Length;
        public int Length => items.Length;
        public T this[int index] => items[index];

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>) items).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
