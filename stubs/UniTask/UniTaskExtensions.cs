/* Stand-in for Cysharp.Threading.Tasks.UniTaskExtensions: Forget, AsUniTask, AttachExternalCancellation. */
using System;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public static class UniTaskExtensions
    {
        public static void Forget(this UniTask task)
        {
            LogFault(task.AsTask());
        }

        public static UniTask AsUniTask(this Task task) => new UniTask(task);

        public static UniTask AttachExternalCancellation(this UniTask task, CancellationToken cancellationToken) =>
            new UniTask(task.AsTask().WaitAsync(cancellationToken));

        internal static void LogFault(Task task)
        {
            // Logs on whichever thread faulted the task, while UniTask by default posts such logs
            // to Unity's main thread.
            task.ContinueWith(t =>
                {
                    Exception exception = t.Exception.InnerException;
                    if (exception is not OperationCanceledException)
                        Debug.LogException(exception);
                }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously,
                TaskScheduler.Default);
        }
    }
}
