/*
 * Config asset with the Addressables reference to the prefab AudioSourcePool clones; that prefab
 * needs AudioSource and AudioSourceFollower components.
 */
using Code.Infrastructure.Generators;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Code.Infrastructure.Audio
{
    [Config(path: "Configs/Audio/AudioSourcePrefab", false, false)]
    [CreateAssetMenu(fileName = "AudioSourcePrefab", menuName = "Configs/Audio/AudioSourcePrefab")]
    public class AudioSourcePrefab : ScriptableObject
    {
        public AssetReference sourcePrefab;
    }
}
