/* Stand-in for TinyGoose.Tremble.MapObjects.Worldspawn (Tremble): the map root's component. */
using UnityEngine;

namespace TinyGoose.Tremble.MapObjects
{
    public class Worldspawn : MonoBehaviour
    {
    }
}
