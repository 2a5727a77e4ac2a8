/* Stand-in for TinyGoose.Tremble.Importing.MapProcessorBase (Tremble): steps run after a map's objects exist. */
using UnityEngine;

namespace TinyGoose.Tremble.Importing
{
    public abstract class MapProcessorBase
    {
        public virtual void ProcessWorldSpawnProperties(MapBsp mapBsp, BspEntity entity, GameObject rootGameObject)
        {
        }

        public virtual void ProcessPointEntity(MapBsp mapBsp, BspEntity entity, GameObject point)
        {
        }

        public virtual void ProcessBrushEntity(MapBsp mapBsp, BspEntity entity, GameObject brush)
        {
        }
    }
}
