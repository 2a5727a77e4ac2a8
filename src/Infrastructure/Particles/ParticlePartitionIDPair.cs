/*
 * Value key that pairs a particle partition with an id. It compares through IEquatable without
 * boxing and has a matching hash, so it works as a dictionary key; ParticleInfo carries one as
 * PartitionIDPair.
 */
using System;

namespace Code.Infrastructure.Particles
{
    [Serializable]
    public struct ParticlePartitionIDPair : IEquatable<ParticlePartitionIDPair>
    {
        public ParticlePartition ParticlePartition;
        public int ID;
            
        public ParticlePartitionIDPair(ParticlePartition particlePartition, int id)
        {
            ParticlePartition = particlePartition;
            ID = id;
        }


        public bool Equals(ParticlePartitionIDPair other)
        {
            return ParticlePartition == other.ParticlePartition && ID == other.ID;
        }

        public override bool Equals(object obj)
        {
            return obj is ParticlePartitionIDPair other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine((int)ParticlePartition, ID);
        }
    }
}
