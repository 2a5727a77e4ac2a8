/* Stand-in for LitMotion.MotionHandle: a running linear motion advanced by Time.deltaTime once a frame,
   with ToUniTask from LitMotion's UniTask extensions. */
using System;
using System.Threading;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using LitMotion.Adapters;
using UnityEngine;

namespace LitMotion
{
    /// <summary>
    /// A class here, unlike LitMotion, where MotionHandle is a struct, so a default handle here is
    /// null.
    /// </summary>
    public sealed class MotionHandle
    {
        private readonly float _from;
        private readonly float _to;
        private readonly float _duration;
        private readonly Action<float> _action;
        private readonly Action _onComplete;
        private readonly Action _onCancel;
        private readonly TaskCompletionSource _done = new TaskCompletionSource();
        private float _elapsed;

        internal MotionHandle(float from, float to, float duration, Action<float> action, Action onComplete, Action onCancel)
        {
            _from = from;
            _to = to;
            _duration = duration;
            _action = action;
            _onComplete = onComplete;
            _onCancel = onCancel;
            EngineLoop.Schedule(Step);
        }

        public UniTask ToUniTask(CancellationToken cancellationToken = default)
        {
            cancellationToken.Register(() =>
            {
                if (_done.Task.IsCompleted)
                    return;
                _onCancel?.Invoke();
                _done.TrySetCanceled(cancellationToken);
            });
            return new UniTask(_done.Task);
        }

        private void Step()
        {
            if (_done.Task.IsCompleted)
                return;
            _elapsed += Time.deltaTime;
            float t = _duration > 0f ? Math.Min(_elapsed / _duration, 1f) : 1f;
            _action(FloatMotionAdapter.Evaluate(_from, _to, t));
            if (t < 1f)
            {
                EngineLoop.Schedule(Step);
                return;
            }
            _onComplete?.Invoke();
            _done.TrySetResult();
        }
    }
}
