/* Stand-in for UnityEngine.AudioSource (engine): plays placeholder clips, isPlaying for the clip's length in frame time. */
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioResource _resource;
        [SerializeField] private AudioMixerGroup _outputAudioMixerGroup;
        [SerializeField] private float _spatialBlend;
        private float _playingUntil = float.NegativeInfinity;

        public AudioResource resource
        {
            get => _resource;
            set => _resource = value;
        }

        public AudioMixerGroup outputAudioMixerGroup
        {
            get => _outputAudioMixerGroup;
            set => _outputAudioMixerGroup = value;
        }

        public float spatialBlend
        {
            get => _spatialBlend;
            set => _spatialBlend = value;
        }

        public bool isPlaying => Time.time < _playingUntil;

        /// <summary>
        /// Only an AudioClip resource counts and enabled is not checked; Unity also plays other
        /// resources and refuses to play a disabled source.
        /// </summary>
        public void Play()
        {
            AudioClip clip = _resource as AudioClip;
            _playingUntil = clip ? Time.time + clip.length : float.NegativeInfinity;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip)
                _playingUntil = Mathf.Max(_playingUntil, Time.time + clip.length);
        }

        public void Stop()
        {
            _playingUntil = float.NegativeInfinity;
        }
    }
}
