/*
 * A pool of instances of one particle prefab, built on Unity's ObjectPool. New instances survive
 * scene loads, released instances are stopped, and instances the pool throws away are destroyed.
 */
using UnityEngine;
using UnityEngine.Pool;

namespace Code.Infrastructure.Particles
{
    public class ParticlePool
    {
        private readonly ParticleInfo _particleInfoConfig;
        private readonly ParticleSystem _particleSystemPrefab;

        public ParticlePool(ParticleInfo particleInfoConfig, ParticleSystem particleSystemPrefab)
        {
            _particleSystemPrefab = particleSystemPrefab;
            _particleInfoConfig = particleInfoConfig;
            // The pool holds at most 20 instances; when a release would go past that, the instance
            // is destroyed through OnDestroyItem instead.
            Pool = new ObjectPool<ParticleSystem>(CreateItem,
                actionOnRelease: OnRelease, actionOnDestroy: OnDestroyItem, defaultCapacity: particleInfoConfig.CountInPool, maxSize: 20);
        }

        public IObjectPool<ParticleSystem> Pool;

        public ParticleSystem Get()
        {
            return Pool.Get();
        }

        public void Release(ParticleSystem particleSystem)
        {
            Pool.Release(particleSystem);
        }

        private ParticleSystem CreateItem()
        {
            var particleSystem = GameObject.Instantiate(_particleSystemPrefab).GetComponent<ParticleSystem>();
            particleSystem.name = "PooledParticleSystem";

            // Called on the component, this keeps its object alive across scene loads.
            GameObject.DontDestroyOnLoad(particleSystem);
            return particleSystem;
        }

        private void OnGet(ParticleSystem source)
        {
        }

        private void OnRelease(ParticleSystem particleSystem)
        {
            // Unity's overloaded bool check is false for an object that has already been
            // destroyed, so Stop is skipped for it.
            if (!particleSystem)
                return;

            particleSystem.Stop();
        }

        /// <summary>
        /// The whole GameObject is destroyed, not just the component.
        /// </summary>
        private void OnDestroyItem(ParticleSystem source)
        {
            GameObject.Destroy(source.gameObject);
        }
    }
}
