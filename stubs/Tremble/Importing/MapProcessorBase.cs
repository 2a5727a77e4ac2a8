/* Stand-in for TinyGoose.Tremble.Importing.MapProcessorBase (Tremble): steps run after a map's objects exist. */
using UnityEngine;

namespace TinyGoose.Tremble.Importing
{
    public abstract class MapProcessorBase
    {
        public abstract void ProcessWorldSpawnProperties(MapBsp mapBsp, BspEntity entity, GameObject rootGameObject);

        public abstract void ProcessPointEntity(MapBsp mapBsp, BspEntity entity, GameObject point);

        public abstract void ProcessBrushEntity(MapBsp mapBsp, BspEntity entity, GameObject brush);
    }
}
