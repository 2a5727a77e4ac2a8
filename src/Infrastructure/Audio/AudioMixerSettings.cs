/*
 * Holds the AudioMixer asset that AudioService loads and searches for its Master, SFX, Music and
 * UIFX groups.
 */
using Code.Infrastructure.Generators;
using UnityEngine;
using UnityEngine.Audio;

namespace Code.Infrastructure.Audio
{
    [Config("Configs/Audio/AudioMixer", false, false)]
    [CreateAssetMenu(fileName = "AudioMixerSettings", menuName = "Configs/Audio/AudioMixer")]
    public class AudioMixerSettings : ScriptableObject
    {
        public AudioMixer mixerAsset;
    }
}
