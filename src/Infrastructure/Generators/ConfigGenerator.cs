/*
 * An editor code generator that produces the config registry. It finds every type marked Config
 * and writes two partial files: a field for each type on ConfigReferences, and LoadConfigs in
 * ConfigLocator, which copies those fields into the single or multiple lookup table. Field names
 * use the type's simple name, so Config types need distinct names across all namespaces.
 */
using System.Linq;
using Code.Infrastructure.Configs;
using Code.Infrastructure.Generators;
using Unity.VisualScripting;
using UnityCodeGen;
using UnityEditor;
using UnityEngine.Rendering.Universal;
using Config = Code.Infrastructure.Generators.Config;

namespace Code.Infrastructure.Generators
{
    [UnityCodeGen.Generator]
    public class ConfigGenerator : ICodeGenerator
    {
        public void Execute(GeneratorContext context)
        {
            var configs = TypeCache.GetTypesWithAttribute<Config>();
            var configUsings = string.Empty;
            var configMappings = string.Empty;

            var configReferencesName = string.Empty;

            
            
            // Sorting by name in descending order keeps the generated files in a stable order.
            foreach (var config in configs.OrderByDescending(o => o.Name))
            {
                var attr = config.GetAttribute<Config>(true);

                configUsings += $"using {config.Namespace};\n";
                

                // Multiple decides both the field type (string or AssetReference) and which
                // locator table the entry goes into.
                if (attr.Multiple)
                {
                    configReferencesName += $"public string {config.Name};\n";
                    configMappings += $"\n             _multipleConfigReferences.Add(typeof({config.FullName}), _configReferences.{config.Name});\n";
                }
                else
                {
                    configReferencesName += $"public AssetReference {config.Name};\n";
                    configMappings += $"\n             _singleConfigReferences.Add(typeof({config.FullName}), _configReferences.{config.Name});\n";
                }
            }

            var content = $$"""

#pragma warning disable CS0105 
    {{configUsings}}
#pragma warning restore CS0105

                  namespace Code.Infrastructure.Configs
                    {
              
                  public partial class ConfigLocator
                  {
                      partial void LoadConfigs()
                      {
                           {{configMappings}}
                      }
                  }
              }
              
""";

            // The file name matches the ConfigLocator partial that gets regenerated on every run.
            context.AddCode($"{nameof(ConfigLocator)}.Generated.cs", content);

            var referencesContent = $$"""

#pragma warning disable CS0105 
    {{configUsings}}
    using UnityEngine.AddressableAssets;
#pragma warning restore CS0105

    namespace Code.Infrastructure.Configs{
    public partial class ConfigReferences
    {
        {{configReferencesName}}
    }
}

""";
           
            context.AddCode($"{nameof(ConfigReferences)}.Generated.cs", referencesContent);
        }
    }
}
