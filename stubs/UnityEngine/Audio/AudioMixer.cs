/* Stand-in for UnityEngine.Audio.AudioMixer (engine): groups found by path and exposed float parameters, no mixing. */
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        [SerializeField] private string[] _groups = new string[0];
        [SerializeField] private string[] _exposedParameters = new string[0];
        private Dictionary<string, AudioMixerGroup> _groupObjects;
        private Dictionary<string, float> _values;

        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            _groupObjects ??= new Dictionary<string, AudioMixerGroup>();
            List<AudioMixerGroup> found = new List<AudioMixerGroup>();
            foreach (string path in _groups)
            {
                if (!("/" + path + "/").Contains("/" + subPath + "/"))
                    continue;
                if (!_groupObjects.TryGetValue(path, out AudioMixerGroup group))
                {
                    group = new AudioMixerGroup();
                    group.name = path.Substring(path.LastIndexOf('/') + 1);
                    _groupObjects[path] = group;
                }
                found.Add(group);
            }
            return found.ToArray();
        }

        /// <summary>
        /// An exposed parameter that was never set reads as 0 with true here; Unity reads the value
        /// the mixer asset holds.
        /// </summary>
        public bool GetFloat(string name, out float value)
        {
            Values().TryGetValue(name, out value);
            return System.Array.IndexOf(_exposedParameters, name) >= 0;
        }

        public bool SetFloat(string name, float value)
        {
            if (System.Array.IndexOf(_exposedParameters, name) < 0)
                return false;
            Values()[name] = value;
            return true;
        }

        private Dictionary<string, float> Values()
        {
            return _values ??= new Dictionary<string, float>();
        }
    }
}
