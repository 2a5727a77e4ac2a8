/* Stand-in for UnityEngine.Canvas (engine UI root): render mode, sorting order, camera and plane distance. */
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceCamera = 1
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public float planeDistance { get; set; } = 100f;
        public Camera worldCamera { get; set; }
    }
}
