// Stand-in for the part of the Unity engine that drives scripts: the scene's objects, the
// messages called by name (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, ...), the
// coroutines, Instantiate and Destroy, and the frame loop. Not a rebuilt engine: no rendering,
// audio or physics solver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, double at)> pendingDestroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int quiet;

        /// <summary>Frames run so far.</summary>
        internal static int frameCount { get; private set; }

        /// <summary>Empties the scene and the engine's clocks and input, as a new start does.</summary>
        internal static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            frameCount = 0;
            quiet = 0;
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            GUI.Reset();
            Application.Reset();
            PathologicalGames.PoolManager.Pools.Clear();
        }

        /// <summary>Objects made from here to EndScene get no message until EndScene.</summary>
        public static void BeginScene() { Reset(); quiet++; }

        /// <summary>Awake and OnEnable for the active objects, as Unity does when a scene loads.</summary>
        public static void EndScene()
        {
            quiet--;
            foreach (GameObject g in objects.ToList())
                if (g.activeInHierarchy) ActiveChanged(g, true);
        }

        /// <summary>Takes an object and all below it out of the running scene, as a prefab asset.</summary>
        public static void MakePrefab(GameObject go)
        {
            foreach (Transform t in go.transform.Subtree())
            {
                t.gameObject.inScene = false;
                objects.Remove(t.gameObject);
            }
        }

        /// <summary>The scene object of this name, active or not.</summary>
        public static GameObject Find(string name) => objects.FirstOrDefault(g => g.name == name && !g.destroyed);

        public static IEnumerable<GameObject> AllObjects() => objects.Where(g => !g.destroyed);
        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed && g.activeInHierarchy);
        internal static bool IsLive(Component c) => !c.destroyed && c.gameObject.inScene && c.gameObject.activeInHierarchy;
        static bool Runs(Behaviour b) => b.enabled && IsLive(b);

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void ComponentAdded(Component c)
        {
            if (quiet > 0 || !c.gameObject.inScene || !c.gameObject.activeInHierarchy) return;
            Wake(c);
        }

        static void Wake(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (!mb.awoken) { mb.awoken = true; Message(mb, "Awake"); }
                if (mb.enabled && IsLive(mb) && !mb.live) { mb.live = true; Message(mb, "OnEnable"); }
            }
            else if (!(c is Behaviour b) || b.enabled) c.EngineEnable(true);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (quiet > 0 || !go.inScene) return;
            foreach (Component c in go.components.ToList())
            {
                if (c.destroyed) continue;
                if (active) { if (go.activeInHierarchy) Wake(c); }
                else if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    StopCoroutines(mb);
                }
                else c.EngineEnable(false);
            }
        }

        internal static void EnabledChanged(Behaviour b, bool on)
        {
            if (quiet > 0 || !IsLive(b)) return;
            if (!(b is MonoBehaviour mb)) b.EngineEnable(on);
            else if (on) Wake(mb);
            else Disable(mb);
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.live) return;
            mb.live = false;
            Message(mb, "OnDisable");
        }

        public static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a method by name, private ones too; null when the script has none.</summary>
        internal static object Call(Component target, string name, object arg = null)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg))
                arg = Convert.ChangeType(arg, ps[0].ParameterType);
            try { return m.Invoke(target, ps.Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + " in " + target.GetType().Name + "." + name + ": " + e.InnerException.Message);
                return null;
            }
        }

        /// <summary>A message as Unity sends it: one that returns IEnumerator runs as a coroutine.</summary>
        public static void Message(MonoBehaviour target, string name, object arg = null)
        {
            if (Call(target, name, arg) is IEnumerator routine) StartCoroutine(target, routine);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            if (routine == null) { co.done = true; return co; }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner))
                co.done = true;
        }

        static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + " in coroutine of " + co.owner.GetType().Name + ": " + e.Message);
                co.done = true;
                return;
            }
            co.resumeFrame = frameCount + 1;
            // Any yielded value other than WaitForSeconds or an unfinished Coroutine resumes in
            // the next frame's coroutine pass after Update, unlike Unity, where WaitForFixedUpdate
            // and WaitForEndOfFrame resume at their own points of the frame.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.timeAsDouble + w.seconds : 0;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.done && (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)) co.done = true;
                if (co.done || frameCount < co.resumeFrame || Time.timeAsDouble < co.resumeAt - 1e-9) continue;
                if (co.routine.Current is Coroutine inner && !inner.done) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            pendingDestroys.Add((obj, Time.timeAsDouble + t));
        }

        /// <summary>
        /// No OnDestroy message is sent for a destroyed script or object, unlike Unity, which sends
        /// OnDestroy to each script that has woken.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActiveChanged(go, false);
                foreach (Transform t in go.transform.Subtree().ToList())
                {
                    if (t != go.transform && t.gameObject.activeInHierarchy) ActiveChanged(t.gameObject, false);
                    foreach (Component c in t.gameObject.components) c.destroyed = true;
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.SetParent(null, false);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) Disable(mb);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        /// <summary>
        /// A deep copy of the object's hierarchy, named "X(Clone)"; references inside the hierarchy
        /// point into the copy. The copy gets Awake and OnEnable once it is whole.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            quiet++;
            GameObject root;
            try
            {
                root = CopyTree(src, null, map);
                root.name = src.name + "(Clone)";
                if (position.HasValue) root.transform.position = position.Value;
                if (rotation.HasValue) root.transform.rotation = rotation.Value;
                foreach (Object o in map.Values.ToList())
                    if (o is Component c && !(c is Transform)) Remap(c, map);
            }
            finally { quiet--; }
            foreach (Transform t in root.transform.Subtree().ToList())
                if (t.gameObject.activeInHierarchy) ActiveChanged(t.gameObject, true);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)c.ShallowCopy();
                copy.gameObject = go;
                if (copy is Behaviour b) { b.awoken = false; b.started = false; b.live = false; }
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children.ToList())
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Only fields holding an Object or an array of Objects are pointed into the copy; a List
        /// of references is left as it is, unlike Unity, which remaps references in serialized
        /// lists too.
        /// </summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                }
        }

        static List<MonoBehaviour> Behaviours() => LiveObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        static void Broadcast(string name)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!Runs(mb) || Method(mb.GetType(), name) == null) continue;
                if (!mb.started) { mb.started = true; Message(mb, "Start"); if (!Runs(mb)) continue; }
                Message(mb, name);
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && Runs(mb)) { mb.started = true; Message(mb, "Start"); }
        }

        /// <summary>
        /// One frame of realDelta seconds: Start for new scripts, FixedUpdate and the physics step
        /// once per fixedDeltaTime of scaled time, Update, coroutines, LateUpdate, rendering and
        /// OnGUI, then the deferred Destroy.
        /// </summary>
        public static void Frame(float realDelta = 0.02f)
        {
            // Each frame lasts realDelta, 0.02 s unless given, unlike Unity, whose frame time
            // comes from the real clock.
            frameCount++;
            Time.BeginFrame(realDelta);
            RunStarts();
            while (Time.TakeFixedStep())
            {
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.inFixedStep = false;
            Broadcast("Update");
            foreach (GameObject g in LiveObjects().ToList())
                foreach (Component c in g.components.ToList())
                    if (!(c is Behaviour b) || b.enabled) c.EngineUpdate(Time.deltaTime);
            RunCoroutines();
            Broadcast("LateUpdate");
            Camera.RenderAll();
            GUI.BeginFrame();
            Broadcast("OnGUI");
            foreach (var d in pendingDestroys.Where(d => d.at <= Time.timeAsDouble + 1e-9).ToList())
            {
                pendingDestroys.Remove(d);
                DestroyNow(d.obj);
            }
            Input.EndFrame();
        }
    }
}
