/*
 * Config asset whose reference plays one of four clips, picked by distance from the listener.
 */
using UnityEngine;

namespace Code.Infrastructure.Audio
{
    [CreateAssetMenu(fileName = "AudioInfoLODed", menuName = "Configs/Audio/AudioInfoLODed")]
    public class AudioInfoLODedConfig: AudioInfoConfig
    {
        public AudioReferenceLODed reference;

        public override AudioReference Reference => reference;
    }
}
