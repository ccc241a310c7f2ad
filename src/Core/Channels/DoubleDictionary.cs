/*
 * A two-way map that keeps a forward and a backward dictionary in step, so a pair can be looked up
 * or removed from either side. TryAdd refuses a pair when either side is already a key. When T and
 * U are the same type, the paired overloads have the same signature and calls to them become
 * ambiguous.
 */
using System.Collections.Generic;

namespace Mosaic.Audios.Runtime.Core.Channels
{
    public class DoubleDictionary<T, U>
    {
        private Dictionary<T, U> _forward = new();
        private Dictionary<U, T> _backward = new();

        public bool TryGetValue(U item, out T result)
        {
            return _backward.TryGetValue(item, out result);
        }

        public bool TryGetValue(T item, out U result)
        {
            return _forward.TryGetValue(item, out result);
        }

        public bool TryAdd(T item, U value)
        {
            if (!_forward.TryAdd(item, value))
                return false;

            if (!_backward.TryAdd(value, item))
            {
                // Rolls back the forward insert so the two dictionaries never hold different
                // pairs.
                _forward.Remove(item);
                return false;
            }

            return true;
        }

        public bool TryRemove(U item)
        {
            // Finds the partner key first so that both directions are removed together.
            if (!TryGetValue(item, out T key))
                return false;
            
            _backward.Remove(item);
            _forward.Remove(key);
            return true;
        }

        public bool TryRemove(T item)
        {
            if (!TryGetValue(item, out U key))
                return false;
            
            _forward.Remove(item);
            _backward.Remove(key);
            return true;
        }
    }
}
