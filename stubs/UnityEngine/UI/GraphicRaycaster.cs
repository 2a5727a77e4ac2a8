/* Stand-in for UnityEngine.UI.GraphicRaycaster (uGUI): marks a canvas as receiving pointer events (none are sent here). */
namespace UnityEngine.UI
{
    public class GraphicRaycaster : Behaviour
    {
    }
}
