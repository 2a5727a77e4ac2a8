/*
 * Trigger brush that marks an area's bounds. Its object goes on the LocationTrigger layer, and the
 * map preprocessor fills in segment during import.
 */
using TinyGoose.Tremble;
using UnityEngine;

namespace Code.Game.OfficeGame.Location
{
    [BrushEntity("LocationSegmentTrigger", null, BrushType.Trigger)]
    public class LocationSegmentTrigger : MonoBehaviour, IOnImportFromMapEntity
    {
        public LocationSegment segment;

        public void OnImportFromMapEntity(MapBsp mapBsp, BspEntity entity)
        {
            this.gameObject.layer = LayerMask.NameToLayer("LocationTrigger");
        }
    }
}
