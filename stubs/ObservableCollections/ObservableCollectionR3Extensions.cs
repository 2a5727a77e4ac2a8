/* Stand-in for ObservableCollections.ObservableCollectionR3Extensions: additions as an R3 Observable. */
using R3;

namespace ObservableCollections
{
    public static class ObservableCollectionR3Extensions
    {
        public static Observable<DictionaryAddEvent<TKey, TValue>> ObserveDictionaryAdd<TKey, TValue>(
            this ObservableDictionary<TKey, TValue> source) => source.Added;
    }
}
