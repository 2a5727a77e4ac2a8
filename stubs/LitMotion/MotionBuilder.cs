/* Stand-in for LitMotion.MotionBuilder: a float motion's callbacks; Bind starts it. */
using System;

namespace LitMotion
{
    public struct MotionBuilder
    {
        private readonly float _from;
        private readonly float _to;
        private readonly float _duration;
        private Action _onComplete;
        private Action _onCancel;

        internal MotionBuilder(float from, float to, float duration)
        {
            _from = from;
            _to = to;
            _duration = duration;
            _onComplete = null;
            _onCancel = null;
        }

        public MotionBuilder WithOnComplete(Action callback)
        {
            _onComplete = callback;
            return this;
        }

        public MotionBuilder WithOnCancel(Action callback)
        {
            _onCancel = callback;
            return this;
        }

        /// <summary>
        /// A builder here can Bind again and start a second motion, unlike LitMotion, which throws
        /// once a builder has been bound.
        /// </summary>
        public MotionHandle Bind(Action<float> action) =>
            new MotionHandle(_from, _to, _duration, action, _onComplete, _onCancel);
    }
}
