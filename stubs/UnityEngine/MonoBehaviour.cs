/* Stand-in for UnityEngine.MonoBehaviour (engine): the base of game scripts; messages live in Behaviour. */
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
    }
}
