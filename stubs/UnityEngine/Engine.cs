// A plain stand-in for the Unity engine, written from the calls of the scripts in src/; it is not
// Unity. Objects, components, coroutines and the frame loop (Engine.Frame) that the host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal virtual bool Gone => false;

        public static implicit operator bool(Object o) => o is not null && !o.Gone;

        internal virtual Object Clone() => (Object)MemberwiseClone();

        /// <summary>Copies a GameObject with its components and children; fields that point into
        /// the original point into the copy.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be copied here, while Unity also takes a component and copies
            // its object. The copy also keeps the original's parent, whereas Unity's has none.
            var copy = ((GameObject)(Object)original).Copy(map);
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var n))
                            f.SetValue(c, n);
            return (T)(Object)copy;
        }

        /// <summary>
        /// Only GameObjects work here, because a component fails this cast; Unity's Destroy removes
        /// just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add(((GameObject)obj, Time.time + t));

        /// <summary>The components of type T on the running scene's active objects, in order.</summary>
        public static T[] FindObjectsOfType<T>() =>
            Engine.objects.Where(g => g.Live).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string name;
        /// <summary>
        /// Any string is accepted here; Unity throws for a tag that is not defined in the project.
        /// </summary>
        public string tag;
        public Transform transform;
        /// <summary>A prefab is a template outside the running scene: no messages, no contacts.</summary>
        public bool isPrefab;
        internal List<Component> components = new();
        internal bool gone;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        internal override bool Gone => gone;
        internal bool Live => !gone && !isPrefab && activeSelf && (transform.parent == null || transform.parent.gameObject.Live);
        internal List<GameObject> Children => Engine.objects.Where(g => g.transform.parent == transform).ToList();

        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var copy = (GameObject)Clone();
            map[this] = copy;
            copy.isPrefab = false;
            copy.components = components.Select(c =>
            {
                var n = (Component)c.Clone();
                n.gameObject = copy;
                return (Component)(map[c] = n);
            }).ToList();
            copy.transform = (Transform)map[transform];
            Engine.objects.Add(copy);
            foreach (var child in Children)
                child.Copy(map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Gone => gameObject.gone;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field here: setting it keeps the stored offset, so the world position moves.
        /// Unity's parent setter keeps the world position instead.
        /// </summary>
        public Transform parent;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Vector3 offset;

        /// <summary>A child keeps its offset from its parent, mirrored while the parent is turned
        /// round (localScale.x below 0).</summary>
        public Vector3 position
        {
            // A parent's scale only flips the x sign here; Unity also scales and rotates the
            // child's offset.
            get => parent == null ? offset : parent.position + Mirror(offset);
            set => offset = parent == null ? value : Mirror(value - parent.position);
        }

        Vector3 Mirror(Vector3 v) => new Vector3(parent.localScale.x < 0 ? -v.x : v.x, v.y, v.z);
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(string methodName) => Engine.Resume(this, (IEnumerator)Engine.Send(this, methodName));
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>The host's side: the scenes by name, the running scene, and one frame.</summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new();
        public static string scene;
        internal static string pending;
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<(GameObject obj, float due)> destroys = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new();
        static readonly HashSet<(MonoBehaviour, string)> started = new();

        /// <summary>Runs one frame; onUpdate runs after the Update messages, as a UI click would.</summary>
        public static void Frame(Action onUpdate = null)
        {
            Time.frameCount++;
            var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            void Each(string message)
            {
                foreach (var b in behaviours)
                    if (b.gameObject.Live && (message is not ("Awake" or "Start") || started.Add((b, message))))
                        Send(b, message);
            }
            // Awake and Start both wait for the next frame here; Unity runs Awake as soon as an
            // active object is created or loaded.
            Each("Awake");
            Each("Start");
            Each("FixedUpdate");
            Physics2D.Step();
            Each("Update");
            onUpdate?.Invoke();
            foreach (var r in routines.Where(r => !r.owner || Due(r.due)).ToList())
            {
                routines.Remove(r);
                if (r.owner)
                    Resume(r.owner, r.routine);
            }
            foreach (var d in destroys.Where(d => Due(d.due)).ToList())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
            if (pending != null)
            {
                objects.ForEach(g => g.gone = true);
                objects.Clear();
                destroys.Clear();
                routines.Clear();
                started.Clear();
                Physics2D.contacts.Clear();
                scene = pending;
                pending = null;
                scenes[scene]();
            }
        }

        static bool Due(float due) => Time.time >= due - 0.001f;

        static void Kill(GameObject g)
        {
            g.Children.ForEach(Kill);
            g.gone = true;
            objects.Remove(g);
        }

        internal static object Send(MonoBehaviour b, string message, params object[] args) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine != null && routine.MoveNext())
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}
