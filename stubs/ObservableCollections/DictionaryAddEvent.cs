/* Stand-in for ObservableCollections.DictionaryAddEvent: the key of one addition. */
namespace ObservableCollections
{
    public readonly struct DictionaryAddEvent<TKey, TValue>
    {
        public readonly TKey Key;

        public DictionaryAddEvent(TKey key)
        {
            Key = key;
        }
    }
}
