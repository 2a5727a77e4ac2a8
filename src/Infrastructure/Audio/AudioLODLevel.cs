/*
 * Audio detail levels, from interior through close and distant to far.
 */
namespace Code.Infrastructure.Audio
{
    public enum AudioLODLevel
    {
        Interior,
        Close,
        Distant,
        Far
    }
}
