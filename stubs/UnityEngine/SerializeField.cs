/* Stand-in for UnityEngine.SerializeField (engine): marks a private field as saved data. */
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
