/*
 * Maps a config type to its asset reference (single configs) or to a string (multiple configs),
 * using the ConfigReferences asset from Resources. The tables are filled once in the constructor
 * and are only read after that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;


namespace Code.Infrastructure.Configs
{
    public partial class ConfigLocator : IConfigLocator
    {
        private readonly Dictionary<Type, AssetReference> _singleConfigReferences = new();
        private readonly Dictionary<Type, string> _multipleConfigReferences = new();
        private ConfigReferences _configReferences;
        
        /// <summary>
        /// The order matters: the generated LoadConfigs reads fields of _configReferences, so the
        /// asset has to be loaded first.
        /// </summary>
        public ConfigLocator()
        {
            LoadConfigReferences();
            LoadConfigs();
        }

       

        /// <summary>
        /// GetValueOrDefault returns null for a type that is not registered, instead of throwing.
        /// </summary>
        public AssetReference TryGetConfigAssetReference<T>()
        {
            return _singleConfigReferences.GetValueOrDefault(typeof(T));
        }

        public string TryGetManyConfigAssetReferences<T>()
        {
            return _multipleConfigReferences.GetValueOrDefault(typeof(T));
        }

        partial void LoadConfigs();

        private void LoadConfigReferences()
        {
            _configReferences = Resources.Load<ConfigReferences>(nameof (ConfigReferences));
        }
    }
}
