/* Stand-in for UnityCodeGen.GeneratorContext (UnityCodeGen): collects the files a generator adds. */
using System.Collections.Generic;

namespace UnityCodeGen
{
    public class GeneratorContext
    {
        private readonly Dictionary<string, string> _files = new();

        public IReadOnlyDictionary<string, string> Files => _files;

        public void AddCode(string fileName, string code) => _files[fileName] = code;
    }
}
