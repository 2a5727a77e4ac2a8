/*
 * Audio source kinds: fully 3D, or without blending.
 */
namespace Code.Infrastructure.Audio
{
    public enum AudioSourceType
    {
        Full3D,
        NoBlend,
    }
}
