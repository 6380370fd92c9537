/*
 * Maps a view model's runtime type to a prefab name from attributes on that type, caching results
 * in static dictionaries that every caller shares. A type with AttachViewAttribute gets that
 * attribute's fixed prefab name. Otherwise an AttachViewResolverAttribute names a resolver type,
 * which is created once per model type and then asked for each model. Types with neither attribute
 * return null and are not cached, so the attribute lookup runs again on each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.Arch.View.Resolvers
{
    internal class DefaultViewResolver : IViewResolver
    {
        public static readonly DefaultViewResolver Instance = new DefaultViewResolver();
        
        private static Dictionary<Type, string> m_typeToName = new Dictionary<Type, string>();
        
        private static Dictionary<Type, IViewResolver> m_typeToResolver = new Dictionary<Type, IViewResolver>();
        
        public string Resolve(IHasKey viewModel)
        {
            var viewModelType = viewModel.GetType();
            
            // Try find in direct cache of attribute
            {
                string prefabName;
                if (m_typeToName.TryGetValue(viewModelType, out prefabName))
                {
                    return prefabName;
                }
            }

            // Try find in direct cache of attribute resolvers
            {
                IViewResolver attachResolver;
                if (m_typeToResolver.TryGetValue(viewModelType, out attachResolver))
                {
                    // Only the resolver is cached; it is asked again for every model, so its
                    // answer can differ between instances.
                    return attachResolver.Resolve(viewModel);
                }
            }
            
            // Try find in attached attributes
            {
                // AttachViewAttribute is checked first, so a type that carries both attributes
                // uses the fixed name.
                var attachSingle = TryGetAttribute<AttachViewAttribute>(viewModelType);
                if (attachSingle != null)
                {
                    var prefabName = attachSingle.PrefabName;
                    m_typeToName.Add(viewModelType, prefabName);

                    return prefabName;
                }
            }
            
            // Try find in static resolvers attributes
            {
                var attachResolver = TryGetAttribute<AttachViewResolverAttribute>(viewModelType);
                if (attachResolver != null)
                {
                    // Activator needs a public parameterless constructor on the resolver type.
                    var resolver = Activator.CreateInstance(attachResolver.ResolverType) as IViewResolver;
                    // An object that is not an IViewResolver is logged and null is returned
                    // without caching, so creation is tried again on the next call.
                    if (resolver == null)
                    {
                        Debug.LogErrorFormat("Failed to create resolver for '{0}'", viewModelType.Name);
                        return null;
                    }

                    m_typeToResolver.Add(viewModelType, resolver);
                    return resolver.Resolve(viewModel);
                }
            }
            
            return null;
        }
        
        private static T TryGetAttribute<T>(Type type) where T: Attribute
        {
            // inherit is false, so attributes declared on base classes are ignored, and when there
            // are several matches only the first one returned is used.
            var attributes = type.GetCustomAttributes(typeof(T), false);
            return attributes.Length > 0 ? (T)attributes[0] : null;
        }
    }
}
