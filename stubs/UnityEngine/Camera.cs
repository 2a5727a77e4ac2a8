/* Stand-in for UnityEngine.Camera (engine): the projection and clear settings the game sets on its camera. */
namespace UnityEngine
{
    public enum CameraType
    {
        Game = 1
    }

    public enum CameraClearFlags
    {
        Skybox = 1
    }

    public class Camera : Behaviour
    {
        public CameraType cameraType { get; set; } = CameraType.Game;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
    }
}
