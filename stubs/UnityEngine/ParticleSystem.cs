/* Stand-in for UnityEngine.ParticleSystem (engine): particles that live for a lifetime in frame time, no rendering. */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private static readonly ConditionalWeakTable<ParticleSystem, List<float>> DeathTimes =
            new ConditionalWeakTable<ParticleSystem, List<float>>();

        [SerializeField] private float _lifetime = 1f;
        private bool _playing;
        private int _lastEmitFrame;

        public int particleCount
        {
            get
            {
                return Advance().Count;
            }
        }

        public void Emit(int count)
        {
            List<float> deaths = Advance();
            for (int i = 0; i < count; i++)
                deaths.Add(Time.time + _lifetime);
        }

        public void Play()
        {
            if (_playing)
                return;
            Advance();
            _playing = true;
            _lastEmitFrame = Time.frameCount - 1;
            Advance();
        }

        public void Stop()
        {
            Advance();
            _playing = false;
        }

        private List<float> Advance()
        {
            List<float> deaths = DeathTimes.GetValue(this, _ => new List<float>());
            if (_playing)
            {
                // While playing, one particle is added per elapsed frame, rather than following an
                // emission rate as in Unity.
                for (int frame = _lastEmitFrame + 1; frame <= Time.frameCount; frame++)
                    deaths.Add(Time.time - (Time.frameCount - frame) * Time.deltaTime + _lifetime);
                _lastEmitFrame = Time.frameCount;
            }
            deaths.RemoveAll(death => death <= Time.time);
            return deaths;
        }
    }
}
