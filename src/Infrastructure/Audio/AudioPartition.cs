/*
 * Partitions by which audio clips are loaded and unloaded as groups.
 */
namespace Code.Infrastructure.Audio
{
    public enum AudioPartition
    {
        Music,
        UI,
        SFX,
    }
}
