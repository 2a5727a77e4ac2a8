/* Stand-in for Reflex's internal resolver (Reflex DI): one registration, a value or a type made once. */
using System;
using Reflex.Enums;

namespace Reflex.Core
{
    internal class Binding
    {
        private readonly Type _type;
        private object _instance;

        internal Binding(Type type, object instance, Resolution resolution)
        {
            _type = type;
            _instance = instance;
            Resolution = resolution;
        }

        internal Resolution Resolution { get; }

        internal object Get(Container container)
        {
            if (_instance == null)
                _instance = container.Construct(_type);
            return _instance;
        }
    }
}
