/*
 * Per-type audio settings asset loaded by label. AudioSourcePool keys these by sourceType and
 * applies spatialBlend to every source handed out.
 */
using Code.Infrastructure.Generators;
using UnityEngine;

namespace Code.Infrastructure.Audio
{
    [CreateAssetMenu(fileName = "AudioSourceSettings", menuName = "Configs/Audio/AudioSourceSettings")]   
    [Config(path: "Configs/Audio/AudioSourceSettings", true, false)]
    public class AudioSourceSettings : ScriptableObject
    {
        public float spatialBlend;
        public AudioSourceType sourceType;
    }
}
