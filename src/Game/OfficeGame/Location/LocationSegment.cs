/*
 * Root world-spawn component of one imported map area, holding its ID plus the transition points
 * and triggers filled in during import.
 */
using Reflex.Injectors;
using System.Collections.Generic;
using TinyGoose.Tremble;
using TinyGoose.Tremble.MapObjects;
using UnityEngine;

namespace Code.Game.OfficeGame.Location
{
    public class LocationSegment : Worldspawn
    {
        public LocationIDs locationID;
        public List<LocationTransitionPoint> transitionPoints = new();
        public List<LocationSegmentTrigger> triggers = new();
    }
}
