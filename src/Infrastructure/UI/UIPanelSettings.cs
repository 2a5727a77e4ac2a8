/*
 * Asset mapping one UIPanelType to the prefab UIFactory instantiates for it; two assets with the
 * same type make UIFactory's config load throw.
 */
using Code.Infrastructure.Generators;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Code.Infrastructure.UI
{
    [Config("Configs/UI/UIPanelSettings", true)]
    [CreateAssetMenu(menuName = "Configs/UI/UIPanelSettings", fileName = "UIPanelSettings")]
    public class UIPanelSettings : ScriptableObject
    {
        public AssetReference Prefab;
        public UIPanelType UIPanelType;
    }
}
