/* Stand-in for Reflex.Core.ContainerBuilder (Reflex DI): collects registrations and builds a Container. */
using System;
using System.Collections.Generic;
using Reflex.Enums;

namespace Reflex.Core
{
    public class ContainerBuilder
    {
        private readonly List<(Type[] Contracts, Binding Binding)> _registrations = new();

        public event Action<Container> OnContainerBuilt;

        public void RegisterType(Type type, Lifetime lifetime, Resolution resolution) =>
            RegisterType(type, new[] { type }, lifetime, resolution);

        /// <summary>
        /// This stub ignores the lifetime argument, and each binding keeps a single instance;
        /// Reflex also offers transient and scoped lifetimes.
        /// </summary>
        public void RegisterType(Type type, Type[] contracts, Lifetime lifetime, Resolution resolution) =>
            _registrations.Add((contracts, new Binding(type, null, resolution)));

        public void RegisterValue(object value) => RegisterValue(value, new[] { value.GetType() });

        public void RegisterValue(object value, Type[] contracts) =>
            _registrations.Add((contracts, new Binding(value.GetType(), value, Resolution.Lazy)));

        internal Container Build(Container parent)
        {
            var bindings = new Dictionary<Type, Binding>();
            foreach ((Type[] contracts, Binding binding) in _registrations)
            {
                foreach (Type contract in contracts)
                    bindings[contract] = binding;
            }

            var container = new Container(parent, bindings);
            foreach ((Type[] _, Binding binding) in _registrations)
            {
                if (binding.Resolution == Resolution.Eager)
                    binding.Get(container);
            }

            OnContainerBuilt?.Invoke(container);
            return container;
        }
    }
}
