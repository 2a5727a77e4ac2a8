using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Code.Infrastructure.Configs
{
    [CreateAssetMenu(fileName = "ConfigReferences", menuName = "Configs/ConfigReferences")]
    public partial class ConfigReferences : ScriptableObject
    {
    
    }
}
