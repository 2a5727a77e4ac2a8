/* Stand-in for Cysharp.Threading.Tasks.UniTask: a struct over a Task (default = completed), with the frame-based waits. */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    [AsyncMethodBuilder(typeof(UniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        private readonly Task _task;

        public UniTask(Task task)
        {
            _task = task;
        }

        public static UniTask CompletedTask => default;

        public UniTaskStatus Status => AsTask().Status switch
        {
            TaskStatus.RanToCompletion => UniTaskStatus.Succeeded,
            TaskStatus.Faulted => UniTaskStatus.Faulted,
            TaskStatus.Canceled => UniTaskStatus.Canceled,
            _ => UniTaskStatus.Pending
        };

        internal Task AsTask() => _task ?? Task.CompletedTask;

        /// <summary>
        /// A Task backs this stub, so awaiting the same value twice works; UniTask allows only one
        /// await per instance.
        /// </summary>
        public TaskAwaiter GetAwaiter() => AsTask().GetAwaiter();

        public UniTask<bool> SuppressCancellationThrow() => new UniTask<bool>(Suppress(AsTask()));

        private static async Task<bool> Suppress(Task task)
        {
            try
            {
                await task;
                return false;
            }
            catch (OperationCanceledException)
            {
                return true;
            }
        }

        public static UniTask WhenAll(params UniTask[] tasks) =>
            new UniTask(Task.WhenAll(Array.ConvertAll(tasks, t => t.AsTask())));

        /// <summary>
        /// Yield waits for the next frame in this stub, while UniTask's Yield resumes at the next
        /// player-loop step, which can fall in the same frame.
        /// </summary>
        public static UniTask Yield() => NextFrame();

        public static UniTask NextFrame()
        {
            TaskCompletionSource source = new TaskCompletionSource();
            EngineLoop.Schedule(() => source.TrySetResult());
            return new UniTask(source.Task);
        }

        /// <summary>
        /// This stub's WaitUntil takes no cancellation token, unlike UniTask's WaitUntil.
        /// </summary>
        public static UniTask WaitUntil(Func<bool> predicate) =>
            new UniTask(Poll(predicate, () => true, CancellationToken.None));

        public static UniTask WaitUntil<T>(T state, Func<T, bool> predicate) => WaitUntil(() => predicate(state));

        public static UniTask WaitWhile(Func<bool> predicate) => WaitUntil(() => !predicate());

        public static UniTask<U> WaitUntilValueChanged<T, U>(T target, Func<T, U> monitorFunction,
            CancellationToken cancellationToken = default)
        {
            U initial = monitorFunction(target);
            U current = initial;
            return new UniTask<U>(Poll(() => !EqualityComparer<U>.Default.Equals(current = monitorFunction(target), initial),
                () => current, cancellationToken));
        }

        public static UniTask WaitUntilCanceled(CancellationToken cancellationToken)
        {
            TaskCompletionSource source = new TaskCompletionSource();
            cancellationToken.Register(() => source.TrySetResult());
            return new UniTask(source.Task);
        }

        private static Task<T> Poll<T>(Func<bool> done, Func<T> result, CancellationToken cancellationToken)
        {
            TaskCompletionSource<T> source = new TaskCompletionSource<T>();

            void Step()
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    source.TrySetCanceled(cancellationToken);
                    return;
                }

                try
                {
                    if (done())
                        source.TrySetResult(result());
                    else
                        EngineLoop.Schedule(Step);
                }
                catch (Exception exception)
                {
                    source.TrySetException(exception);
                }
            }

            Step();
            return source.Task;
        }
    }
}
