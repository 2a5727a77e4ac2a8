/* Stand-in for the Addressables operation behind a handle: its result source and whether it was released. */
using System.Threading.Tasks;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    internal abstract class Operation
    {
        internal bool Released;

        internal abstract object Value { get; }
    }

    internal sealed class Operation<TObject> : Operation
    {
        internal readonly TaskCompletionSource<TObject> Source = new TaskCompletionSource<TObject>();

        internal override object Value => Source.Task.IsCompletedSuccessfully ? Source.Task.Result : null;
    }
}
