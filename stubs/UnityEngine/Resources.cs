// Stand-in for UnityEngine.Resources: <path>.prefab lists the root's component types, one per line, and what blank art cannot say;
// <path>.json holds a ScriptableObject or text; art that is missing is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
        /// A Component type gives that component of the prefab's root; an art type (Sprite, Texture, ...) a blank
        /// one named after the path.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var json = typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(TextAsset);
            var art = !json && systemTypeInstance != typeof(Object) && systemTypeInstance != typeof(GameObject)
                && !typeof(Component).IsAssignableFrom(systemTypeInstance);
            var key = json || art ? path + ":" + systemTypeInstance.FullName : path;
            Object asset;
            if (!m_assets.TryGetValue(key, out asset))
            {
                asset = json ? LoadJson(file + ".json", systemTypeInstance)
                    : art ? (Object)Serialization.New(systemTypeInstance) : LoadPrefab(file + ".prefab");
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
        /// The template is an asset: in no scene, and no callback runs on it. Lines that are not type names
        /// say, one field a line, what the blank fill cannot: "field[N]" an array of N elements; "field in other"
        /// the field's object placed under the other field's object; "field = other" the field referring to the
        /// other field's object; "field asset" a template made outside the prefab, as a referenced prefab is.
        /// A field is named by a path from the root's components, as "m_roller.m_itemPrefab".
        /// </summary>
        private static GameObject LoadPrefab(string file)
        {
            if (!File.Exists(file)) return null;
            var prefab = new GameObject(Path.GetFileNameWithoutExtension(file), true);
            var lines = File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            foreach (var typeName in lines.Where(l => !l.Contains(' ') && !l.EndsWith("]")))
            {
                var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
                if (type == null) Debug.LogError("Prefab " + file + ": no type " + typeName);
                else if (prefab.GetComponent(type) == null) prefab.AddComponent(type);
            }
            foreach (var component in prefab.m_components.ToArray()) Serialization.Fill(component, prefab);
            foreach (var line in lines.Where(l => l.Contains(' ') || l.EndsWith("]"))) Place(prefab, line.Split(' ', 3));
            return prefab;
        }

        private static void Place(GameObject prefab, string[] words)
        {
            Component owner;
            FieldInfo field;
            if (words.Length == 1)
            {
                var open = words[0].IndexOf('[');
                Find(prefab, words[0].Substring(0, open), out owner, out field);
                var element = field.FieldType.GetElementType();
                var array = Array.CreateInstance(element, int.Parse(words[0].Substring(open + 1).TrimEnd(']')));
                for (var i = 0; i < array.Length; i++) array.SetValue(Serialization.Blank(element, field.Name + "[" + i + "]", owner.gameObject, false), i);
                field.SetValue(owner, array);
                return;
            }
            var target = Find(prefab, words[0], out owner, out field);
            if (words[1] == "asset")
            {
                target.transform.Detach();
                target.m_asset = true;
            }
            else if (words[1] == "in")
            {
                target.transform.Detach();
                Find(prefab, words[2], out _, out _).AddChild(target);
            }
            else
            {
                var other = Find(prefab, words[2], out _, out _);
                field.SetValue(owner, field.FieldType == typeof(GameObject) ? (object)other : other.GetComponent(field.FieldType));
                // The blank object made for the field is left out of the prefab.
                if (target.name == field.Name) target.transform.Detach();
            }
        }

        // The object of the field at the end of the path, with the component holding that field.
        private static GameObject Find(GameObject prefab, string path, out Component owner, out FieldInfo field)
        {
            var target = prefab;
            owner = null;
            field = null;
            foreach (var name in path.Split('.'))
            {
                owner = target.m_components.FirstOrDefault(c => Serialization.Fields(c.GetType()).Any(f => f.Name == name));
                if (owner is null) throw new ArgumentException("Prefab " + prefab.name + ": no field " + path);
                field = Serialization.Fields(owner.GetType()).First(f => f.Name == name);
                var value = field.GetValue(owner);
                target = value as GameObject ?? (value as Component)?.gameObject;
            }
            return target;
        }
    }
}
