/*
 * Player position, rotation and area, used to pick the scene and the placement.
 */
using UnityEngine;

namespace Code.Game.OfficeGame.Location
{
    public struct PlayerLastPositionData
    {
        public Vector3 Position;
        public Quaternion Rotation;
        public LocationIDs LocationID;
    }
}
