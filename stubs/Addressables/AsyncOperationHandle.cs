/* Stand-in for UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationHandle<T> (Addressables):
   a handle on an operation that completes on a later frame; awaitable, valid until released. */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public struct AsyncOperationHandle<TObject>
    {
        private readonly Operation<TObject> _operation;

        internal AsyncOperationHandle(Operation<TObject> operation)
        {
            _operation = operation;
        }

        public Task<TObject> Task => _operation.Source.Task;

        public TObject Result => _operation.Source.Task.IsCompletedSuccessfully ? _operation.Source.Task.Result : default;

        public bool IsValid() => _operation != null && !_operation.Released;

        public void Release() => AddressableAssets.Addressables.Release(this);

        public TaskAwaiter<TObject> GetAwaiter() => Task.GetAwaiter();

        internal Operation<TObject> Operation => _operation;
    }
}
