/* Stand-in for Reflex.Core.Container (Reflex DI): resolves registered contracts, else asks its parent. */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Reflex.Attributes;

namespace Reflex.Core
{
    public class Container
    {
        private const BindingFlags Members =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private readonly Container _parent;
        private readonly Dictionary<Type, Binding> _bindings;

        internal Container(Container parent, Dictionary<Type, Binding> bindings)
        {
            _parent = parent;
            _bindings = bindings;
        }

        public T Resolve<T>() => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (_bindings.TryGetValue(type, out Binding binding))
                return binding.Get(this);
            if (_parent != null)
                return _parent.Resolve(type);
            // A missing contract throws InvalidOperationException in this stub, whereas Reflex
            // throws its own UnknownContractException.
            throw new InvalidOperationException($"Reflex: nothing registered for {type.FullName}");
        }

        internal object Construct(Type type)
        {
            ConstructorInfo constructor = type.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .First();
            object instance = constructor.Invoke(ResolveParameters(constructor));
            Inject(instance);
            return instance;
        }

        internal void Inject(object target)
        {
            for (Type type = target.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(Members))
                {
                    if (field.IsDefined(typeof(InjectAttribute)))
                        field.SetValue(target, Resolve(field.FieldType));
                }

                foreach (PropertyInfo property in type.GetProperties(Members))
                {
                    if (property.IsDefined(typeof(InjectAttribute)))
                        property.SetValue(target, Resolve(property.PropertyType));
                }

                foreach (MethodInfo method in type.GetMethods(Members))
                {
                    if (method.IsDefined(typeof(InjectAttribute)))
                        method.Invoke(target, ResolveParameters(method));
                }
            }
        }

        private object[] ResolveParameters(MethodBase method) =>
            method.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
    }
}
