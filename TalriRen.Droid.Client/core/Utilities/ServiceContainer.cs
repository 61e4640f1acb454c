using System;
using System.Collections.Generic;

namespace TalriRen.Utilities
{
    /// <summary>
    /// Service locator: one shared instance per registered type, made the first time it is
    /// resolved (by its factory, or by its parameterless constructor when registered by type).
    /// </summary>
    public static class ServiceContainer
    {
        static readonly object Gate = new object();
        static readonly Dictionary<Type, Lazy<object>> Services = new Dictionary<Type, Lazy<object>>();

        public static void Register<T>(Func<T> create)
        {
            if (create == null)
            {
                throw new ArgumentNullException("create");
            }
            lock (Gate)
            {
                Services[typeof(T)] = new Lazy<object>(() => create());
            }
        }

        /// <summary>
        /// Registers a type made with its public parameterless constructor on first use.
        /// </summary>
        public static void Register(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            lock (Gate)
            {
                Services[type] = new Lazy<object>(() => Activator.CreateInstance(type));
            }
        }

        /// <summary>
        /// The shared instance of T. When T is not registered yet (a screen opened before the start
        /// screen ran ServiceRegistrar.StartUp), the registrar runs first.
        /// </summary>
        public static T Resolve<T>()
        {
            Lazy<object> service;
            if (!TryGet(typeof(T), out service))
            {
                ServiceRegistrar.StartUp();
                if (!TryGet(typeof(T), out service))
                {
                    throw new InvalidOperationException(typeof(T).FullName + " is not registered in the ServiceContainer (see ServiceRegistrar).");
                }
            }
            return (T)service.Value;
        }

        static bool TryGet(Type type, out Lazy<object> service)
        {
            lock (Gate)
            {
                return Services.TryGetValue(type, out service);
            }
        }
    }
}
