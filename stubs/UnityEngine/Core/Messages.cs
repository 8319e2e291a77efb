// Stand-in for the Unity engine: finding and calling messages (Awake, Update, SendMessage...) by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo> engine = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<(Type, string), List<MethodInfo>> named = new Dictionary<(Type, string), List<MethodInfo>>();

        // An engine message: an instance method of that name without parameters, any visibility.
        // One returning IEnumerator (IEnumerator Start) runs as a coroutine. Exceptions are logged.
        internal static void Call(Component c, string message)
        {
            MethodInfo m;
            if (!engine.TryGetValue((c.GetType(), message), out m))
            {
                for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(message, Any | BindingFlags.Instance, null, Type.EmptyTypes, null);
                engine[(c.GetType(), message)] = m;
            }
            if (m == null) return;
            object result;
            try { result = Invoke(m, c, null); }
            catch (Exception e) { Debug.LogException(e); return; }
            MonoBehaviour mb = c as MonoBehaviour;
            if (result is IEnumerator && mb && mb.go.activeInHierarchy) mb.Begin((IEnumerator)result, null);
        }

        // SendMessage's receiver: a method of that name with no parameter or one that takes the value
        // (instance or static, any visibility, base classes too).
        internal static MethodInfo FindReceiver(Type type, string name, object value)
        {
            List<MethodInfo> list;
            if (!named.TryGetValue((type, name), out list))
            {
                list = new List<MethodInfo>();
                for (Type t = type; t != null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(Any | BindingFlags.Instance | BindingFlags.Static))
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
                named[(type, name)] = list;
            }
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in list)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (none == null) none = m; }
                else if (one == null && (value == null || ps[0].ParameterType.IsInstanceOfType(value))) one = m;
            }
            return value != null ? one ?? none : none ?? one;
        }

        internal static object Invoke(MethodInfo m, object target, object value)
        {
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1)
                args = new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            return m.Invoke(m.IsStatic ? null : target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // SendMessage to every MonoBehaviour of an active object; false when none has the method.
        internal static bool Send(GameObject go, string name, object value)
        {
            if (!go || go.asset || !go.activeInHierarchy) return false;
            bool found = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = FindReceiver(c.GetType(), name, value);
                if (m == null) continue;
                found = true;
                try { Invoke(m, c, value); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return found;
        }
    }
}
