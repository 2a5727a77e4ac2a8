/*
 * Value key combining a partition and an id; AudioService uses it to index the stored cancellation
 * sources of repeating playback. Equality and hash cover both fields, and the typed Equals avoids
 * boxing when the pair is a dictionary key.
 */
using System;

namespace Code.Infrastructure.Audio
{
    public struct AudioPartitionIdPair: IEquatable<AudioPartitionIdPair>
    {
        public AudioPartition AudioPartition;
        
        public int ID;

        public AudioPartitionIdPair(AudioPartition audioPartition, int id)
        {
            AudioPartition = audioPartition;
            ID = id;
        }

        public bool Equals(AudioPartitionIdPair other)
        {
            return AudioPartition == other.AudioPartition && ID == other.ID;
        }

        public override bool Equals(object obj)
        {
            return obj is AudioPartitionIdPair other && Equals(other);
        }
        
        public override int GetHashCode()
        {
            return System.HashCode.Combine((int)AudioPartition, ID);
        }
    }
}
