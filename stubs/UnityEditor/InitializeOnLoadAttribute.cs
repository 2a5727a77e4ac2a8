/* Stand-in for UnityEditor.InitializeOnLoadAttribute (editor): its class's static constructor runs on editor load. */
using System;

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.Class)]
    public class InitializeOnLoadAttribute : Attribute
    {
    }
}
