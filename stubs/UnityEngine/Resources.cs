// Stand-in for UnityEngine.Resources: <path>.prefab lists the root's component types, one per line; <path>.json holds a ScriptableObject or text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>
        /// Each asset is loaded once and then returned from the cache; a missing file gives null.
        /// A Component type gives that component of the prefab's root.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var json = typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(TextAsset)
                || systemTypeInstance == typeof(Object) && !File.Exists(file + ".prefab");
            var key = json ? path + ":" + systemTypeInstance.FullName : path;
            Object asset;
            if (!m_assets.TryGetValue(key, out asset))
            {
                asset = json ? LoadJson(file + ".json", systemTypeInstance) : LoadPrefab(file + ".prefab");
                if (asset == null) return null;
                asset.name = Path.GetFileName(path);
                m_assets.Add(key, asset);
            }
            var prefab = asset as GameObject;
            return prefab != null && typeof(Component).IsAssignableFrom(systemTypeInstance) ? prefab.GetComponent(systemTypeInstance) : asset;
        }

        private static Object LoadJson(string file, Type type)
        {
            if (!File.Exists(file)) return null;
            var text = File.ReadAllText(file);
            if (!typeof(ScriptableObject).IsAssignableFrom(type)) return new TextAsset(text);
            var asset = Activator.CreateInstance(type, true);
            using (var document = JsonDocument.Parse(text)) Serialization.Read(document.RootElement, asset);
            return (Object)asset;
        }

        /// <summary>
        /// The template is an asset: in no scene, and no callback runs on it.
        /// </summary>
        private static GameObject LoadPrefab(string file)
        {
            if (!File.Exists(file)) return null;
            var prefab = new GameObject(Path.GetFileNameWithoutExtension(file), true);
            foreach (var line in File.ReadAllLines(file))
            {
                var typeName = line.Trim();
                if (typeName.Length == 0) continue;
                var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
                if (type == null) Debug.LogError("Prefab " + file + ": no type " + typeName);
                else if (prefab.GetComponent(type) == null) prefab.AddComponent(type);
            }
            foreach (var component in prefab.m_components.ToArray()) Serialization.Fill(component, prefab);
            return prefab;
        }
    }
}
