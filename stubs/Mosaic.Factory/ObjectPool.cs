// Stand-in for the Mosaic.Factory package: the object pool that AudioEmitterPool uses, written from
// its calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Mosaic.Factory.Runtime.Abstractions;

namespace Mosaic.Factory.Runtime.Abstractions
{
    public interface IObjectPool<T>
    {
        T Get();
        void Release(T element);
        /// <summary>
        /// Creates objects straight into the pool.
        /// </summary>
        void Populate(int count);
        void Dispose();
    }
}

namespace Mosaic.Factory.Runtime.Pools
{
    /// <summary>
    /// Keeps released objects for reuse, at most maxSize of them; a release past that destroys
    /// the object.
    /// </summary>
    public class ObjectPool<T> : IObjectPool<T> where T : class
    {
        private readonly Stack<T> _inactive;
        private readonly Func<T> _createFunc;
        private readonly Action<T> _actionOnGet;
        private readonly Action<T> _actionOnRelease;
        private readonly Action<T> _actionOnDestroy;
        private readonly bool _collectionCheck;
        private readonly int _maxSize;

        public ObjectPool(Func<T> createFunc, Action<T> actionOnGet = null, Action<T> actionOnRelease = null,
            Action<T> actionOnDestroy = null, bool collectionCheck = true, int defaultCapacity = 10, int maxSize = 10000)
        {
            _createFunc = createFunc;
            _actionOnGet = actionOnGet;
            _actionOnRelease = actionOnRelease;
            _actionOnDestroy = actionOnDestroy;
            _collectionCheck = collectionCheck;
            _maxSize = maxSize;
            _inactive = new Stack<T>(defaultCapacity);
        }

        public T Get()
        {
            var element = _inactive.Count > 0 ? _inactive.Pop() : _createFunc();
            _actionOnGet?.Invoke(element);
            return element;
        }

        public void Release(T element)
        {
            if (_collectionCheck && _inactive.Any(inactive => ReferenceEquals(inactive, element)))
                throw new InvalidOperationException("Trying to release an object that has already been released to the pool.");

            _actionOnRelease?.Invoke(element);
            if (_inactive.Count < _maxSize)
                _inactive.Push(element);
            else
                _actionOnDestroy?.Invoke(element);
        }

        public void Populate(int count)
        {
            for (var i = 0; i < count; i++)
                _inactive.Push(_createFunc());
        }

        public void Dispose()
        {
            while (_inactive.Count > 0)
                _actionOnDestroy?.Invoke(_inactive.Pop());
        }
    }
}
