// Stand-in for the Unity engine: Resources (files under Assets/Resources, prefabs made from MonoBehaviour types) and TextAsset.
// A prefab file (<path>.prefab) in its plainest form: the first line names the root's MonoBehaviour, each further
// line "field value" sets one of its serialized fields (an enum by name, a number, a string, a list's size); "field inactive"
// makes that part (or each part of that list) start inactive, as the prefab held it until the code shows it; "field in other"
// puts that part (or each part of that list) inside the part other (each into its own, where other names as many; each
// part's own list into that part's, where a list of each part is named), where the code shows and hides it. A field is
// the root's, or "a.b" the field b of the root's part a (of each part, where a is a list; "a.1" the second part of the
// list a). "field none": the prefab holds no part for that field, which stays null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] data) { this.data = data; }

        public byte[] bytes { get { return data; } }
        public string text { get { return new StreamReader(new MemoryStream(data)).ReadToEnd(); } }
    }

    public static class Resources
    {
        const int PrefabDepth = 3, ArrayParts = 8;
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static Dictionary<string, Type> behaviours;
        static int assembliesSeen;

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string last = path.Substring(path.LastIndexOf('/') + 1);
            // A typed prefab load that is cached already needs no file search.
            GameObject cached;
            string file = !systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && prefabs.TryGetValue(path, out cached) && cached
                ? null : FindFile(path, last);
            bool prefabFile = file != null && file.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase);
            if (file != null && !prefabFile && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                TextAsset asset = new TextAsset(File.ReadAllBytes(file));
                asset.name = last;
                return asset;
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                GameObject prefab = Prefab(path, last, prefabFile ? file : null);
                if (prefab != null)
                    return systemTypeInstance.IsAssignableFrom(typeof(GameObject)) ? prefab : prefab.GetComponent(systemTypeInstance);
            }
            // Missing art is a blank placeholder.
            if (typeof(Texture).IsAssignableFrom(systemTypeInstance) && systemTypeInstance.IsAssignableFrom(typeof(Texture2D)))
            {
                Texture2D blank = new Texture2D(2, 2);
                blank.name = last;
                return blank;
            }
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(true); }

        internal static void ClearCache() { prefabs.Clear(); }

        // Application.dataPath/Resources/<path>.<any extension>, matched without regard to case as on a device.
        static string FindFile(string path, string last)
        {
            string dir = Path.Combine(Application.dataPath, "Resources");
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length - 1 && dir != null; i++)
                dir = Directory.Exists(dir) ? Match(Directory.GetDirectories(dir), parts[i], false) : null;
            if (dir == null || !Directory.Exists(dir)) return null;
            return Match(Directory.GetFiles(dir), last, true);
        }

        static string Match(string[] entries, string name, bool withoutExtension)
        {
            Array.Sort(entries, StringComparer.Ordinal);
            string found = null;
            foreach (string e in entries)
            {
                if (withoutExtension && e.EndsWith(".meta")) continue;
                string n = withoutExtension ? Path.GetFileNameWithoutExtension(e) : Path.GetFileName(e);
                if (n == name) return e;
                if (found == null && string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) found = e;
            }
            return found;
        }

        // A prefab made on the spot from its prefab file, or when the last segment names a MonoBehaviour type;
        // cached per path.
        static GameObject Prefab(string path, string last, string file)
        {
            GameObject prefab;
            if (prefabs.TryGetValue(path, out prefab) && prefab) return prefab;
            string[] lines = file != null ? File.ReadAllLines(file) : new[] { last };
            Type type = BehaviourType(lines[0].Trim());
            if (type == null) return null;
            EngineLoop.buildingAssets++;
            try
            {
                prefab = new GameObject(last);
                Component root = prefab.AddComponent(type);
                List<string[]> placed = new List<string[]>();
                for (int i = 1; i < lines.Length; i++)
                {
                    string[] kv = lines[i].Trim().Split(new[] { ' ' }, 2);
                    if (kv.Length < 2) continue;
                    if (kv[1] == "inactive" || kv[1] == "none" || kv[1].StartsWith("in ")) { placed.Add(kv); continue; }
                    FieldInfo f = type.GetField(kv[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    f.SetValue(root, Value(f.FieldType, kv[1]));
                }
                Fill(root, 1);
                foreach (string[] kv in placed)
                {
                    List<GameObject> parts = Parts(root, kv[0]);
                    if (kv[1] == "none") { None(root, kv[0], parts); continue; }
                    List<GameObject> into = kv[1] == "inactive" ? null : Parts(root, kv[1].Substring(3));
                    for (int i = 0; i < parts.Count; i++)
                    {
                        if (into == null) parts[i].SetActive(false);
                        else parts[i].transform.SetParent(into[parts.Count % into.Count == 0 ? i / (parts.Count / into.Count) : 0].transform, false);
                    }
                }
            }
            finally { EngineLoop.buildingAssets--; }
            prefabs[path] = prefab;
            return prefab;
        }

        // The part (or each part of the list) that a prefab line names: a field of the root, "a.b" of the root's part a
        // (of each part, where a is a list), "a.1" of the list a.
        static List<GameObject> Parts(Component root, string path)
        {
            List<GameObject> parts = new List<GameObject>();
            Add(parts, Resolve(root, path));
            return parts;
        }

        static object Resolve(object value, string path)
        {
            foreach (string name in path.Split('.'))
                value = char.IsDigit(name[0]) ? ((IList)value)[int.Parse(name)] : Field(value, name);
            return value;
        }

        // A "none" line: the parts made for the field go, and the field (of each owner, where the owner is a list) is null.
        static void None(Component root, string path, List<GameObject> parts)
        {
            foreach (GameObject part in parts) Object.DestroyImmediate(part);
            int dot = path.LastIndexOf('.');
            object owner = dot < 0 ? root : Resolve(root, path.Substring(0, dot));
            foreach (object o in owner as IList ?? new[] { owner })
                o.GetType().GetField(path.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, null);
        }

        static void Add(List<GameObject> parts, object value)
        {
            if (value is IList list) foreach (object part in list) Add(parts, part);
            else parts.Add(value as GameObject ?? ((Component)value).gameObject);
        }

        static object Field(object value, string name)
        {
            if (value is IList list)
            {
                List<object> each = new List<object>();
                foreach (object part in list) each.Add(Field(part, name));
                return each;
            }
            return value.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(value);
        }

        // A list or array field's value is its size: that many parts are made for it.
        static object Value(Type t, string text)
        {
            if (t.IsEnum) return Enum.Parse(t, text);
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), int.Parse(text));
            if (typeof(IList).IsAssignableFrom(t))
            {
                IList list = (IList)Activator.CreateInstance(t);
                for (int i = int.Parse(text); i > 0; i--) list.Add(null);
                return list;
            }
            return Convert.ChangeType(text, t, System.Globalization.CultureInfo.InvariantCulture);
        }

        static Type BehaviourType(string name)
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (behaviours == null || assemblies.Length != assembliesSeen)
            {
                behaviours = new Dictionary<string, Type>();
                assembliesSeen = assemblies.Length;
                foreach (Assembly a in assemblies)
                {
                    Type[] types;
                    try { types = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                        if (t != null && !t.IsAbstract && !t.ContainsGenericParameters && typeof(MonoBehaviour).IsAssignableFrom(t)
                            && (!behaviours.ContainsKey(t.Name) || t.Namespace == null))
                            behaviours[t.Name] = t;
                }
            }
            Type found;
            return behaviours.TryGetValue(name, out found) ? found : null;
        }

        // Empty GameObject/Component fields (and arrays or lists of them) get child objects named after the field.
        // Past PrefabDepth only the engine's and NGUI's own parts are made, so a deep widget still gets its
        // sprites and labels while the game's components stop.
        static void Fill(Component c, int level)
        {
            if (level > PrefabDepth + 2) return;
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Cloner.Serialized(f) || f.IsDefined(typeof(HideInInspector), true)) continue;
                    Type ft = f.FieldType;
                    if (Part(ft, level))
                    {
                        if (!(f.GetValue(c) as Object)) f.SetValue(c, MakePart(c, f.Name, ft, level));
                    }
                    else if (ft.IsArray && Part(ft.GetElementType(), level))
                    {
                        Array a = f.GetValue(c) as Array;
                        if (a == null || a.Length == 0) a = Array.CreateInstance(ft.GetElementType(), ArrayParts);
                        for (int i = 0; i < a.Length; i++)
                            if (!(a.GetValue(i) as Object)) a.SetValue(MakePart(c, f.Name + i, ft.GetElementType(), level), i);
                        f.SetValue(c, a);
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Part(ft.GetGenericArguments()[0], level))
                    {
                        IList list = (IList)f.GetValue(c) ?? (IList)Activator.CreateInstance(ft);
                        if (list.Count == 0) for (int i = 0; i < ArrayParts; i++) list.Add(null);
                        for (int i = 0; i < list.Count; i++)
                            if (!(list[i] as Object)) list[i] = MakePart(c, f.Name + i, ft.GetGenericArguments()[0], level);
                        f.SetValue(c, list);
                    }
                }
        }

        static bool Part(Type t, int level)
        {
            return (t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
                && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour)))
                && (level <= PrefabDepth || t.Assembly == typeof(Resources).Assembly);
        }

        static Object MakePart(Component owner, string name, Type type, int level)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(owner.transform, false);
            if (type == typeof(GameObject)) return child;
            if (type == typeof(Transform)) return child.transform;
            AddReadWidgets(child, type);
            Component part = child.AddComponent(type);
            Fill(part, level + 1);
            return part;
        }

        // A part whose code reads a widget or a panel from itself (this.GetComponent<UIWidget>()) sits on it in a prefab:
        // found in the code as ldarg.0 followed by a call of GetComponent<T>.
        static void AddReadWidgets(GameObject go, Type type)
        {
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                MethodBody body = m.GetMethodBody();
                byte[] il = body != null ? body.GetILAsByteArray() : new byte[0];
                for (int i = 0; i + 5 < il.Length; i++)
                {
                    if (il[i] != 0x02 || (il[i + 1] != 0x28 && il[i + 1] != 0x6F)) continue;
                    MethodInfo called = null;
                    try { called = type.Module.ResolveMethod(BitConverter.ToInt32(il, i + 2)) as MethodInfo; }
                    catch (ArgumentException) { }
                    Type t = called != null && called.IsGenericMethod && called.Name == "GetComponent" ? called.GetGenericArguments()[0] : null;
                    if (t != null && (typeof(UIWidget).IsAssignableFrom(t) || t == typeof(UIPanel)) && !go.GetComponent(t)) go.AddComponent(t);
                }
            }
        }
    }
}
