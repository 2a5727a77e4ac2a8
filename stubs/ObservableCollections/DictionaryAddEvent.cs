/* Stand-in for ObservableCollections.DictionaryAddEvent: the key and value of one addition. */
namespace ObservableCollections
{
    public readonly struct DictionaryAddEvent<TKey, TValue>
    {
        public readonly TKey Key;
        public readonly TValue Value;

        public DictionaryAddEvent(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }
    }
}
