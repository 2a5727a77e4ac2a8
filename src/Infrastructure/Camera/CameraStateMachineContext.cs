/*
 * Holds the data that all camera states share: the loaded camera, and an input service filled in
 * by Reflex injection.
 */
using Code.Infrastructure.Input;
using Reflex.Attributes;

namespace Code.Infrastructure.Camera
{
    public class CameraStateMachineContext
    {
        /// <summary>
        /// This is set from outside after the camera has been created; CameraStateMachine.Camera
        /// reads through it.
        /// </summary>
        public CameraLoadedData cameraLoadedData;
        [Inject]
        public IInputService InputService;

        public class CameraLoadedData
        {
            public UnityEngine.Camera Camera;

            public CameraLoadedData(UnityEngine.Camera camera)
            {
                Camera = camera;
            }
        }
    }
}
