/*
 * Map trigger brush whose object is placed on the CameraZone layer when it is imported from the
 * map.
 */
using TinyGoose.Tremble;
using UnityEngine;

namespace Code.Game.OfficeGame.Location
{
    [BrushEntity(null, null, BrushType.Trigger)]
    public class LocationCameraTrigger : MonoBehaviour, IOnImportFromMapEntity
    {
        private int _id;

        public void OnImportFromMapEntity(MapBsp mapBsp, BspEntity entity)
        {
            this.gameObject.layer = LayerMask.NameToLayer("CameraZone");
        }
    }
}
