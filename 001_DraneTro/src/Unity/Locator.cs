/*
 * Keeps services in one static table keyed by type and name, shared by the whole app; the unkeyed
 * overloads use string.Empty as the name. Resolve throws when nothing is registered, while
 * TryResolve gives the type's default.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Unity
{
    /// <summary>
    /// Service locator: one instance per type, or per type and key. Registering again replaces the
    /// previous instance.
    /// </summary>
    public static class Locator
    {
        /// <summary>
        /// The type in the key is the generic argument, not the object's runtime type, so
        /// Register&lt;IStorage&gt;(storage) is found only by Resolve&lt;IStorage&gt;() and not by
        /// Resolve&lt;PlayerPrefsStorage&gt;().
        /// </summary>
        private static readonly Dictionary<KeyValuePair<Type, string>, object> s_services = new Dictionary<KeyValuePair<Type, string>, object>();

        public static void Register<T>(T service)
        {
            Register(string.Empty, service);
        }

        public static void Register<T>(string key, T service)
        {
            // The indexer adds or overwrites, so the last registration for a type and name wins.
            s_services[Key<T>(key)] = service;
        }

        public static T Resolve<T>()
        {
            return Resolve<T>(string.Empty);
        }

        public static T Resolve<T>(string key)
        {
            object service;
            if (!s_services.TryGetValue(Key<T>(key), out service))
            {
                // The message carries the requested type's full name and the key, which is empty
                // for unkeyed lookups.
                throw new InvalidOperationException(string.Format("Service {0} '{1}' is not registered", typeof(T).FullName, key));
            }
            return (T)service;
        }

        public static T TryResolve<T>()
        {
            object service;
            // Only the unkeyed entry is looked up; a service registered under a name is not found
            // here.
            return s_services.TryGetValue(Key<T>(string.Empty), out service) ? (T)service : default(T);
        }

        private static KeyValuePair<Type, string> Key<T>(string key)
        {
            return new KeyValuePair<Type, string>(typeof(T), key);
        }
    }
}
