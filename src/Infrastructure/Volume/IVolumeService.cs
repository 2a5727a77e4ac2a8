/*
 * Post-processing volume service.
 */
namespace Code.Infrastructure.Volume
{
    public interface IVolumeService
    {
    }
}
