/* Stand-in for TinyGoose.Tremble.IOnImportFromMapEntity (Tremble): a component told when its entity is imported. */
namespace TinyGoose.Tremble
{
    public interface IOnImportFromMapEntity
    {
        void OnImportFromMapEntity(MapBsp mapBsp, BspEntity entity);
    }
}
