/*
 * Tests the location areas of the two testing segments. It checks how their map import sets layers
 * and links, then drives the player across the boundary between them and watches both the console
 * log and the camera state machine. Each test boots a fresh game. `Segment` digs a segment out of
 * a loaded scene, and `Cross` holds a direction until a new "Entered" message appears. `Cross`
 * then follows the camera through its transition until it is back in open movement.
 */
using Code.Game.Gameplay.Player;
using Code.Game.OfficeGame.Location;
using Code.Infrastructure.Camera;
using Code.Infrastructure.SceneLoader;
using Host;
using KinematicCharacterController;
using Reflex.Core;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AreaTests
    {
        /// <summary>
        /// Looked up on every read, so it always returns the player of the game booted last, never
        /// a cached one.
        /// </summary>
        private static Transform Player => Object.FindAnyObjectByType<PlayerMovementController>().transform;

        /// <summary>
        /// Casts the loader to its concrete manager to reach the loaded scene. The segment is
        /// expected under the scene's first root object.
        /// </summary>
        private static LocationSegment Segment(Container container, SceneId id) =>
            ((CustomCustomSceneManager)container.Resolve<ISceneLoader>()).GetScene(id)
            .GetRootGameObjects()[0].GetComponentInChildren<LocationSegment>();

        [Fact]
        public void MapImportSetsLayersAndLinksTheSegmentToItsTriggersAndPoints()
        {
            Container container = Game.Boot();
            LocationSegment first = Segment(container, SceneId.FirstTestingSegment);
            LocationSegment second = Segment(container, SceneId.SecondTestingSegment);

            // The first segment must be TestMiniOffice and the second TestOffice; the crossing
            // tests below rely on this pairing in their log messages.
            Assert.Equal(LocationIDs.TestMiniOffice, first.locationID);
            Assert.Equal(LocationIDs.TestOffice, second.locationID);
            LocationSegmentTrigger trigger = Assert.Single(first.triggers);
            Assert.Same(first, trigger.segment);
            Assert.Equal(LayerMask.NameToLayer("LocationTrigger"), trigger.gameObject.layer);
            Assert.True(trigger.GetComponent<Collider>().isTrigger);
            // The second segment's single point leads back to TestMiniOffice; its position
            // (0,4,14) is the camera target that the crossing tests expect.
            LocationTransitionPoint point = Assert.Single(second.transitionPoints);
            Assert.Equal(LocationIDs.TestOffice, point.selfLocationID);
            Assert.Equal(LocationIDs.TestMiniOffice, point.locationID);
            Assert.Equal(new Vector3(0, 4, 14), point.transform.position);
            GameObject root = first.gameObject;
            Assert.Equal(LayerMask.NameToLayer("CameraZone"), root.GetComponentInChildren<LocationCameraTrigger>().gameObject.layer);
            Assert.Equal(LayerMask.NameToLayer("Environment"), root.GetComponentInChildren<InvisibleWall>().gameObject.layer);
        }

        [Fact]
        public void CrossingIntoTheOtherAreaMovesTheCameraToItsPointAndBack()
        {
            Container container = Game.Boot();
            CameraStateMachine camera = container.Resolve<CameraStateMachine>();

            // Walking forward goes from TestMiniOffice into TestOffice, so the camera should reach
            // the point checked in the import test.
            Cross(camera, new Vector2(0, 1), "Entered TestOffice", new Vector3(0, 4, 14));
            string log = Game.Log.ToString();
            // The log must show the first area entered, then left, and only after that the second
            // one entered.
            Assert.True(log.IndexOf("Entered TestMiniOffice") < log.IndexOf("Exited TestMiniOffice"));
            Assert.True(log.IndexOf("Exited TestMiniOffice") < log.IndexOf("Entered TestOffice"));

            // Walking back goes to TestMiniOffice, whose point is expected at (0,4,8).
            Cross(camera, new Vector2(0, -1), "Entered TestMiniOffice", new Vector3(0, 4, 8));
        }

        [Fact]
        public void CrossingBackFromOverlappingAreasMovesTheCameraToThePointOfTheAreaLeft()
        {
            Container container = Game.Boot();
            CameraStateMachine camera = container.Resolve<CameraStateMachine>();
            // Moves the second area's trigger 4 units back along z, so the two triggers overlap.
            // Entering TestOffice then happens while the player is still inside TestMiniOffice.
            Segment(container, SceneId.SecondTestingSegment).triggers[0].transform.position += new Vector3(0, 0, -4);

            Cross(camera, new Vector2(0, 1), "Entered TestOffice", new Vector3(0, 4, 14));
            // Waits until the player has really left TestMiniOffice; only then does the way back
            // count as leaving TestOffice.
            Game.Until(() => Game.Log.ToString().Contains("Exited TestMiniOffice"));
            Cross(camera, new Vector2(0, -1), "Entered TestMiniOffice", new Vector3(0, 4, 8));
        }

        private static void Cross(CameraStateMachine camera, Vector2 direction, string entered, Vector3 point)
        {
            // Splitting on the message gives one more piece than it has occurrences. With 2
            // earlier "Entered TestOffice" lines, `before` is 3, and a third occurrence makes it
            // 4.
            int before = Game.Log.ToString().Split(entered).Length;
            Game.Until(() =>
            {
                // Holds the input for one frame per check, so the loop stops on the frame the new
                // message appears, or fails after 600 frames.
                PlayMode.Hold(direction, 1);
                return Game.Log.ToString().Split(entered).Length > before;
            });
            Assert.Equal(CameraMode.LocationTransition, camera.CurrentState);

            bool reached = false;
            Game.Until(() =>
            {
                // The OR keeps a hit from any frame, since only the last frame is seen once the
                // loop ends. Unity's Vector3 == allows a tiny tolerance.
                reached |= camera.Camera.transform.position == point;
                return camera.CurrentState == CameraMode.OpenMovement;
            });
            Assert.True(reached);
        }

        [Fact]
        public void EnteringAnAreaWithoutAPointBackMakesNoTransition()
        {
            Container container = Game.Boot();
            // Removes the second area's only way back, so entering it has no point to move the
            // camera to.
            Segment(container, SceneId.SecondTestingSegment).transitionPoints.Clear();

            PlayMode.Hold(new Vector2(0, 1), 180);

            Assert.Contains("Entered TestOffice", Game.Log.ToString());
            // Even though the area was entered, the camera never left open movement.
            Assert.Equal(CameraMode.OpenMovement, container.Resolve<CameraStateMachine>().CurrentState);
        }

        [Fact]
        public void PlayerLocationManagerLoadsTheStartingAreaAndPutsTheMotorAtTheOrigin()
        {
            Container container = Game.Boot();
            ISceneLoader sceneLoader = container.Resolve<ISceneLoader>();
            // Unloads the second segment first, so the test can see the manager load it again.
            Game.Run(sceneLoader.UnloadSceneAsync(SceneId.SecondTestingSegment));
            ISceneContainerManager scenes = container.Resolve<ISceneContainerManager>();

            // Constructing the manager is all it takes: the player is placed at the origin at
            // once, and the scene arrives on later frames.
            new PlayerLocationManager(sceneLoader, Player.GetComponent<KinematicCharacterMotor>());

            Assert.Equal(Vector3.zero, Player.position);
            Game.Until(() => Segment(container, SceneId.SecondTestingSegment) != null);
            // The scene's container must also be registered once the scene is back.
            Assert.NotNull(scenes.ScenesContainers[SceneId.SecondTestingSegment]);
        }
    }
}
