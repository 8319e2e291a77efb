// Stand-in for the Unity engine: Instantiate, a deep copy of a GameObject tree through its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            return Clone(original, parent, worldPositionStays, false, Vector3.zero, Quaternion.identity);
        }

        internal static Object Instantiate(Object original, Transform parent, Vector3 position, Quaternion rotation)
        {
            return Clone(original, parent, true, true, position, rotation);
        }

        static Object Clone(Object original, Transform parent, bool worldPositionStays, bool placed, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original.CloneAsset();

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            EngineLoop.quiet++;
            try
            {
                copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                Transform t = copy.transform, s = source.transform;
                if (placed)
                {
                    t.SetParent(parent, false);
                    t.position = position;
                    t.rotation = rotation;
                }
                else if (parent == null || worldPositionStays)
                {
                    t.position = s.position;
                    t.rotation = s.rotation;
                    t.SetParent(parent, true);
                }
                else t.SetParent(parent, false);
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);
            }
            finally { EngineLoop.quiet--; }
            EngineLoop.Refresh(copy);
            return map[original];
        }

        // New objects and components (constructors run), same names, active states and local placement.
        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            copy.transform.CopyLocal(source.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        // What Unity serializes: public fields and [SerializeField] ones, not static, readonly, [NonSerialized],
        // delegates, nor types it can't serialize (dictionaries, interfaces, plain classes).
        internal static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return SerializableType(f.FieldType);
        }

        static bool SerializableType(Type t)
        {
            // Every value type counts here, so structs without [Serializable] are copied too;
            // Unity serializes a custom struct only when it is marked [Serializable] and otherwise
            // leaves the clone's field at its constructor value.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            return IsSerializableClass(t);
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
                && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(to, Copy(f.GetValue(from), map, depth));
        }

        // References into the copied tree point at the copies; containers are new; serializable classes deep-copied.
        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy; Unity's serializer cannot keep null for a
            // serializable class, list or array, so it gives the clone's field a new empty one
            // instead, down to its depth limit.
            if (value == null) return null;
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = value.GetType();
            if (t.IsArray)
            {
                Array a = (Array)value, b = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) b.SetValue(Copy(a.GetValue(i), map, depth), i);
                return b;
            }
            if (value is IList && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) list.Add(Copy(item, map, depth));
                return list;
            }
            if (IsSerializableClass(t))
            {
                if (depth >= 10) return null;
                object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return value;
        }
    }
}
