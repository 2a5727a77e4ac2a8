/* Stand-in for TinyGoose.Tremble.PointEntityAttribute (Tremble): a component made from a map point
   "<category>_<name>". */
using System;

namespace TinyGoose.Tremble
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PointEntityAttribute : Attribute
    {
        public PointEntityAttribute(string name, string category, string colour, string model, float size)
        {
            Name = name;
            Category = category;
        }

        internal string Name { get; }
        internal string Category { get; }
    }
}
