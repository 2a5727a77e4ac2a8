/* Stand-in for UniTask's Addressables support: ToUniTask() on an AsyncOperationHandle. */
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Cysharp.Threading.Tasks
{
    public static class AddressablesUniTaskExtensions
    {
        public static UniTask<T> ToUniTask<T>(this AsyncOperationHandle<T> handle) => new UniTask<T>(handle.Task);
    }
}
