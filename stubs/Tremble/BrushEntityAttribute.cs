/* Stand-in for TinyGoose.Tremble.BrushEntityAttribute (Tremble): a component made from a map brush "func_<name>". */
using System;

namespace TinyGoose.Tremble
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BrushEntityAttribute : Attribute
    {
        public BrushEntityAttribute(string name, string category, BrushType type)
        {
            Name = name;
            Type = type;
        }

        internal string Name { get; }
        internal BrushType Type { get; }
    }
}
