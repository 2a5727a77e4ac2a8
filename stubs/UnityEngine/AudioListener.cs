/* Stand-in for UnityEngine.AudioListener (engine): a component the audio service enables on the active camera. */
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
    }
}
