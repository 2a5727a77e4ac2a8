/* Stand-in for the namespace Cysharp.Threading.Tasks.Linq (UniTask's async LINQ): game code imports it but
   calls none of it, so the namespace only needs to exist. */
namespace Cysharp.Threading.Tasks.Linq
{
    internal static class UniTaskAsyncEnumerable
    {
    }
}
