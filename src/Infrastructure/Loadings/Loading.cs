/*
 * Counts down outstanding work and raises a callback when the count reaches zero. The constructor
 * sets how many manual DoProgress calls are expected, and each attached process adds one step that
 * it finishes itself. FreezeTillDone lets callers await completion.
 */
using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Linq;
using UnityEngine;

namespace Code.Infrastructure.Loadings
{
    public class Loading
    {
        private int _progress;
        private Action _completed;
        private Action<Loading> _loadProgress;
        private CancellationTokenSource _cts;

        public bool Completed { get; private set; }

        /// <summary>
        /// Example: new Loading(2, done) with one AttachProcess gives MaxProgress 3; two DoProgress
        /// calls plus the process finishing bring the count to 0 and call done.
        /// </summary>
        public Loading(
            int externalMaxProgress,
            Action completed,
            Action<Loading> loadProgress = null)
        {
            _progress = externalMaxProgress;
            MaxProgress = externalMaxProgress;
            _completed = completed;
            _loadProgress = loadProgress;
        }

        public int CurrentProgress => _progress;
        public int MaxProgress { get; private set; }

        public void DoProgress()
        {
            _progress--;
            _loadProgress?.Invoke(this);

            // The check is for exactly zero, so completion fires once, on the step that reaches
            // zero.
            if (_progress == 0)
            {
                Completed = true;
                _completed?.Invoke();
                _cts?.Dispose();
                _cts = null;
            }
        }

        /// <summary>
        /// Cancellation is suppressed here, so an awaiting caller returns normally instead of
        /// getting an exception.
        /// </summary>
        public async UniTask FreezeTillDone()
        {
            if (_cts == null)
                _cts = new CancellationTokenSource();

            try
            {
                await UniTask
                    .WaitUntil(this, _ => Completed)
                    .AttachExternalCancellation(_cts.Token)
                    .SuppressCancellationThrow();
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
                throw;
            }
        }

        public Loading AttachProcess(Func<UniTask> process)
        {
            AddLoadProcess(process).Forget();
            return this;
        }

        /// <summary>
        /// Both counters go up before the await, so the step is counted before it can finish.
        /// </summary>
        public async UniTaskVoid AddLoadProcess(Func<UniTask> loader)
        {
            if (_cts == null)
                _cts = new CancellationTokenSource();

            MaxProgress++;
            _progress++;

            try
            {
                await loader.Invoke().AttachExternalCancellation(_cts.Token);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
                throw;
            }
            finally
            {
                // This runs even when the loader throws or is cancelled, so a failed process still
                // counts toward completion.
                DoProgress();
            }
        }
    }
}
