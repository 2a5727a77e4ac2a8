/* Stand-in for UnityEngine.Rendering.Universal.UniversalAdditionalCameraData (URP): per-camera render settings. */
namespace UnityEngine.Rendering.Universal
{
    public class UniversalAdditionalCameraData : MonoBehaviour
    {
        public bool renderPostProcessing { get; set; }
    }
}
