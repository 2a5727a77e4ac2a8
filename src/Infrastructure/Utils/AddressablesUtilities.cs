/*
 * Addressables helpers: whether any asset carries a label.
 */
using Cysharp.Threading.Tasks;
using UnityEngine.AddressableAssets;

namespace Code.Infrastructure.Utils
{
    public static class AddressablesUtilities
    {
        /// <summary>
        /// Returns true only when the label resolves to at least one location, so a label with no
        /// assets gives false.
        /// </summary>
        public static async UniTask<bool> CheckLabelExists(string label)
        {
            var locations = await Addressables.LoadResourceLocationsAsync(label);
            return locations.Count > 0;
        }
    }
}
