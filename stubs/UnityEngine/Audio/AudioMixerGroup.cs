/* Stand-in for UnityEngine.Audio.AudioMixerGroup (engine): a named group of an AudioMixer. */
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}
