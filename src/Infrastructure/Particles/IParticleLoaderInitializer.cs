/*
 * Single asynchronous step that loads the particle infos.
 */
using Cysharp.Threading.Tasks;

namespace Code.Infrastructure.Particles
{
    public interface IParticleLoaderInitializer
    {
        UniTask LoadConfigs();
    }
}
