/* Stand-in for UnityEngine.Serialization (engine): game code imports the namespace but uses none of it, so its
   FormerlySerializedAs attribute is here only for the namespace to exist. */
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
    }
}
