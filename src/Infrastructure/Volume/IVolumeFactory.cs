/*
 * Makes post-processing volumes from their settings.
 */
namespace Code.Infrastructure.Volume
{
    public interface IVolumeFactory
    {
    }
}
