/*
 * Settings of the gameplay canvas and its scaler.
 */
using Code.Infrastructure.Generators;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Infrastructure.UI
{
    /// <summary>
    /// The Config attribute carries the asset path, which matches the create-menu path.
    /// </summary>
    [Config("Configs/UI/CanvasSettings")]
    [CreateAssetMenu(fileName = "CanvasSettings", menuName = "Configs/UI/CanvasSettings")]
    public class CanvasSettings : ScriptableObject
    {
        public RenderMode RenderMode;
        public int OrderInLayer;
        public float PlaneDistance;
        public CanvasScaler.ScaleMode ScaleMode;
        /// <summary>
        /// The two reference resolution fields are separate floats. Nothing here checks that they
        /// are positive.
        /// </summary>
        public float ReferenceResolutionX;
        public float ReferenceResolutionY;
    }
}
