/*
 * Keyed store of mutable load objects, created on first access by any method, including Get.
 * Reading an unknown key creates an Undefined entry that later setters update in place, so a
 * holder of the returned object sees those changes. Entries are never removed.
 */
using System;
using System.Collections.Generic;

namespace DraneTro
{
    public class LoadObjectMap<TKey, TValue> where TValue : class
    {
        private Dictionary<TKey, MutableLoadObject<TValue>> m_objects = new Dictionary<TKey, MutableLoadObject<TValue>>();

        public LoadObjectMap()
        {
        }
        
        public ILoadObject<TValue> Get(TKey key)
        {
            return GetMutable(key);
        }
        
        public void SetLoading(TKey key)
        {
            GetMutable(key).SetLoading();
        }
        
        public void SetValue(TKey key, TValue value)
        {
            GetMutable(key).SetValue(value);
        }
        
        public void SetError(TKey key, string error)
        {
            GetMutable(key).SetError(error);
        }

        private MutableLoadObject<TValue> GetMutable(TKey key)
        {
            // A null key throws ArgumentNullException; for a value-type TKey this test is never
            // true.
            if(key == null) throw new ArgumentNullException("key");
            MutableLoadObject<TValue> result;
            if (!m_objects.TryGetValue(key, out result))
                m_objects.Add(key, result = new MutableLoadObject<TValue>());
            return result;
        }
    }
}
