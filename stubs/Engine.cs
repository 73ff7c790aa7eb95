// Stand-in for the Unity engine's object model and player loop: objects, components, life cycle
// by method name, coroutines, Invoke, animation time and scene loading, run on game time in
// fixed frames. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>The host's side: the frame loop, the registered scenes and the live objects.</summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        /// <summary>Every object of the scene and every kept one, in the order they were made.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        internal static int frame;
        static List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static List<Routine> routines = new List<Routine>();
        static List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<Action> later = new List<Action>();
        internal static List<Animation> animations = new List<Animation>();
        static string pendingScene;

        public static IEnumerable<GameObject> roots => objects.Where(o => o.transform.parent == null);

        /// <summary>Runs frames for this much game time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
                Step();
        }

        /// <summary>
        /// No Update, LateUpdate or FixedUpdate message is ever sent, unlike in Unity's player
        /// loop. Only Start, coroutines, Invoke, next-frame callbacks and animations move things on
        /// here.
        /// </summary>
        public static void Step()
        {
            frame++;
            Time.time += Time.deltaTime;
            MonoBehaviour[] starting = toStart.ToArray();
            toStart.Clear();
            foreach (MonoBehaviour m in starting)
            {
                if (m == null || !m.gameObject.activeInHierarchy || m.started)
                    continue;
                m.started = true;
                if (Call(m, "Start") is IEnumerator e)
                    m.StartCoroutine(e);
            }
            foreach (Routine r in routines.ToArray())
                if (!r.done && r.frame != frame && !(r.wait is CustomYieldInstruction y && y.keepWaiting))
                    r.Advance();
            routines.RemoveAll(r => r.done);
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToArray())
            {
                invokes.Remove(i);
                if (i.owner != null)
                    Call(i.owner, i.method);
            }
            Action[] due = later.ToArray();
            later.Clear();
            foreach (Action a in due)
                a();
            animations.RemoveAll(a => a == null);
            foreach (Animation a in animations.ToArray())
                a.Tick(Time.deltaTime);
            if (pendingScene != null)
                Load();
        }

        /// <summary>Destroys every object, kept ones too, and forgets all pending work: a new start.</summary>
        public static void Reset()
        {
            foreach (GameObject o in roots.ToArray())
                Object.Destroy(o);
            toStart.Clear();
            routines.Clear();
            invokes.Clear();
            later.Clear();
            pendingScene = null;
            Time.time = 0;
        }

        /// <summary>Runs an SDK's callback on the next frame.</summary>
        public static void Later(Action action) => later.Add(action);

        internal static void LoadScene(string name) => pendingScene = name;

        static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject o in roots.Where(o => !o.kept).ToArray())
                Object.Destroy(o);
            sceneName = name;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.Log("Scene " + name + " loaded: it has nothing in this source");
                return;
            }
            int first = objects.Count;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject o in objects.Skip(first).Where(o => o.transform.parent == null).ToArray())
                Toggle(o, true);
        }

        /// <summary>Enables or disables the components of an object and of its active children.</summary>
        internal static void Toggle(GameObject g, bool on)
        {
            if (building || !g.activeSelf)
                return;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray())
                if (on) Enable(m); else Disable(m);
            foreach (Transform child in g.transform.children.ToArray())
                Toggle(child.gameObject, on);
        }

        internal static void Enable(MonoBehaviour m)
        {
            if (m.destroyed)
                return;
            if (!m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
                if (m.destroyed)
                    return;
            }
            Call(m, "OnEnable");
            if (!m.started)
                toStart.Add(m);
        }

        static void Disable(MonoBehaviour m)
        {
            routines.ForEach(r => r.done |= r.owner == m);
            Call(m, "OnDisable");
        }

        internal static void StartRoutine(MonoBehaviour owner, string name, IEnumerator e)
        {
            Routine r = new Routine { owner = owner, name = name, e = e, frame = frame };
            routines.Add(r);
            r.Advance();
        }

        internal static void StopRoutine(MonoBehaviour owner, string name) =>
            routines.ForEach(r => r.done |= r.owner == owner && r.name == name);

        internal static void Invoke(MonoBehaviour owner, string method, float delay) =>
            invokes.Add((owner, method, Time.time + delay));

        /// <summary>Calls a method by name, as Unity calls messages, passing on what it throws.</summary>
        internal static object Call(object target, string method)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try { return m?.Invoke(target, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Throw(e.InnerException); return null; }
        }

        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator e;
            public object wait;
            public int frame;
            public bool done;

            public void Advance()
            {
                if (e.MoveNext())
                    wait = e.Current;
                else
                    done = true;
            }
        }
    }

    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Dead(a) && Dead(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destruction happens at once and only for a GameObject: a Component passed here is
        /// ignored and no OnDestroy is called. Unity removes that component, calls OnDestroy, and
        /// destroys after the current frame's updates.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject g = obj as GameObject;
            if (g == null)
                return;
            if (g.activeInHierarchy)
                Engine.Toggle(g, false);
            g.transform.parent = null;
            Engine.objects.Remove(g);
            foreach (GameObject o in g.transform.Tree())
            {
                Engine.objects.Remove(o);
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
        }

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        /// <summary>An independent copy of a prefab: its references into the prefab point into the copy.</summary>
        public static Object Instantiate(Object original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(((GameObject)original).transform, copies);
            foreach (Component c in copies.Values.OfType<Component>())
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object mine))
                        f.SetValue(c, mine);
            if (copy.activeInHierarchy)
                Engine.Toggle(copy, true);
            return copy;
        }

        static GameObject Copy(Transform t, Dictionary<Object, Object> copies)
        {
            GameObject g = new GameObject(t.gameObject.name) { activeSelf = t.gameObject.activeSelf };
            g.transform.localPosition = t.localPosition;
            g.transform.localScale = t.localScale;
            copies[t.gameObject] = g;
            copies[t] = g.transform;
            foreach (Component c in t.gameObject.components.Where(c => c != t))
            {
                Component mine = (Component)c.MemberwiseClone();
                mine.go = g;
                g.components.Add(mine);
                copies[c] = mine;
            }
            foreach (Transform child in t.children)
                Copy(child, copies).transform.parent = g.transform;
            return g;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, so GetComponent<RectTransform>() never gives null
            // here; Unity gives non-UI objects a plain Transform.
            transform = new RectTransform { go = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf)
                return;
            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            if (!value && parentActive)
                Engine.Toggle(this, false);
            activeSelf = value;
            if (value && parentActive)
                Engine.Toggle(this, true);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (!Engine.building && activeInHierarchy && c is MonoBehaviour m)
                Engine.Enable(m);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();

        /// <summary>Calls the method of that name on every script of this object.</summary>
        public void SendMessage(string methodName)
        {
            // A name that no script has is skipped silently, whereas Unity's default
            // RequireReceiver option logs an error.
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(m, methodName);
        }

        internal new object MemberwiseClone() => base.MemberwiseClone();
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // localPosition and localScale are left as they are, whereas Unity's parent setter
                // changes them to keep the world position.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>The child at a path of names such as "a/b", or null.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string name in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == name)) == null)
                    return null;
            return t;
        }

        internal IEnumerable<GameObject> Tree() => new[] { gameObject }.Concat(children.SelectMany(c => c.Tree()));
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMax;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(string methodName) => Begin(methodName, (IEnumerator)Engine.Call(this, methodName));

        public void StartCoroutine(IEnumerator routine) => Begin(null, routine);

        void Begin(string name, IEnumerator routine)
        {
            if (gameObject.activeInHierarchy)
                Engine.StartRoutine(this, name, routine);
            else
                Debug.LogError("Coroutine couldn't be started because " + name + " is inactive");
        }

        public void StopCoroutine(string methodName) => Engine.StopRoutine(this, methodName);

        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);

        public static void print(object message) => Debug.Log(message);
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class WaitForSeconds : CustomYieldInstruction
    {
        readonly float until;
        /// <summary>
        /// The wait is counted from construction, so a cached instance yielded again does not wait.
        /// Unity starts the wait each time the instance is yielded.
        /// </summary>
        public WaitForSeconds(float seconds) => until = Time.time + seconds;
        public override bool keepWaiting => Time.time < until;
    }

    public class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) => this.predicate = predicate;
        public override bool keepWaiting => predicate();
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime => 1f / 60;
        /// <summary>
        /// Nothing reads timeScale: setting it to 0 does not stop Time.time, WaitForSeconds, Invoke
        /// or animations, all of which Unity scales.
        /// </summary>
        public static float timeScale = 1;
    }

    public class AnimationState
    {
        public float speed = 1, time, length = 0.4f;
        internal bool playing;
        /// <summary>What the clip moves, given the part of its length played (0 to 1); most clips move nothing here.</summary>
        public Action<float> sample;
    }

    /// <summary>Clips exist by name and play for their length of game time.</summary>
    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public Animation() => Engine.animations.Add(this);

        /// <summary>
        /// An unknown clip name makes a new state lasting 0.4 seconds of game time, where Unity's
        /// indexer gives null for a clip the component lacks.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();

        public void Play(string animation)
        {
            foreach (AnimationState s in states.Values.Where(s => s.playing))
            {
                s.playing = false;
                s.time = 0;
            }
            this[animation].playing = true;
        }

        public bool IsPlaying(string name) => this[name].playing;

        internal void Tick(float delta)
        {
            foreach (AnimationState s in states.Values.Where(s => s.playing))
            {
                float t = Math.Clamp(s.time + delta * s.speed, 0, s.length);
                s.sample?.Invoke(t / s.length);
                s.playing = s.speed >= 0 ? t < s.length : t > 0;
                s.time = s.playing ? t : 0;
            }
        }
    }
}
