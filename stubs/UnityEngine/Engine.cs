// Stand-in for the Unity engine: the player loop the host drives (frames, messages, coroutines,
// invokes, destroys, scene loads, prefabs and resources).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const int DontDestroyScene = -1;
        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<(Object obj, float at)> toDestroy = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
        static readonly Dictionary<string, List<Object>> resources = new Dictionary<string, List<Object>>();
        static readonly List<(string name, int index, Action build)> scenes = new List<(string, int, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static (int index, AsyncOperation op)? pendingLoad;
        static int nextSceneHandle = 1;
        internal static int ActiveSceneHandle;
        internal static readonly Dictionary<int, int> SceneIndexOfHandle = new Dictionary<int, int>();
        internal static int CurrentCreationScene;
        internal static bool Building;
        public static bool QuitRequested;
        internal static bool InEndOfFrame;

        /// <summary>Scenes the host registers: name, build index and the builder that makes its objects.</summary>
        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            scenes.RemoveAll(s => s.index == buildIndex);
            scenes.Add((name, buildIndex, build));
        }
        internal static string SceneName(int index) => scenes.FirstOrDefault(s => s.index == index).name;
        internal static int SceneIndex(string name) => scenes.Any(s => s.name == name) ? scenes.First(s => s.name == name).index : -1;
        internal static int SceneCount => scenes.Count;

        /// <summary>Registers an asset (prefab, sprite, clip) under a Resources path; a path holds one asset of each type.</summary>
        public static void RegisterResource(string path, Object asset)
        {
            if (!resources.TryGetValue(path, out List<Object> l)) resources[path] = l = new List<Object>();
            l.RemoveAll(o => o.GetType() == asset.GetType());
            l.Add(asset);
        }
        internal static Object LoadResource(string path, Type t = null) =>
            resources.TryGetValue(path, out List<Object> l) ? l.FirstOrDefault(o => o && (t == null || t.IsInstanceOfType(o))) : null;

        /// <summary>Makes an asset outside every scene: a prefab gets no messages and is not found.</summary>
        public static T MakeAsset<T>(Func<T> build)
        {
            int old = CurrentCreationScene; bool b = Building;
            CurrentCreationScene = 0; Building = true;
            try { return build(); } finally { CurrentCreationScene = old; Building = b; }
        }

        /// <summary>Clears every object, routine, resource and scene: a new start of the player.</summary>
        public static void Reset()
        {
            all.Clear(); toDestroy.Clear(); routines.Clear(); invokes.Clear(); started.Clear();
            resources.Clear(); scenes.Clear(); methodCache.Clear(); pendingLoad = null;
            SceneIndexOfHandle.Clear(); ActiveSceneHandle = 0; CurrentCreationScene = 0; Building = false;
            QuitRequested = false; SceneManager.ClearEvents();
            ResetGameStatics();
            Time.Reset(); Input.Reset(); Application.Reset(); PlayerPrefs.Reload(); Screen.Reload(); QualitySettings.Reload(); Cursor.Reset();
            Camera.ResetStatics();
            SynchronizationContext.SetSynchronizationContext(mainThread = new MainThreadContext());
        }

        // A new start of the player is a new process: the game's static references to objects and
        // its static events start empty.
        static void ResetGameStatics()
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a == typeof(Object).Assembly || !a.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine")) continue;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters && (typeof(Object).IsAssignableFrom(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType)))
                            f.SetValue(null, null);
            }
        }

        /// <summary>Loads a scene at once (the host's first scene).</summary>
        public static void LoadFirstScene(int index) { DoLoad(index); }
        public static void LoadFirstScene(string name) => DoLoad(SceneIndex(name) >= 0 ? SceneIndex(name) : throw new ArgumentException("Scene '" + name + "' is not registered"));

        internal static void Register(GameObject go) => all.Add(go);
        internal static IEnumerable<GameObject> AllGameObjects() => all.Where(g => g.Live).ToList();

        internal static List<Object> FindObjects(Type t, bool includeInactive)
        {
            List<Object> l = new List<Object>();
            foreach (GameObject g in AllGameObjects())
            {
                if (!g.InScene || (!includeInactive && !g.activeInHierarchy)) continue;
                if (t.IsInstanceOfType(g)) l.Add(g);
                foreach (Component c in g.components.ToArray())
                    if (c.Live && t.IsInstanceOfType(c) && (includeInactive || !(c is Behaviour b) || b.enabled)) l.Add(c);
            }
            return l;
        }

        internal static GameObject FindGameObject(string path)
        {
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject g in AllGameObjects())
            {
                if (!g.InScene || !g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
                Transform t = g.transform; bool ok = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.parent;
                    if (t == null || t.gameObject.name != parts[i]) { ok = false; break; }
                }
                if (ok && (!rooted || t.parent == null)) return g;
            }
            return null;
        }

        // ---------------------------------------------------------------- messages

        internal static MethodInfo Method(Type t, string name)
        {
            if (methodCache.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type x = t; x != null && x != typeof(Behaviour); x = x.BaseType)
            {
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(mi => mi.Name == name && !mi.IsGenericMethod && mi.GetParameters().Length <= 1).OrderBy(mi => mi.GetParameters().Length).FirstOrDefault();
                if (m != null) break;
            }
            methodCache[(t, name)] = m;
            return m;
        }

        internal static bool Has(Behaviour mb, string name) => Method(mb.GetType(), name) != null;

        internal static object CallMessage(Behaviour mb, string name, object arg = null)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg };
            if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) args = new object[] { null };
            object r;
            try { r = m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            catch (Exception e) { Debug.LogException(e); return null; }
            if (r is IEnumerator en && mb is MonoBehaviour m2 && m2) m2.StartCoroutine(en);
            return r;
        }

        static void Send(Behaviour b, string name) => CallMessage(b, name);

        /// <summary>
        /// What the engine's serializer gives a new component: serialized fields left null get an
        /// empty string, list or array, a new event, or a new instance of a serializable class.
        /// </summary>
        internal static void SerializedDefaults(object o, int depth = 0)
        {
            if (depth > 6) return;
            foreach (FieldInfo f in AllFields(o.GetType()))
            {
                if (f.IsInitOnly || f.IsNotSerialized || f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                if (f.GetValue(o) != null) continue;
                Type t = f.FieldType;
                object v = null;
                if (t == typeof(string)) v = "";
                else if (t.IsArray && t.GetArrayRank() == 1) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                else if (typeof(Events.UnityEventBase).IsAssignableFrom(t) && !t.IsAbstract) v = Activator.CreateInstance(t);
                else if (t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t))
                {
                    v = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                        ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                    SerializedDefaults(v, depth + 1);
                }
                if (v != null) f.SetValue(o, v);
            }
        }

        internal static void OnComponentAdded(Component c)
        {
            GameObject g = c.gameObject;
            if (Building || !g.InScene || !g.activeInHierarchy) return;
            if (c is Behaviour mb)
            {
                CallMessage(mb, "Awake");
                if (mb.enabled && mb) CallMessage(mb, "OnEnable");
            }
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (Building || !b.gameObject.InScene || !b.gameObject.activeInHierarchy || !b.gameObject.awakened) return;
            Send(b, b.enabled ? "OnEnable" : "OnDisable");
        }

        /// <summary>Awake (first time) and OnEnable for every behaviour below go that just became active.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants().ToList())
            {
                GameObject g = t.gameObject;
                if (!g.Live || !g.activeInHierarchy) continue;
                bool first = !g.awakened;
                g.awakened = true;
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is Behaviour mb) || !mb) continue;
                    if (first) CallMessage(mb, "Awake");
                    if (mb && mb.enabled && g.activeInHierarchy) CallMessage(mb, "OnEnable");
                }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants().ToList())
            {
                GameObject g = t.gameObject;
                if (!g.awakened) continue;
                if (!g.activeSelf && g != go) continue;
                foreach (Component c in g.components.ToArray())
                    if (c is Behaviour mb && mb && mb.enabled) { CallMessage(mb, "OnDisable"); }
                routines.RemoveAll(r => r.owner.gameObject == g);
            }
        }

        // ---------------------------------------------------------------- destroy

        internal static void ScheduleDestroy(Object o, float t) => toDestroy.Add((o, Time.time + t));

        internal static void DestroyNow(Object o)
        {
            if (!o.Live) return;
            if (o is GameObject g)
            {
                foreach (Transform c in g.transform.children.ToArray()) DestroyNow(c.gameObject);
                bool wasActive = g.InScene && g.activeInHierarchy && g.awakened;
                foreach (Component c in g.components.ToArray())
                {
                    if (c is Behaviour mb && g.awakened && g.InScene)
                    {
                        if (wasActive && mb.enabled) CallMessage(mb, "OnDisable");
                        CallMessage(mb, "OnDestroy");
                    }
                    c.destroyed = true;
                }
                g.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                routines.RemoveAll(r => r.owner.gameObject == g);
                invokes.RemoveAll(i => i.owner.gameObject == g);
                all.Remove(g);
            }
            else if (o is Transform tr) DestroyNow(tr.gameObject);
            else if (o is Component comp)
            {
                if (comp is Behaviour mb && comp.gameObject.awakened && comp.gameObject.InScene)
                {
                    if (mb.enabled && comp.gameObject.activeInHierarchy) CallMessage(mb, "OnDisable");
                    CallMessage(mb, "OnDestroy");
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                routines.RemoveAll(r => r.owner == comp);
                invokes.RemoveAll(i => i.owner == comp);
            }
            else o.destroyed = true;
        }

        // ---------------------------------------------------------------- instantiate

        internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot, bool worldStays)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                // Assets other than GameObjects and components are copied by a shallow
                // MemberwiseClone here, so lists and class instances they hold stay shared with
                // the original. Unity's Instantiate copies them through serialization.
                Object copy = (Object)CloneShallow(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            bool b = Building; Building = true;
            int oldScene = CurrentCreationScene;
            CurrentCreationScene = parent != null ? parent.root.gameObject.sceneHandle : b ? oldScene : ActiveSceneHandle;
            GameObject dst;
            try
            {
                dst = CopyTree(src, map);
                foreach (KeyValuePair<object, object> kv in map.ToList())
                    if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
                foreach (KeyValuePair<object, object> kv in map.ToList()) if (kv.Key is Animator sa) ((Animator)kv.Value).ShareController(sa);
                dst.name = src.name + "(Clone)";
                if (parent != null) dst.transform.SetParent(parent, worldStays);
                if (pos.HasValue) dst.transform.position = pos.Value;
                if (rot.HasValue) dst.transform.rotation = rot.Value;
            }
            finally { Building = b; CurrentCreationScene = oldScene; }
            if (!Building && dst.InScene && dst.activeInHierarchy) Activate(dst);
            return original is GameObject ? dst : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name);
            if (src.transform is RectTransform sr)
            {
                RectTransform r = (RectTransform)g.AddComponent(typeof(RectTransform));
                r.anchoredPosition = sr.anchoredPosition; r.sizeDelta = sr.sizeDelta;
                r.anchorMin = sr.anchorMin; r.anchorMax = sr.anchorMax; r.pivot = sr.pivot;
            }
            map[src] = g; map[src.transform] = g.transform;
            g.tag = src.tag; g.layer = src.layer; g.isStatic = src.isStatic; g.activeSelfValue = src.activeSelfValue;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || !c.Live) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform ch in src.transform.children)
            {
                GameObject cg = CopyTree(ch.gameObject, map);
                cg.transform.SetParent(g.transform, false);
            }
            return g;
        }

        static IEnumerable<FieldInfo> AllFields(Type t)
        {
            for (Type x = t; x != null && x != typeof(Object); x = x.BaseType)
                foreach (FieldInfo f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in AllFields(src.GetType()))
            {
                if (f.IsInitOnly || f.IsNotSerialized) continue;
                bool engineField = f.DeclaringType.Assembly == typeof(Object).Assembly;
                if (engineField ? f.DeclaringType == typeof(Component)
                    : !(f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)) continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType && t.Namespace == "UnityEngine") return v;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) l.Add(CopyValue(e, map));
                return l;
            }
            if (v is Events.UnityEventBase ev) return ev.CopyFor(map);
            if (t.IsSerializable && t.IsClass && !(v is Delegate))
            {
                if (map.TryGetValue(v, out object done)) return done;
                object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                map[v] = n;
                CopyFields(v, n, map);
                return n;
            }
            return v;
        }

        static object CloneShallow(object o) => typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);

        // ---------------------------------------------------------------- coroutines and invokes

        internal class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object wait;
            public float until;
            public Coroutine handle;
            public IEnumerator top;
            public int frame;
        }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, repeat;
        }

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e)
        {
            Routine r = new Routine { owner = mb, top = e, handle = new Coroutine() };
            r.handle.routine = r;
            r.stack.Push(e);
            // On an inactive object, the routine is marked done without running and nothing is
            // logged. Unity logs an error that the coroutine couldn't be started.
            if (!mb.gameObject.activeInHierarchy) { r.handle.done = true; return r.handle; }
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        internal static void StopRoutines(MonoBehaviour mb, Func<Routine, bool> which)
        {
            foreach (Routine r in routines.Where(x => x.owner == mb && which(x)).ToList()) { routines.Remove(r); r.handle.done = true; }
        }

        static bool Ready(Routine r, bool endOfFrame)
        {
            // What yielded this frame waits at least until the next one (end of frame aside).
            if (!endOfFrame && r.frame == Time.frameCount) return false;
            switch (r.wait)
            {
                case null: return !endOfFrame;
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= r.until;
                case WaitForSecondsRealtime _: return !endOfFrame && Time.realtimeSinceStartup >= r.until;
                case Coroutine c: return !endOfFrame && c.done;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                case CustomYieldInstruction cy: return !endOfFrame && !cy.keepWaiting;
                default: return !endOfFrame;
            }
        }

        static void Advance(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator e = r.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); more = false; r.stack.Clear(); break; }
                if (!routines.Contains(r)) return;
                if (!more) { r.stack.Pop(); r.wait = null; if (r.stack.Count == 0) break; continue; }
                object y = e.Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.wait = y;
                r.frame = Time.frameCount;
                if (y is WaitForSeconds w) r.until = Time.time + w.seconds;
                if (y is WaitForSecondsRealtime wr) r.until = Time.realtimeSinceStartup + wr.seconds;
                return;
            }
            routines.Remove(r);
            r.handle.done = true;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r)) continue;
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); r.handle.done = true; continue; }
                if (Ready(r, endOfFrame)) Advance(r);
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat) =>
            invokes.Add(new Invocation { owner = mb, method = method, at = Time.time + delay, repeat = repeat });
        internal static void CancelInvokes(MonoBehaviour mb, string method) =>
            invokes.RemoveAll(i => i.owner == mb && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour mb, string method) =>
            invokes.Any(i => i.owner == mb && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(x => x.at <= Time.time).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                if (i.owner && (i.owner.gameObject.activeInHierarchy || i.repeat <= 0)) CallMessage(i.owner, i.method);
            }
        }

        // ---------------------------------------------------------------- the frame

        static List<Behaviour> LiveBehaviours() =>
            AllGameObjects().Where(g => g.InScene && g.activeInHierarchy && g.awakened)
                .SelectMany(g => g.components.OfType<Behaviour>()).Where(m => m && m.enabled).ToList();

        static void Each(List<Behaviour> list, string message)
        {
            foreach (Behaviour mb in list)
                if (mb && mb.enabled && mb.gameObject.activeInHierarchy && started.Contains(mb)) CallMessage(mb, message);
        }

        /// <summary>Runs one frame of dt seconds (scaled by Time.timeScale).</summary>
        public static void Step(float dt = 1f / 30f)
        {
            Time.Advance(dt);
            foreach (Behaviour mb in LiveBehaviours())
            {
                if (started.Contains(mb) || !mb || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                started.Add(mb);
                CallMessage(mb, "Start");
            }
            List<Behaviour> live = LiveBehaviours();
            Time.inFixedStep = true;
            // FixedUpdate and the physics step run exactly once per frame with the frame's scaled
            // dt. Unity runs them at fixed steps of Time.fixedDeltaTime, zero or more times a
            // frame.
            Each(live, "FixedUpdate");
            Physics.Step(Time.deltaTime);
            Time.inFixedStep = false;
            Input.BeginFrame();
            Each(live, "Update");
            RunInvokes();
            RunRoutines(false);
            mainThread?.Run();
            Each(LiveBehaviours(), "LateUpdate");
            Camera.RenderAll();
            // OnGUI gets each queued input event and then one Repaint, without the Layout event
            // Unity sends before each of them.
            foreach (Event e in Input.TakeEvents())
            {
                Event.current = e;
                Each(LiveBehaviours(), "OnGUI");
            }
            Event.current = new Event { type = EventType.Repaint };
            Each(LiveBehaviours(), "OnGUI");
            Event.current = null;
            RunRoutines(true);
            EndOfFrame();
            Input.EndFrame();
        }

        static void EndOfFrame()
        {
            foreach ((Object obj, float at) d in toDestroy.Where(x => x.at <= Time.time).ToList())
            {
                toDestroy.Remove(d);
                DestroyNow(d.obj);
            }
            started.RemoveWhere(m => !m);
            if (pendingLoad.HasValue)
            {
                (int index, AsyncOperation op) p = pendingLoad.Value;
                pendingLoad = null;
                DoLoad(p.index);
                // The load and its operation complete at the end of the current frame, with
                // progress jumping straight to 1. allowSceneActivation is never consulted, while
                // Unity holds such a load at 0.9 until the flag is true.
                if (p.op != null) { p.op.progress = 1; p.op.isDone = true; p.op.Complete(); }
            }
        }

        // The main thread's SynchronizationContext, as Unity's: callbacks posted to it from other
        // threads (the events of System.Net.WebClient's async calls) run in the next frame.
        static MainThreadContext mainThread;
        sealed class MainThreadContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) => posted.Enqueue((d, state));
            public override SynchronizationContext CreateCopy() => this;
            internal void Run()
            {
                for (int n = posted.Count; n > 0 && posted.TryDequeue(out (SendOrPostCallback d, object state) p); n--)
                {
                    try { p.d(p.state); } catch (Exception e) { Debug.LogException(e); }
                }
            }
        }

        internal static void RequestLoad(int index, AsyncOperation op)
        {
            if (!scenes.Any(s => s.index == index)) throw new ArgumentException("Scene with build index " + index + " is not registered");
            pendingLoad = (index, op);
        }

        static void DoLoad(int index)
        {
            (string name, int index, Action build) s = scenes.First(x => x.index == index);
            foreach (GameObject g in AllGameObjects().Where(g => g.transform.parent == null && g.sceneHandle > 0).ToList())
                DestroyNow(g);
            int handle = nextSceneHandle++;
            SceneIndexOfHandle[handle] = index;
            ActiveSceneHandle = handle;
            int old = CurrentCreationScene; bool b = Building;
            CurrentCreationScene = handle; Building = true;
            try { s.build(); }
            finally { CurrentCreationScene = old; Building = b; }
            Time.levelLoadTime = Time.time;
            foreach (GameObject g in AllGameObjects().Where(g => g.sceneHandle == handle && g.transform.parent == null).ToList())
                if (g.Live && g.activeInHierarchy) Activate(g);
            SceneManager.RaiseLoaded(new Scene(handle));
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { internal Engine.Routine routine; internal bool done; }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// Ready treats this like null here, so the routine resumes in the next frame's coroutine pass.
    /// Unity resumes it after the next FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime(float s) { seconds = s; }
        public override bool keepWaiting => false;
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> p; public WaitUntil(Func<bool> p) { this.p = p; }
        public override bool keepWaiting => !p();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> p; public WaitWhile(Func<bool> p) { this.p = p; }
        public override bool keepWaiting => p();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
        public int priority;
        public event Action<AsyncOperation> completed;
        internal void Complete() => completed?.Invoke(this);
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout = true;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public Coroutine StartCoroutine(string method) => StartCoroutine(method, null);
        public Coroutine StartCoroutine(string method, object value)
        {
            MethodInfo m = Engine.Method(GetType(), method);
            object e = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine c = StartCoroutine((IEnumerator)e);
            if (c.routine != null) nameOf[c.routine] = method;
            return c;
        }
        readonly Dictionary<Engine.Routine, string> nameOf = new Dictionary<Engine.Routine, string>();
        public void StopCoroutine(IEnumerator routine) => Engine.StopRoutines(this, r => r.top == routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.StopRoutines(this, r => r.handle == routine); }
        public void StopCoroutine(string method) => Engine.StopRoutines(this, r => nameOf.TryGetValue(r, out string n) && n == method);
        public void StopAllCoroutines() => Engine.StopRoutines(this, r => true);
        public void Invoke(string method, float time) => Engine.AddInvoke(this, method, time, 0);
        public void InvokeRepeating(string method, float time, float repeat) => Engine.AddInvoke(this, method, time, Math.Max(repeat, 0.0001f));
        public void CancelInvoke() => Engine.CancelInvokes(this, null);
        public void CancelInvoke(string method) => Engine.CancelInvokes(this, method);
        public bool IsInvoking() => Engine.IsInvoking(this, null);
        public bool IsInvoking(string method) => Engine.IsInvoking(this, method);
        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Awake and OnEnable are not called here, unlike Unity's CreateInstance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }
}
