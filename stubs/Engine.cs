// Stand-in for the Unity engine's core (namespace UnityEngine), not Unity's code: objects and
// components, the transform hierarchy, messages, coroutines, invokes, Instantiate and Destroy, and
// the frame that the host (example/) runs one call at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        internal bool destroyed;

        /// <summary>A component's name is its GameObject's.</summary>
        public string name
        {
            get => this is Component c ? c.gameObject.name : ownName;
            set
            {
                if (this is Component c)
                    c.gameObject.name = value;
                else
                    ownName = value;
            }
        }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object b ? this == b : o == null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override string ToString() => name;

        public static void Destroy(Object o) => Engine.Destroy(o, 0);
        public static void Destroy(Object o, float t) => Engine.Destroy(o, t);
        public static void DestroyObject(Object o) => Engine.Destroy(o, 0);
        /// <summary>
        /// Only a GameObject can be copied here, and any other Object fails the cast. Unity also
        /// accepts a component, cloning its GameObject and returning the copied component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate((GameObject)original, position, rotation);
        internal Object Copy() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelf = true, asset;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public bool live => !asset && !destroyed;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        /// <summary>
        /// Activating only runs Awake on behaviours that have not had it yet. Neither activating
        /// nor deactivating sends OnEnable or OnDisable, as Unity does.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
                Engine.Awaken(this);
        }

        public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type && !c.destroyed);
        public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Engine.Added(c);
            return c;
        }

        public void SendMessage(string methodName) => Engine.Send(this, methodName, null, false, true);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value, true, true);
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        /// <summary>
        /// Any tag string is accepted here, and an unknown one just finds nothing. Unity throws for
        /// a tag that is not defined in its tag manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.live && o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public AudioSource audio => gameObject.audio;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public bool active { get => gameObject.active; set => gameObject.active = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        internal virtual void Cloned() { }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time, rate = repeatRate });
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Transform parentT;
        public readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        internal Quaternion localRotation { get => localRot; set => localRot = value; }

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.rotation * localPos + parentT.position;
            set => localPos = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        public Transform parent
        {
            get => parentT;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        internal void Link(Transform p)
        {
            parentT = p;
            p.children.Add(this);
        }

        public void Rotate(float x, float y, float z) => localRot = localRot * Quaternion.Euler(x, y, z);
        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 point)
        {
            Vector3 d = point - position;
            if (d.sqrMagnitude == 0)
                return;
            float flat = MathF.Sqrt(d.x * d.x + d.z * d.z);
            rotation = Quaternion.Euler(-MathF.Atan2(d.y, flat) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }

        public void DetachChildren()
        {
            foreach (Transform c in children.ToArray())
                c.parent = null;
        }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public static class Time
    {
        /// <summary>
        /// Each Frame sets this to a fixed 0.02 s times timeScale, whereas Unity measures the real
        /// time of each frame.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static void LoadLevel(int index) => Engine.pending = Engine.levelNames[index];
        public static void LoadLevel(string name) => Engine.pending = name;
        public static string loadedLevelName => Engine.loadedLevel;
    }

    /// <summary>The host's side of the engine: levels, the frame, and what scripts left behind.</summary>
    public static class Engine
    {
        public const float step = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> errors = new List<string>();
        public static string[] levelNames = { };
        public static Action<string> builder;
        public static string loadedLevel;
        public static double time;
        public static int frameCount;
        internal static string pending;
        static bool building;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<Timer> routines = new List<Timer>();
        static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double due;
            public float rate;
            public int frame;
        }

        /// <summary>Unloads every object, then builds the named level.</summary>
        public static void Load(string name)
        {
            foreach (GameObject o in objects)
                o.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            Physics.contacts.Clear();
            pending = null;
            loadedLevel = name;
            Debug.Log("Loading level " + name);
            building = true;
            builder(name);
            building = false;
        }

        /// <summary>Marks a built hierarchy as an asset (a prefab): it never runs, its copies do.</summary>
        public static GameObject Asset(GameObject go)
        {
            go.asset = true;
            foreach (Transform c in go.transform.children)
                Asset(c.gameObject);
            return go;
        }

        public static GameObject Find(string name) =>
            objects.Where(o => o.live && o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();

        public static void Run(float seconds)
        {
            for (int i = (int)MathF.Round(seconds / step); i > 0; i--)
                Frame();
        }

        static bool Active(MonoBehaviour b) => !b.destroyed && b.gameObject.live && b.gameObject.activeInHierarchy;

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.awoken && Active(b))
                    Awake(b);
            for (var ready = Starting(); ready.Length > 0; ready = Starting())
                foreach (MonoBehaviour b in ready)
                {
                    b.started = true;
                    Call(b, "Start", null, false);
                }
            Physics.Step(Time.deltaTime);
            Each("Update");
            RunTimers();
            // OnAnimatorIK goes every frame to each started behaviour on an object with an
            // Animator. Unity calls it only for layers with IK Pass turned on.
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Active(b) && b.gameObject.GetComponent<Animator>() != null)
                    Call(b, "OnAnimatorIK", null, false);
            Each("LateUpdate");
            GUI.drawn.Clear();
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
            Each("OnGUI");
            foreach (var d in doomed.ToArray())
                if (time + 1e-6 >= d.due)
                {
                    doomed.Remove(d);
                    DestroyNow(d.obj);
                }
            behaviours.RemoveAll(b => b.destroyed);
            Input.EndFrame();
            GUI.pressed = false;
            if (pending != null)
                Load(pending);
        }

        static MonoBehaviour[] Starting() => behaviours.Where(b => b.awoken && !b.started && Active(b)).ToArray();

        static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Active(b))
                    Call(b, message, null, false);
        }

        static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Call(b, "Awake", null, false);
        }

        internal static void Awaken(GameObject go)
        {
            if (building || !go.live || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
                    Awake(b);
            foreach (Transform child in go.transform.children.ToArray())
                Awaken(child.gameObject);
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour b)
            {
                behaviours.Add(b);
                if (!building && Active(b))
                    Awake(b);
            }
        }

        static void RunTimers()
        {
            foreach (Timer t in invokes.ToArray())
            {
                if (t.owner.destroyed || !t.owner.gameObject.live)
                    invokes.Remove(t);
                else if (Active(t.owner) && time + 1e-6 >= t.due)
                {
                    if (t.rate > 0)
                        t.due += t.rate;
                    else
                        invokes.Remove(t);
                    Call(t.owner, t.method, null, false);
                }
            }
            foreach (Timer t in routines.ToArray())
            {
                if (t.owner.destroyed || !t.owner.gameObject.live)
                    routines.Remove(t);
                else if (Active(t.owner) && frameCount > t.frame && time + 1e-6 >= t.due && !Advance(t))
                    routines.Remove(t);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var t = new Timer { owner = owner, routine = routine };
            if (Advance(t))
                routines.Add(t);
            return new Coroutine();
        }

        static bool Advance(Timer t)
        {
            try
            {
                if (!t.routine.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Report(t.owner, e);
                return false;
            }
            t.frame = frameCount;
            // Only WaitForSeconds delays a routine here. Any other yielded value, a Coroutine or
            // nested IEnumerator included, resumes the routine next frame, whereas Unity waits for
            // a nested routine to finish.
            t.due = t.routine.Current is WaitForSeconds w ? time + w.seconds : time;
            return true;
        }

        /// <summary>Calls a message on one behaviour; false when it has no method of that name.</summary>
        internal static bool Call(MonoBehaviour b, string name, object arg, bool hasArg)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
                methods[(type, name)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name);
            if (m == null)
                return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { hasArg ? arg : ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null };
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Report(b, e.InnerException);
            }
            return true;
        }

        static void Report(MonoBehaviour b, Exception e)
        {
            string line = e.GetType().Name + " in " + b.GetType().Name + " on " + b.gameObject.name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            errors.Add(line);
            Debug.LogError(line);
        }

        internal static void Send(GameObject go, string name, object arg, bool hasArg, bool logMissing)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed)
                    received |= Call(b, name, arg, hasArg);
            if (!received && logMissing)
                Debug.LogError("SendMessage " + name + " has no receiver on " + go.name + "!");
        }

        internal static void Destroy(Object o, float t)
        {
            if (!ReferenceEquals(o, null))
                doomed.Add((o, time + t));
        }

        /// <summary>
        /// Destroying here only flags objects and components, and no OnDisable or OnDestroy is
        /// sent, unlike Unity.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)o;
            go.transform.parent?.children.Remove(go.transform);
            Unmake(go);
        }

        static void Unmake(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
                c.destroyed = true;
            foreach (Transform child in go.transform.children)
                Unmake(child.gameObject);
        }

        /// <summary>Copies a hierarchy; references inside it (arrays too) point at the copy.</summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Clone(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform))
                    Remap(c, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Object o in map.Values)
                if (o is MonoBehaviour b)
                    behaviours.Add(b);
            Awaken(copy);
            return copy;
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            if (parent != null)
                go.transform.Link(parent);
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                // MemberwiseClone copies every field, private and non-serialized ones too. It
                // leaves arrays of plain values and other reference fields shared with the
                // original. Unity copies through serialization, so each clone gets its own
                // serialized arrays and lists, and non-serialized fields are not carried over.
                var copy = (Component)c.Copy();
                if (copy is MonoBehaviour b)
                    b.awoken = b.started = false;
                copy.Cloned();
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object n))
                        f.SetValue(c, n);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var b = (Array)a.Clone();
                        for (int i = 0; i < b.Length; i++)
                            if (b.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
                                b.SetValue(m, i);
                        f.SetValue(c, b);
                    }
                }
        }
    }
}
