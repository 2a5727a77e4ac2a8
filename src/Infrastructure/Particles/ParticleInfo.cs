/*
 * Asset describing one pooled particle effect: ParticleLoader groups these by particlePartition
 * and particleId, loads the particleSystem prefab, and hands the info to pool creation.
 */
using Code.Infrastructure.Generators;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Code.Infrastructure.Particles
{
    [CreateAssetMenu(fileName = "ParticleInfo", menuName = "Configs/Particles/ParticleInfo")]
    [Config("Configs/Particles/ParticleInfo", true)]
    public class ParticleInfo : ScriptableObject
    {
        public AssetReference particleSystem;
        public int particleId;
        public ParticlePartition particlePartition;
        public int CountInPool;
        public ParticlePartitionIDPair PartitionIDPair;
    }
}
