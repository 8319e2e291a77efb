// Stand-in for the Unity engine's player loop: the scene's objects and the frames (EngineLoop, driven by the host and tests).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        // Components that got OnEnable (enabled, object active), in that order: they get Start/Update.
        static readonly List<Component> enabledOnes = new List<Component>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static int buildingAssets, quiet;
        static bool inFrame, endPhase;

        internal static bool BeforeEndOfFrame { get { return inFrame && !endPhase; } }

        // The scene's root objects, in creation order.
        public static List<GameObject> Roots
        {
            get
            {
                List<GameObject> roots = new List<GameObject>();
                foreach (GameObject go in objects)
                    if (go.transform.parent == null) roots.Add(go);
                return roots;
            }
        }

        internal static GameObject[] SceneObjects() { return objects.ToArray(); }
        internal static void Register(GameObject go) { if (!go.asset) objects.Add(go); }

        // One frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end-of-frame coroutines, Destroy.
        public static void Step()
        {
            int rate = Application.targetFrameRate;
            // Each frame moves the clock by exactly 1/targetFrameRate seconds, or by 1/30 when no
            // rate is set, where Unity measures the real time that has passed; at 30 frames a
            // second, Run(30) moves Time.now by 1 second.
            Time.Advance(1.0 / (rate > 0 ? rate : 30));
            inFrame = true;
            try
            {
                foreach (Component c in enabledOnes.ToArray())
                    if (c.live && !c.started) { c.started = true; Messages.Call(c, "Start"); }
                while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-6)
                {
                    Time.fixedNow += Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    try { CallAll("FixedUpdate"); }
                    finally { Time.inFixedStep = false; }
                }
                CallAll("Update");
                RunInvokes();
                RunCoroutines(false);
                CallAll("LateUpdate");
                endPhase = true;
                RunCoroutines(true);
                DestroyDue();
            }
            finally { inFrame = endPhase = false; }
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        public static void RunFor(float seconds)
        {
            double end = Time.unscaledNow + seconds - 1e-6;
            while (Time.unscaledNow < end) Step();
        }

        // Sends OnApplicationQuit to every behaviour of the scene.
        public static void Quit()
        {
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed) Messages.Call(c, "OnApplicationQuit");
        }

        // For tests: an empty scene, no prefabs cached, the clock at 0.
        public static void Reset()
        {
            foreach (GameObject go in Roots) DestroyNow(go);
            objects.Clear();
            enabledOnes.Clear();
            doomed.Clear();
            coroutines.Clear();
            invokes.Clear();
            buildingAssets = quiet = 0;
            Resources.ClearCache();
            SceneManagement.SceneManager.ResetScene();
            Time.Reset();
        }

        static void CallAll(string message)
        {
            foreach (Component c in enabledOnes.ToArray())
                if (c.live && c.started) Messages.Call(c, message);
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.cancelled || inv.at > Time.now + 1e-6) continue;
                if (!inv.owner) { inv.cancelled = true; continue; }
                if (inv.repeatRate > 0) inv.at += inv.repeatRate;
                else inv.cancelled = true;
                CallInvoked(inv.owner, inv.methodName);
            }
            invokes.RemoveAll(i => i.cancelled);
        }

        static void CallInvoked(MonoBehaviour target, string methodName)
        {
            System.Reflection.MethodInfo m = Messages.FindReceiver(target.GetType(), methodName, null);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called."); return; }
            try { Messages.Invoke(m, target, null); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.owner) co.done = true;
                else if (co.Ready(endOfFrame)) co.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
                if (ReferenceEquals(co.owner, owner)) co.done = true;
        }

        // Brings one component in line with its object's state: Awake when the object is first active,
        // OnEnable/OnDisable as it (or its object) turns on or off; coroutines stop with the object.
        internal static void Refresh(Component c)
        {
            if (quiet > 0 || c.destroyed || c.retired || c.go.asset || c.go.destroyed) return;
            GameObject go = c.go;
            bool active = go.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                Messages.Call(c, "Awake");
                if (c.destroyed || go.destroyed) return;
                active = go.activeInHierarchy;
            }
            Behaviour b = c as Behaviour;
            bool on = active && (b == null || b.enabled);
            if (on && !c.live)
            {
                c.live = true;
                enabledOnes.Add(c);
                Messages.Call(c, "OnEnable");
            }
            else if (!on && c.live)
            {
                c.live = false;
                RemoveRef(enabledOnes, c);
                Messages.Call(c, "OnDisable");
            }
            if (!active && c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
        }

        internal static void Refresh(GameObject go)
        {
            if (quiet > 0 || go.asset || go.destroyed) return;
            foreach (Component c in go.components.ToArray()) Refresh(c);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        // By reference: a destroyed Object equals every other destroyed one.
        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (!obj) return;
            GameObject go = obj as GameObject ?? (obj as Component)?.go;
            if (go != null && go.asset) Debug.LogError("Destroying assets is not permitted to avoid data loss.");
            else doomed.Add(new KeyValuePair<Object, double>(obj, Time.now + delay));
        }

        static void DestroyDue()
        {
            for (int round = 0; round < 100; round++)
            {
                List<KeyValuePair<Object, double>> due = doomed.FindAll(d => d.Value <= Time.now + 1e-6);
                if (due.Count == 0) return;
                doomed.RemoveAll(d => d.Value <= Time.now + 1e-6);
                foreach (KeyValuePair<Object, double> d in due) DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
            {
                DestroyTree(go);
                Transform parent = go.transform.parent;
                if (parent != null) RemoveRef(parent.children, go.transform);
            }
            else if (c is Transform) Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
            else if (c != null)
            {
                Retire(c);
                c.destroyed = true;
                RemoveRef(c.go.components, c);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Retire(c);
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            RemoveRef(objects, go);
        }

        // OnDisable and OnDestroy (only if it was ever awake, as Unity does); its coroutines and invokes stop.
        static void Retire(Component c)
        {
            if (c.destroyed || c.retired) return;
            c.retired = true;
            if (c.live)
            {
                c.live = false;
                RemoveRef(enabledOnes, c);
                Messages.Call(c, "OnDisable");
            }
            if (c.awoken) Messages.Call(c, "OnDestroy");
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopCoroutines(mb);
                foreach (Invocation inv in invokes)
                    if (ReferenceEquals(inv.owner, mb)) inv.cancelled = true;
            }
        }
    }
}
