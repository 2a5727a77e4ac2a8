/*
 * Plays pooled particle systems. It borrows a system for a partition and id pair, places it, and
 * returns it to the pool when it has finished: a one-shot burst is returned once all its particles
 * have died, a looping play once a token is cancelled.
 */
using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Code.Infrastructure.Particles
{
    public class ParticleService : IParticleService
    {
        /// <summary>
        /// Reflex fills both fields by injection; nothing in this class assigns them.
        /// </summary>
        [Reflex.Attributes.Inject]
        private IParticlePoolManagerForService _poolManagerForService;
        [Reflex.Attributes.Inject]
        private IParticleLoader _particleLoader;
        
        
        public async UniTaskVoid EmitOneShot
            (ParticlePartitionIDPair pair, int particleCount, Vector3 position,Quaternion rotation)
        {
            ParticleSystem particleSystem = _poolManagerForService.GetParticleSystem(pair.ParticlePartition, pair.ID);
            particleSystem.transform.position = position;
            particleSystem.transform.rotation = rotation;
            particleSystem.Emit(particleCount);
            // UniTask checks this once per frame, so the system is kept out of the pool until its
            // last particle has died.
            await UniTask.WaitWhile(()=>particleSystem.particleCount>0);
            _poolManagerForService.ReleaseParticleSystem(pair.ParticlePartition, pair.ID,particleSystem);
        }
        public async UniTaskVoid EmitTillCancelled
            (ParticlePartitionIDPair pair, 
             CancellationToken token,
             Vector3 position,
             Quaternion rotation)
        {
            ParticleSystem particleSystem = _poolManagerForService.GetParticleSystem(pair.ParticlePartition, pair.ID);
            particleSystem.transform.position = position;
            particleSystem.transform.rotation = rotation;
            particleSystem.Play();
            try
            {
                // This waits until the token is cancelled; the empty catch drops any exception, so
                // the finally always runs.
                await UniTask.WaitUntilCanceled(token);
            }
            catch 
            {}
            finally
            {
                // The system is stopped here and then stopped again by the pool's release action.
                particleSystem.Stop();
                _poolManagerForService.ReleaseParticleSystem(pair.ParticlePartition, pair.ID,particleSystem);
            }
        }
        
        
    }
}
