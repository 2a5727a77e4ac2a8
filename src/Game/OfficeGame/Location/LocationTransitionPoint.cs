/*
 * Map point leading to another area. locationID names the area it leads to, and selfLocationID
 * names the area that holds it, set during import.
 */
using TinyGoose.Tremble;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.Serialization;

namespace Code.Game.OfficeGame.Location
{
    [PointEntity("LocationTransitionPoint", "Utility", null, null, 0.25f)]
    public class LocationTransitionPoint : MonoBehaviour
    {
        public LocationIDs locationID;
        [NoTremble, DoNotSerialize] public LocationIDs selfLocationID;
    }
}
