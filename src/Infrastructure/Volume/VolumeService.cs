/*
 * Post-processing volume service.
 */
namespace Code.Infrastructure.Volume
{
    public class VolumeService : IVolumeService
    {
    }
}
