/* Stand-in for UnityCodeGen.ICodeGenerator (UnityCodeGen): a generator the menu runs. */
namespace UnityCodeGen
{
    public interface ICodeGenerator
    {
        void Execute(GeneratorContext context);
    }
}
