/*
 * Creates and deletes the pool of one particle system.
 */
using UnityEngine;

namespace Code.Infrastructure.Particles
{
    public interface IParticlePoolManagerForFabric
    {
        void CreatePoolOfParticles(ParticleInfo particleInfoConfig, ParticleSystem particleSystemPrefab);
        void DeletePoolOfParticles(ParticlePartition partition, int id);
    }
}
