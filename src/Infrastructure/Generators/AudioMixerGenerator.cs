/*
 * An editor code generator. It turns enums marked AudioMixerEnum into the body of
 * AudioService.InitializeMixer, which maps each enum member to a mixer group with the same name,
 * and writes it to AudioMixer.Generated.cs. The generated code relies on AudioService having
 * _mixer and _audioMixerGroups members.
 */
using UnityCodeGen;
using UnityEditor;
using UnityEngine;

namespace Code.Infrastructure.Generators
{
    [UnityCodeGen.Generator]
    public class AudioMixerGenerator : ICodeGenerator
    {
        public void Execute(GeneratorContext context)
        {
            var audioMixerEnums = TypeCache.GetTypesWithAttribute<AudioMixerEnum>();
            var mappings = string.Empty;
            var firstContent = string.Empty;

            var usings = "\n// using Code.Infrastructure.Audio;\n";
            

            foreach (var enumClass in audioMixerEnums)
            {
                if (enumClass.IsEnum == false)
                {
                    return;
                }
                
                var fields = enumClass.GetFields();
                
                foreach (var field in fields)
                {
                    // Reflection on an enum also returns the int backing field value__, and this
                    // type check leaves only the real members.
                    if (field.FieldType.FullName != enumClass.FullName)
                        continue;
                    
                    // Indexing with [0] means that every member needs a mixer group that matches
                    // its name, or the generated line throws when it runs.
                    mappings += $"""

                                            _audioMixerGroups.Add({enumClass.FullName}.{field.Name}, _mixer.FindMatchingGroups("{field.Name}")[0]);
                                    

                                """;
                }

                firstContent = $$"""

                #pragma warning disable CS0105 
                {{usings}}
                #pragma warning restore CS0105
                namespace Code.Infrastructure.Audio{
                public partial class AudioService
                    {
                private partial void InitializeMixer(){ 
                        {{mappings}}
                }
                    }
                }
                """;
            }

                
            // If no enum is marked, firstContent stays empty and an empty file is written.
            context.AddCode("AudioMixer.Generated.cs", firstContent);
        }
        
    }
}
