/* Stand-in for UnityEngine.Audio.AudioResource (engine): what an AudioSource plays. */
namespace UnityEngine.Audio
{
    public abstract class AudioResource : Object
    {
    }
}
