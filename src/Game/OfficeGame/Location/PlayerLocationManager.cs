/*
 * On construction, starts loading a fixed starting area's scene additively and puts the player
 * motor at the origin with no rotation. The area ID is cast straight to SceneId, so each
 * LocationIDs number must equal the matching scene's SceneId.
 */
using Code.Infrastructure.SceneLoader;
using KinematicCharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Code.Game.OfficeGame.Location
{
    public class PlayerLocationManager
    {
        private ISceneLoader _sceneLoader;

        public PlayerLocationManager(ISceneLoader sceneLoader, KinematicCharacterMotor kinematicCharacterMotor)
        {
            _sceneLoader = sceneLoader;

            PlayerLastPositionData lastPosition = new PlayerLastPositionData { Position = Vector3.zero, Rotation = Quaternion.identity, LocationID = LocationIDs.TestOffice};
            _sceneLoader.LoadSceneAsync((SceneId)lastPosition.LocationID, LoadSceneMode.Additive, false);
            kinematicCharacterMotor.SetPositionAndRotation(lastPosition.Position, lastPosition.Rotation);
        }
    }
}
