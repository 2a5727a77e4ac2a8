/*
 * Fills in a LocationSegment while a map is imported. ProcessWorldSpawnProperties finds the
 * segment under the root object and stores it. The point and brush handlers then link each
 * matching transition point and trigger to that stored segment and add it to the segment's lists.
 * Both handlers need the world-spawn step to have run first for the same map, because they read
 * the stored segment.
 */
using TinyGoose.Tremble;
using TinyGoose.Tremble.Importing;
using UnityEngine;

namespace Code.Game.OfficeGame.Location
{
    public class LocationSegmentPreProcessor : MapProcessorBase
    {
        private LocationSegment _locationSegment;

        public override void ProcessWorldSpawnProperties(MapBsp mapBsp, BspEntity entity, GameObject rootGameObject)
        {
            _locationSegment = rootGameObject.GetComponentInChildren<LocationSegment>();

            Debug.Log("ProcessWorldSpawnProperties " + entity.GetString("classname"));

            foreach (BspEntity mapBspEntity in mapBsp.Entities)
                Debug.Log("Entity " + mapBspEntity.GetClassname());
        }

        public override void ProcessPointEntity(MapBsp mapBsp, BspEntity entity, GameObject point)
        {
            if (entity.GetClassname() != "Utility_LocationTransitionPoint")
                return;

            LocationTransitionPoint transitionPoint = point.GetComponent<LocationTransitionPoint>();
            // Stamps the point with the ID of its own area, read from the segment found in the
            // world-spawn step.
            transitionPoint.selfLocationID = _locationSegment.locationID;
            _locationSegment.transitionPoints.Add(transitionPoint);
        }

        public override void ProcessBrushEntity(MapBsp mapBsp, BspEntity entity, GameObject brush)
        {
            if (entity.GetClassname() != "func_LocationSegmentTrigger")
                return;

            var segmentTrigger = brush.GetComponent<LocationSegmentTrigger>();

            segmentTrigger.segment = _locationSegment;

            _locationSegment.triggers.Add(segmentTrigger);

            Debug.Log("Segment set for " + segmentTrigger.name + $" segment is {_locationSegment.locationID}");
        }
    }
}
