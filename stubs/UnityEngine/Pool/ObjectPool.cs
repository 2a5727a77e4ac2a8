/* Stand-in for UnityEngine.Pool.ObjectPool<T> (engine): a stack of inactive items, created on demand, capped at maxSize. */
using System;
using System.Collections.Generic;

namespace UnityEngine.Pool
{
    public class ObjectPool<T> : IObjectPool<T> where T : class
    {
        private readonly Stack<T> _inactive;
        private readonly Func<T> _createFunc;
        private readonly Action<T> _actionOnRelease;
        private readonly Action<T> _actionOnDestroy;
        private readonly int _maxSize;

        /// <summary>
        /// There is no actionOnGet here, so the second argument is actionOnRelease, unlike Unity's
        /// constructor.
        /// </summary>
        public ObjectPool(Func<T> createFunc, Action<T> actionOnRelease = null,
            Action<T> actionOnDestroy = null, bool collectionCheck = true, int defaultCapacity = 10, int maxSize = 10000)
        {
            _inactive = new Stack<T>(defaultCapacity);
            _createFunc = createFunc;
            _actionOnRelease = actionOnRelease;
            _actionOnDestroy = actionOnDestroy;
            _maxSize = maxSize;
        }

        public T Get()
        {
            return _inactive.Count > 0 ? _inactive.Pop() : _createFunc();
        }

        public void Release(T element)
        {
            // Checks even when collectionCheck is false; Unity checks only when it is true.
            if (_inactive.Contains(element))
                throw new InvalidOperationException("Trying to release an object that has already been released to the pool.");
            _actionOnRelease?.Invoke(element);
            if (_inactive.Count < _maxSize)
                _inactive.Push(element);
            else
                _actionOnDestroy?.Invoke(element);
        }

        public void Clear()
        {
            while (_inactive.Count > 0)
                _actionOnDestroy?.Invoke(_inactive.Pop());
        }
    }
}
