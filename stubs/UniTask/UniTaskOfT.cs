/* Stand-in for Cysharp.Threading.Tasks.UniTask<T>: a struct over a Task<T>. */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Cysharp.Threading.Tasks
{
    /// <summary>
    /// Can be awaited any number of times here, unlike UniTask, which allows a task only one await.
    /// </summary>
    [AsyncMethodBuilder(typeof(UniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        private readonly Task<T> _task;

        public UniTask(Task<T> task)
        {
            _task = task;
        }

        internal Task<T> AsTask() => _task ?? Task.FromResult(default(T));

        public TaskAwaiter<T> GetAwaiter() => AsTask().GetAwaiter();

        public UniTask<(bool IsCanceled, T Result)> SuppressCancellationThrow() =>
            new UniTask<(bool IsCanceled, T Result)>(Suppress(AsTask()));

        private static async Task<(bool IsCanceled, T Result)> Suppress(Task<T> task)
        {
            try
            {
                return (false, await task);
            }
            catch (OperationCanceledException)
            {
                return (true, default(T));
            }
        }

        public static implicit operator UniTask(UniTask<T> task) => new UniTask(task.AsTask());
    }
}
