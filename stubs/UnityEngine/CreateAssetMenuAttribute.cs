/* Stand-in for UnityEngine.CreateAssetMenuAttribute (engine): the editor's create-asset menu entry. */
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }

        public string menuName { get; set; }
    }
}
