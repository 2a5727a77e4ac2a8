/*
 * Keeps particle pools by partition and id, letting services borrow and return pooled systems.
 * Pools are created per ParticleInfo entry and can be deleted one by one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Code.Infrastructure.Particles
{
    public class ParticlePoolManager : 
        IParticlePoolManagerForService, 
        IParticlePoolManagerForFabric
    {
        /// <summary>
        /// Inner dictionaries stay in place after their last pool is deleted, which lets the lookup
        /// of a partition in ReleaseParticleSystem still succeed.
        /// </summary>
        private Dictionary<ParticlePartition, Dictionary<int, ParticlePool>>
            _poolDictionary = new Dictionary<ParticlePartition, Dictionary<int, ParticlePool>>();
        
        public void CreatePoolOfParticles(ParticleInfo particleInfoConfig, ParticleSystem particleSystemPrefab)
        {
            if (_poolDictionary.ContainsKey(particleInfoConfig.particlePartition) == false)
            {
                _poolDictionary[particleInfoConfig.particlePartition] = new Dictionary<int, ParticlePool>();
            }

            // Dictionary.Add throws if the same id is registered twice within a partition.
            _poolDictionary[particleInfoConfig.particlePartition].Add(
                particleInfoConfig.particleId,
                new ParticlePool(particleInfoConfig, particleSystemPrefab));
        }

        public void DeletePoolOfParticles(ParticlePartition partition, int id)
        {
            // Clear destroys only the instances resting in the pool; any that are checked out stay
            // alive.
            _poolDictionary[partition][id].Pool.Clear();
            _poolDictionary[partition].Remove(id);
        }

        public ParticleSystem GetParticleSystem(ParticlePartition partition, int id)
        {
            return _poolDictionary[partition][id].Get();
        }

        public void ReleaseParticleSystem(ParticlePartition partition, int id, ParticleSystem particleSystem)
        {
            // If the pool has been deleted in the meantime, the returned system is dropped instead
            // of released.
            if (_poolDictionary[partition].ContainsKey(id))
            {
                _poolDictionary[partition][id].Release(particleSystem);
            }
        }
    }
}
