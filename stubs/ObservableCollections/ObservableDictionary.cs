/* Stand-in for ObservableCollections.ObservableDictionary: a dictionary that reports additions. */
using System.Collections.Generic;
using R3;

namespace ObservableCollections
{
    public class ObservableDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _items = new Dictionary<TKey, TValue>();

        internal Subject<DictionaryAddEvent<TKey, TValue>> Added { get; } = new Subject<DictionaryAddEvent<TKey, TValue>>();

        public TValue this[TKey key] => _items[key];

        public void Add(TKey key, TValue value)
        {
            _items.Add(key, value);
            Added.OnNext(new DictionaryAddEvent<TKey, TValue>(key));
        }

        /// <summary>
        /// Removing a key raises no event in this stub, unlike ObservableCollections, which reports
        /// removals.
        /// </summary>
        public bool Remove(TKey key) => _items.Remove(key);
    }
}
