/*
 * Config asset whose reference holds several clips, one of which is picked at random per play.
 */
using UnityEngine;

namespace Code.Infrastructure.Audio
{
    [CreateAssetMenu(fileName = "AudioInfoRandom", menuName = "Configs/Audio/AudioInfoRandom")]
    public class AudioInfoRandomConfig: AudioInfoConfig
    {
        public AudioReferenceRandom reference;

        public override AudioReference Reference => reference;
    }
}
