// Stand-in for the Unity engine: the player loop. It builds scenes from code that the host
// registers, calls the scripts' messages by name as the engine does, runs coroutines, invokes,
// physics and destruction, and steps game time at a fixed frame step (not the wall clock).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>What the host (the example and the tests) may do: scenes, time, network, pause.</summary>
    public static class EngineHost
    {
        public const float FrameStep = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Task> pendingRequests = new List<Task>();
        internal static readonly List<KeyValuePair<string, AsyncOperation>> asyncLoads = new List<KeyValuePair<string, AsyncOperation>>();
        internal static string pendingScene;
        internal static event Action FrameUpdate;
        internal static event Action Resetting;

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static List<Component> building;
        static int suspended;
        static double time, unscaledTime, fixedAccumulator;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Starts the game anew: everything goes, time restarts, the scene is built.</summary>
        public static void StartGame(string firstScene)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parentTransform == null && !go.destroyed) DestroyNow(go);
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            asyncLoads.Clear();
            touching.Clear();
            pendingScene = null;
            time = unscaledTime = fixedAccumulator = 0;
            Time.time = Time.unscaledTime = 0;
            Time.timeScale = 1f;
            Resetting?.Invoke();
            Load(firstScene);
        }

        /// <summary>Runs that much game time in frames of FrameStep.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < frames; i++) Frame();
            PlayerPrefs.Save();
        }

        public static void SetInternetReachable(bool reachable) { Application.reachable = reachable; }

        /// <summary>The application goes to the background (true) and back (false).</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && b.gameObject.activeInHierarchy)
                    Call(b, "OnApplicationPause", paused);
        }

        internal static IEnumerable<T> FindActive<T>() where T : Component
        {
            foreach (Component c in components.ToArray())
                if (c is T t && !c.destroyed && c.gameObject.activeInHierarchy) yield return t;
        }

        internal static IEnumerable<Collider> LiveColliders()
        {
            foreach (Collider c in FindActive<Collider>())
                if (c.enabled) yield return c;
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Register(Component c)
        {
            components.Add(c);
            if (building != null) building.Add(c);
        }

        static void Frame()
        {
            unscaledTime += FrameStep;
            time += FrameStep * Time.timeScale;
            Time.unscaledDeltaTime = FrameStep;
            Time.unscaledTime = (float)unscaledTime;
            Time.time = (float)time;
            RunStarts();
            fixedAccumulator += FrameStep * Time.timeScale;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                CallAll("FixedUpdate");
                PhysicsStep();
                Time.inFixedStep = false;
                RunStarts();
            }
            CallAll("Update");
            RunCoroutines();
            foreach (Animator a in FindActive<Animator>()) a.Step(Time.deltaTime);
            FrameUpdate?.Invoke();
            CallAll("LateUpdate");
            // The frame blocks for up to fifteen seconds on every started web request, so a WWW
            // begun during a frame has usually finished by the next frame, unlike Unity, where a
            // download can span many frames.
            if (pendingRequests.Count > 0)
            {
                Task.WaitAll(pendingRequests.ToArray(), TimeSpan.FromSeconds(15));
                pendingRequests.Clear();
            }
            EndOfFrame();
        }

        static void RunStarts()
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && !b.started && b.enabledCalled && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        static void CallAll(string message)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && b.started && b.enabledCalled && !b.destroyed)
                    Call(b, message);
        }

        static void EndOfFrame()
        {
            foreach (KeyValuePair<Object, double> d in destroys.ToArray())
                if (d.Value <= time)
                {
                    destroys.Remove(d);
                    if (!d.Key.destroyed) DestroyNow(d.Key);
                }
            foreach (KeyValuePair<string, AsyncOperation> load in asyncLoads.ToArray())
            {
                if (load.Value.loadProgress < 0.9f) load.Value.loadProgress = 0.9f;
                else if (load.Value.allowSceneActivation)
                {
                    asyncLoads.Remove(load);
                    pendingScene = load.Key;
                    load.Value.isDone = true;
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                foreach (GameObject go in objects.ToArray())
                    if (go.transform.parentTransform == null && !go.keptOnLoad && !go.destroyed) DestroyNow(go);
                Load(name);
            }
        }

        /// <summary>Builds the scene, then gives its objects Awake and OnEnable in creation order.</summary>
        static void Load(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("No scene registered as " + name);
            building = new List<Component>();
            scenes[name]();
            List<Component> built = building;
            building = null;
            foreach (Component c in built) Sync(c);
        }

        /// <summary>Brings the scripts under go in line with its active state (Awake, OnEnable, OnDisable).</summary>
        internal static void Refresh(GameObject go, Component only = null)
        {
            if (building != null || suspended > 0) return;
            if (only != null) { Sync(only); return; }
            foreach (GameObject child in go.transform.Walk(true).ToArray())
                foreach (Component c in child.components.ToArray()) Sync(c);
        }

        static void Sync(Component c)
        {
            if (c.destroyed || !(c is Behaviour b)) return;
            bool active = c.gameObject.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            bool wanted = !c.destroyed && c.gameObject.activeInHierarchy && b.enabled;
            if (wanted && !c.enabledCalled)
            {
                c.enabledCalled = true;
                Call(c, "OnEnable");
            }
            else if (!wanted && c.enabledCalled)
            {
                c.enabledCalled = false;
                Call(c, "OnDisable");
            }
            if (!c.gameObject.activeInHierarchy) StopRoutines(c);
        }

        static void StopRoutines(Component c)
        {
            coroutines.RemoveAll(co => co.owner == (object)c);
            invokes.RemoveAll(i => i.owner == (object)c);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        /// <summary>
        /// Only OnDisable is sent before a component is dropped; the OnDestroy message that Unity
        /// sends is never called here.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            List<Component> gone = go != null
                ? go.transform.Walk(true).SelectMany(g => g.components).ToList()
                : new List<Component> { (Component)obj };
            foreach (Component c in gone)
                if (c.enabledCalled && !c.destroyed)
                {
                    c.enabledCalled = false;
                    Call(c, "OnDisable");
                }
            foreach (Component c in gone)
            {
                c.destroyed = true;
                components.Remove(c);
                StopRoutines(c);
            }
            if (go == null)
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
                return;
            }
            foreach (GameObject g in go.transform.Walk(true).ToArray())
            {
                g.destroyed = true;
                objects.Remove(g);
            }
            if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            co.waitingOn = co.routine.Current;
            if (co.waitingOn is WaitForSeconds w) co.resumeAt = (float)(time + w.seconds);
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitingOn)
            {
                case WaitForSeconds _: return time >= co.resumeAt - 1e-5;
                case CustomYieldInstruction custom: return !custom.keepWaiting;
                case Coroutine inner: return inner.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            if (owner.gameObject.activeInHierarchy)
                invokes.Add(new Invocation { owner = owner, method = method, due = time + delay, rate = rate });
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && coroutines.Contains(co) && Ready(co)) Advance(co);
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || time < i.due - 1e-5) continue;
                if (i.rate < 0) invokes.Remove(i);
                else i.due += i.rate;
                Call(i.owner, i.method);
            }
        }

        /// <summary>Moves bodies, then sends the messages of the box pairs that start to overlap.</summary>
        static void PhysicsStep()
        {
            foreach (Rigidbody rb in FindActive<Rigidbody>()) rb.Step(Time.fixedDeltaTime);
            List<Collider> live = LiveColliders().ToList();
            Vector3[] mins = new Vector3[live.Count], maxs = new Vector3[live.Count];
            bool[] boxed = new bool[live.Count];
            // Pairs are tested by their axis-aligned bounds only, where Unity tests each
            // collider's real shape.
            for (int i = 0; i < live.Count; i++) boxed[i] = live[i].Bounds(out mins[i], out maxs[i]);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider, Vector3)> begun = new List<(Collider, Collider, Vector3)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    // Colliders under the same root never touch here, and a pair needs no
                    // Rigidbody, while Unity sends these messages only when at least one of the
                    // two has a Rigidbody.
                    if (!boxed[i] || !boxed[j] || live[i].transform.root == live[j].transform.root) continue;
                    Vector3 lo = new Vector3(Math.Max(mins[i].x, mins[j].x), Math.Max(mins[i].y, mins[j].y), Math.Max(mins[i].z, mins[j].z));
                    Vector3 hi = new Vector3(Math.Min(maxs[i].x, maxs[j].x), Math.Min(maxs[i].y, maxs[j].y), Math.Min(maxs[i].z, maxs[j].z));
                    if (lo.x > hi.x || lo.y > hi.y || lo.z > hi.z) continue;
                    now.Add((live[i], live[j]));
                    // The contact point is the centre of the overlap box, not a point where the
                    // surfaces meet as in Unity.
                    if (!touching.Contains((live[i], live[j]))) begun.Add((live[i], live[j], (lo + hi) * 0.5f));
                }
            // Only enter messages are sent; Unity's Stay and Exit messages have no counterpart
            // here.
            touching = now;
            foreach ((Collider a, Collider b, Vector3 point) in begun)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Message(a, "OnTriggerEnter", b);
                    Message(b, "OnTriggerEnter", a);
                }
                else
                {
                    Message(a, "OnCollisionEnter", new Collision { collider = b, contacts = new[] { new ContactPoint { point = point } } });
                    Message(b, "OnCollisionEnter", new Collision { collider = a, contacts = new[] { new ContactPoint { point = point } } });
                }
            }
        }

        static void Message(Collider receiver, string method, object arg)
        {
            // The message goes only to the collider's own object, where Unity also sends it to the
            // object that holds the attached Rigidbody.
            if (!receiver.destroyed && receiver.gameObject.activeInHierarchy) SendMessage(receiver.gameObject, method, arg);
        }

        /// <summary>Calls the method by name on every script of the object that has it.</summary>
        internal static void SendMessage(GameObject go, string method, object arg = null)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed)
                {
                    if (arg == null) Call(c, method);
                    else Call(c, method, arg);
                }
        }

        /// <summary>
        /// A method is called only when its parameter count equals the argument count, so a
        /// parameterless OnCollisionEnter, which Unity accepts, is never called here.
        /// </summary>
        static void Call(Component target, string name, params object[] args)
        {
            Type type = target.GetType();
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name + "/" + args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            if (method == null) return;
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>Copies the object's whole hierarchy with its components; references inside it point into the copy.</summary>
        internal static Object Clone(Object original, Vector3? scale = null, Vector3? position = null, Quaternion? rotation = null)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            suspended++;
            GameObject root;
            try
            {
                root = CopyTree(source, null, map);
                root.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                    if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
                root.transform.localPosition = position ?? source.transform.position;
                root.transform.localRotation = rotation ?? source.transform.rotation;
                root.transform.localScale = scale ?? source.transform.lossyScale;
            }
            finally { suspended--; }
            Refresh(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    Component added = (Component)Activator.CreateInstance(c.GetType(), true);
                    added.gameObject = copy;
                    added.name = copy.name;
                    copy.components.Add(added);
                    Register(added);
                    map[c] = added;
                }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Engine components copy their whole state; scripts copy what the engine serializes.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Object).Assembly && from.GetType().Namespace != null
                && from.GetType().Namespace.StartsWith("UnityEngine");
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "parentTransform" || f.Name == "children") continue;
                    // Any public or SerializeField field is copied, including fields of types that
                    // Unity does not serialize, such as dictionaries.
                    if (!engine && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            if (from is Behaviour fb) ((Behaviour)to).enabledValue = fb.enabled;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    IList copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(CopyValue(item, map));
                    return copy;
                case IDictionary dict:
                    Type shape = typeof(IDictionary<,>).MakeGenericType(value.GetType().GetGenericArguments());
                    // The new dictionary holds the same keys and values as the original; its
                    // entries are not mapped into the copy.
                    return value.GetType().GetConstructor(new[] { shape }).Invoke(new object[] { dict });
                // Any other reference, including an instance of a Serializable class, is shared
                // with the original, where Unity's Instantiate gives the copy its own instance.
                default: return value;
            }
        }
    }
}
