// Stand-in for Unity's serializer: serialized fields, their copy for Instantiate, blank prefab values and JSON reading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Serialization
    {
        private static readonly Dictionary<Type, FieldInfo[]> m_fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// Public or [SerializeField] instance fields, not readonly or [NonSerialized], of a type Unity serializes.
        /// </summary>
        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fields;
            if (m_fields.TryGetValue(type, out fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false)
                        && (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                        && IsSerializable(field.FieldType))
                        list.Add(field);
            m_fields.Add(type, fields = list.ToArray());
            return fields;
        }

        private static bool IsSerializable(Type type)
        {
            if (type.IsArray) return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
            if (IsList(type)) return IsSerializable(type.GetGenericArguments()[0]);
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || type.Assembly == typeof(Object).Assembly && type.IsDefined(typeof(SerializableAttribute), false)
                   && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type);
        }

        private static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        // As Unity does, a type without a parameterless constructor is made without running one.
        internal static object New(Type type)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            return type.GetConstructor(flags, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>
        /// References to objects in the map become their copies; plain classes, arrays and lists are
        /// copied deeply, with only their serialized fields.
        /// </summary>
        internal static void Copy(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (var field in Fields(source.GetType())) field.SetValue(target, Clone(field.GetValue(source), map));
        }

        private static object Clone(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object obj)
            {
                Object copy;
                return map.TryGetValue(obj, out copy) ? copy : obj;
            }
            if (value is Array array)
            {
                var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (var i = 0; i < array.Length; i++) result.SetValue(Clone(array.GetValue(i), map), i);
                return result;
            }
            var clone = New(value.GetType());
            if (value is IList list)
                foreach (var item in list) ((IList)clone).Add(Clone(item, map));
            else
                Copy(value, clone, map);
            return clone;
        }

        /// <summary>
        /// Fills each null serialized field the way a prefab with blank art deserializes.
        /// </summary>
        internal static void Fill(object target, GameObject owner)
        {
            foreach (var field in Fields(target.GetType()))
            {
                if (field.GetValue(target) != null) continue;
                var value = Blank(field.FieldType, field.Name, owner, true);
                if (value != null) field.SetValue(target, value);
            }
        }

        /// <summary>
        /// "" for a string, empty arrays and lists, new plain classes and engine assets, and (with an owner)
        /// a child object named after the field for a GameObject or Component; with reuse, a component already
        /// on the owner or above it is taken instead. ScriptableObjects stay null.
        /// </summary>
        internal static object Blank(Type type, string name, GameObject owner, bool reuse)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (!typeof(Object).IsAssignableFrom(type))
            {
                var value = New(type);
                if (!IsList(type)) Fill(value, owner);
                return value;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (owner is null) return null;
                if (type == typeof(GameObject)) return Child(owner, name);
                return (reuse ? Reuse(owner, type) : null) ?? (type.IsAbstract ? null : Child(owner, name, type));
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object) || type == typeof(TextAsset)) return null;
            return New(type);
        }

        private static GameObject Child(GameObject owner, string name)
        {
            var child = new GameObject(name, false);
            owner.AddChild(child);
            return child;
        }

        private static Component Child(GameObject owner, string name, Type type)
        {
            var child = Child(owner, name);
            var component = typeof(Transform).IsAssignableFrom(type) ? child.transform : child.AddComponent(type);
            foreach (var each in child.m_components.ToArray()) Fill(each, child);
            return component;
        }

        private static Component Reuse(GameObject owner, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return null;
            for (var transform = owner.transform; !(transform is null); transform = transform.m_parent)
            {
                var found = transform.gameObject.GetComponent(type);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Sets the serialized fields named by the JSON object's keys, then fills the rest as blank.
        /// References to other objects are not read.
        /// </summary>
        internal static void Read(JsonElement json, object target)
        {
            foreach (var field in Fields(target.GetType()))
            {
                JsonElement value;
                if (json.TryGetProperty(field.Name, out value)) field.SetValue(target, Read(value, field.FieldType));
            }
            Fill(target, null);
        }

        private static object Read(JsonElement json, Type type)
        {
            if (json.ValueKind == JsonValueKind.Null || typeof(Object).IsAssignableFrom(type)) return null;
            if (type.IsEnum && json.ValueKind == JsonValueKind.String) return Enum.Parse(type, json.GetString());
            if (type.IsPrimitive || type.IsEnum || type == typeof(string)) return json.Deserialize(type);
            if (type.IsArray || IsList(type))
            {
                var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (var item in json.EnumerateArray()) list.Add(Read(item, element));
                if (!type.IsArray) return list;
                var array = Array.CreateInstance(element, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            var result = New(type);
            Read(json, result);
            return result;
        }
    }
}
