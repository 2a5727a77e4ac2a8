/*
 * A config asset that holds the camera settings CameraFactory applies. The Config attribute leaves
 * Multiple false, so the config is located as a single AssetReference.
 */
using Alchemy.Inspector;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Code.Infrastructure.Camera
{
    [CreateAssetMenu(fileName = "GameCamera", menuName = "Configs/Camera/CameraConfig")]
    [Generators.Config("Configs/Camera/CameraConfig")]
    public class GameCamera : ScriptableObject
    {
        public bool Orthographic;
        /// <summary>
        /// The Alchemy inspector shows OthographicSize only when Orthographic is on, and
        /// FieldOfView only when it is off.
        /// </summary>
        [ShowIf(nameof(Orthographic))]
        public float OthographicSize;
        [HideIf(nameof(Orthographic))]
        public float FieldOfView; 
        
        public float NearClip;
        public float FarClip;
        public bool PostProcessing;
        public bool RenderShadows;
        public CameraClearFlags ClearFlags;
    }
}
