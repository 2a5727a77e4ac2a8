/* Stand-in for UnityEngine.AudioClip (engine): a placeholder clip with a length in seconds and no sound. */
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : AudioResource
    {
        [SerializeField] private float _length = 1f;

        public float length => _length;
    }
}
