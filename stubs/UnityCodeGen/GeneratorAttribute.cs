/* Stand-in for UnityCodeGen.GeneratorAttribute (UnityCodeGen): marks a code generator for the menu. */
using System;

namespace UnityCodeGen
{
    [AttributeUsage(AttributeTargets.Class)]
    public class GeneratorAttribute : Attribute
    {
    }
}
