/*
 * Asset type that can be created from the editor menu and declares no fields.
 */
using UnityEngine;

namespace Code.Infrastructure.SceneLoader
{
    [CreateAssetMenu(fileName = "ScenesAssetReferences", menuName = "Configs/ScenesAssetReferences")]
    public class ScenesAssetReferences : ScriptableObject
    {
    }
}
