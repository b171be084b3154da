// Stand-in for the Unity engine, not the engine: objects, components and the scene they live in,
// kept plain so that the game's scripts build and run here.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal static readonly List<Object> pendingDestroy = new List<Object>();

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        /// <summary>
        /// An active copy of the original joins the scene: its components keep their field values,
        /// and fields that pointed at the original or one of its components point at the copy's.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, where a copy keeps the original's active state, copies child objects
            // and gets OnEnable, this copy is always active, has only the original's components
            // and gets only Awake.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.components.Clear();
            var map = new Dictionary<object, object> { [original] = copy };
            foreach (var c in original.components)
            {
                var clone = c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (var c in copy.components)
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is object v && map.TryGetValue(v, out var mapped))
                            f.SetValue(c, mapped);
            copy.transform = (Transform)map[original.transform];
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in copy.components.ToArray()) Application.Call(c, "Awake");
            return copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => pendingDestroy.Add(obj);

        internal virtual void End() => destroyed = true;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; internal set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        /// <summary>Awake runs at once when the object is active.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeSelf) Application.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Only flips the flag; Unity also sends OnEnable or OnDisable and runs Awake on a first
        /// activation.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public static GameObject Find(string name) => scene.Find(g => g.activeSelf && g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.activeSelf && g.tag == tag).ToArray();

        internal override void End()
        {
            base.End();
            foreach (var c in components) c.End();
            scene.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// A plain field here: setting it neither reparents nor makes position follow the parent,
        /// unlike Unity's transform.parent.
        /// </summary>
        public Transform parent;
        public void Translate(Vector3 translation) => position += translation;
    }
}
