/* Part of the UnityEngine stand-in: the single-threaded SynchronizationContext that EngineLoop pumps. */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace UnityEngine
{
    internal sealed class EngineSynchronizationContext : SynchronizationContext
    {
        private readonly ConcurrentQueue<(SendOrPostCallback, object)> _queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state) => _queue.Enqueue((d, state));

        internal void Pump()
        {
            // Callbacks posted while this loop runs are run in the same pump, unlike Unity, which
            // defers them to the next frame.
            while (_queue.TryDequeue(out var item))
            {
                try
                {
                    item.Item1(item.Item2);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal void Clear() => _queue.Clear();
    }
}
