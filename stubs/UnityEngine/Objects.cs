// Stand-in for the Unity engine (UnityEngine): its object model and player loop, plain enough to
// run the game's scripts outside Unity. No rendering, physics or sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        static readonly Dictionary<Object, float> doomed = new();

        // A destroyed object compares equal to null and converts to false, as Unity's do.
        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only the source's own components are copied, shallowly: children are not cloned. A
            // copied component's references to the source or its parts still point at the source.
            // Unity, by contrast, clones the whole hierarchy and remaps those references to the
            // clone.
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.SetActive(false);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in source.components.Skip(1))
                copy.Attach(c.Copy());
            copy.SetActive(source.activeSelf);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.GetComponent(original.GetType());
        }

        public static void Destroy(Object obj) => Destroy(obj, 0);

        // A later call never puts off an earlier one.
        public static void Destroy(Object obj, float t)
        {
            var due = Time.time + t;
            if (!doomed.TryGetValue(obj, out var earlier) || due < earlier)
                doomed[obj] = due;
        }

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public static Object[] FindObjectsOfType(Type type) => GameObject.all.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.Prepend<Object>(g)).Where(type.IsInstanceOfType).ToArray();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        internal static void DestroyDue()
        {
            foreach (var (obj, due) in doomed.ToArray())
                if (due <= Time.time)
                {
                    doomed.Remove(obj);
                    Kill(obj);
                }
        }

        /// <summary>
        /// Destroying an object never calls OnDestroy in this stub; Unity calls it on the destroyed
        /// scripts.
        /// </summary>
        internal static void Kill(Object obj)
        {
            if (obj.destroyed)
                return;
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                g.SetActive(false);
                foreach (var child in g.transform.children.ToArray())
                    Kill(child.gameObject);
                foreach (var c in g.components)
                    c.destroyed = true;
                g.transform.parent = null;
                GameObject.all.Remove(g);
            }
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
        }

        internal static void Reset()
        {
            foreach (var g in GameObject.all.ToArray())
                Kill(g);
            doomed.Clear();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            return copy;
        }

        // Calls a lifecycle or message method by name, private ones too, as Unity does. An exception is
        // logged and the frame goes on.
        internal void Call(string method, object arg = null)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (this is Behaviour { enabled: true })
                Call("OnEnable");
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: changing it calls neither OnEnable nor OnDisable, unlike
        /// Unity's enabled property.
        /// </summary>
        public bool enabled = true;
        internal bool Running => !destroyed && enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs to the first yield at once; the rest runs in the player loop until its object is gone.
        public void StartCoroutine(IEnumerator routine)
        {
            var coroutine = new PlayerLoop.Coroutine { owner = this, routine = routine };
            if (coroutine.Step())
                PlayerLoop.coroutines.Add(coroutine);
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new();
        internal readonly List<Component> components = new();
        internal bool kept;
        bool self = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            all.Add(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            var was = activeInHierarchy;
            if (was && !value)
                Disable();
            self = value;
            if (!was && activeInHierarchy)
                Wake();
        }

        // OnDisable for every running behaviour that is about to leave the hierarchy.
        void Disable()
        {
            foreach (var b in components.OfType<Behaviour>().Where(b => b.Running).ToArray())
                b.Call("OnDisable");
            foreach (var child in transform.children.ToArray())
                child.gameObject.Disable();
        }

        // Awake, then OnEnable, for every component that has just become active in the hierarchy.
        void Wake()
        {
            foreach (var c in components.ToArray())
                c.Wake();
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.self)
                    child.gameObject.Wake();
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
                c.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>
        /// A tag that no object uses gives null in this stub; Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        /// <summary>
        /// Matches the whole name only; Unity also accepts a path with '/' here.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public void SendMessage(string methodName, object value)
        {
            // A message that no component handles is dropped silently, whereas Unity's SendMessage
            // by default logs an error when nothing receives it.
            foreach (var c in components.ToArray())
                c.Call(methodName, value);
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // Only the parents' positions are added up; Unity also applies each parent's rotation
            // and scale.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        // Keeps the world position, as Unity's parent setter does.
        public Transform parent
        {
            get => _parent;
            set
            {
                var world = position;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// Adds straight to localPosition, ignoring rotation; Unity's Translate moves along the
        /// object's own rotated axes by default.
        /// </summary>
        public void Translate(Vector3 translation) => localPosition += translation;
    }

    public class RectTransform : Transform
    {
    }

    /// <summary>
    /// The player loop: Start before a behaviour's first Update, Update every frame, then the
    /// coroutines, a pending scene load and the due Destroy calls at the end of the frame.
    /// </summary>
    public static class PlayerLoop
    {
        public const float step = 0.02f;
        internal static readonly List<Coroutine> coroutines = new();

        internal class Coroutine
        {
            internal MonoBehaviour owner;
            internal IEnumerator routine;
            int frame;
            float due;

            // Runs on to the next yield; false when the routine has ended.
            internal bool Step()
            {
                if (!routine.MoveNext())
                    return false;
                frame = Time.frameCount + 1;
                due = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
                return true;
            }

            internal bool Ready => Time.frameCount >= frame && Time.time >= due;
        }

        public static void Run(int frames)
        {
            for (var i = 0; i < frames; i++)
            {
                Time.frameCount++;
                Time.deltaTime = step * Time.timeScale;
                Time.time += Time.deltaTime;
                var behaviours = GameObject.all.ToArray().SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.Running).ToArray();
                foreach (var b in behaviours.Where(b => !b.started && b.Running))
                {
                    b.started = true;
                    b.Call("Start");
                }
                foreach (var b in behaviours.Where(b => b.Running))
                    b.Call("Update");
                // A coroutine stops only when its owner is destroyed. Unity also stops it when the
                // owner's GameObject is deactivated.
                foreach (var c in coroutines.ToArray())
                    if (c.owner.destroyed || c.Ready && !c.Step())
                        coroutines.Remove(c);
                Debug.EndFrame();
                SceneManagement.SceneManager.LoadPending();
                Object.DestroyDue();
            }
        }

        /// <summary>A fresh engine: no objects, no coroutines, empty PlayerPrefs, no logged messages, time at 0.</summary>
        public static void Reset()
        {
            Object.Reset();
            coroutines.Clear();
            Time.time = Time.frameCount = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            Debug.Clear();
            Application.quitRequested = false;
            SceneManagement.SceneManager.Reset();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static string pending;
        static Scene active;

        /// <summary>Raised when a load has cleared the old scene; the start program builds the new one here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static void LoadSceneAsync(string sceneName) => pending = sceneName;

        // At the end of the frame every object that DontDestroyOnLoad did not keep goes.
        internal static void LoadPending()
        {
            if (pending == null)
                return;
            foreach (var g in GameObject.all.ToArray())
                if (g.transform.parent == null && !g.kept)
                    Object.Kill(g);
            active = new Scene { name = pending };
            pending = null;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            pending = null;
            active = default;
        }
    }
}
