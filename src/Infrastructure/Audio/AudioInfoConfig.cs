using Code.Infrastructure.Generators;
using UnityEngine;

namespace Code.Infrastructure.Audio
{
    /// Info about audio in game. Contains Info about clip and metadata
    [Config("Configs/Audio/AudioInfo", true, true)]
    public abstract class AudioInfoConfig: ScriptableObject
    {
        public AudioPartition GroupPartition;
        public int id;

        // Reference Should be implemented in child class
        public abstract AudioReference Reference { get; }
    }
}
