/*
 * Audio source kinds: fully 3D, without blending, blended, or following a transform.
 */
namespace Code.Infrastructure.Audio
{
    public enum AudioSourceType
    {
        Full3D,
        NoBlend,
        Blend,
        Follow,
    }
}
