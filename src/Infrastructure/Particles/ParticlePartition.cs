/*
 * Partitions by which particle systems are loaded and released as groups.
 */
namespace Code.Infrastructure.Particles
{
    public enum ParticlePartition
    {
        Default,
    }
}
