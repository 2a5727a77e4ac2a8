/*
 * Settings of one post-processing volume; all of them share a label.
 */
using Code.Infrastructure.Generators;
using UnityEngine;

namespace Code.Infrastructure.Volume
{
    [Config("Configs/Volume/VolumeSettings", true)]
    [CreateAssetMenu(fileName = "VolumeSettings", menuName = "Configs/Volume/VolumeSettings")]
    public class VolumeSettings : ScriptableObject
    {
    }
}
