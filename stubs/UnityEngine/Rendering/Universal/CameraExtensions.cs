/* Stand-in for URP's CameraExtensions: the camera's UniversalAdditionalCameraData, added on first request. */
namespace UnityEngine.Rendering.Universal
{
    public static class CameraExtensions
    {
        public static UniversalAdditionalCameraData GetUniversalAdditionalCameraData(this Camera camera)
        {
            if (camera.gameObject.TryGetComponent(out UniversalAdditionalCameraData data))
                return data;
            return camera.gameObject.AddComponent<UniversalAdditionalCameraData>();
        }
    }
}
