/*
 * Config asset exposing a single-clip reference, which AudioService plays without LOD or
 * randomness.
 */
using UnityEngine;

namespace Code.Infrastructure.Audio
{
    [CreateAssetMenu(fileName = "AudioInfoSingle", menuName = "Configs/Audio/AudioInfoSingle")]
    public class AudioInfoSingleConfig: AudioInfoConfig
    {
        public AudioReferenceSingle reference;

        public override AudioReference Reference => reference;
    }
}
