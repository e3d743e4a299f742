// Stand-in for the Unity engine, written for this project's calls; not the engine.
// Objects, components, GameObjects and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Here only null tests false; in Unity a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object o) => !(o is null);

        // Clones a GameObject with its children and components into the scene. Fields that pointed
        // into the original point into the clone; then every clone behaviour gets Awake.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy((GameObject)original, original.name + "(Clone)", null, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Object o in map.Values)
                for (System.Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(o) is Object v && map.TryGetValue(v, out Object n))
                            f.SetValue(o, n);
            foreach (Object o in map.Values)
                if (o is MonoBehaviour b)
                    Engine.Send(b, "Awake");
            return copy;
        }

        static GameObject Copy(GameObject source, string name, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(name) { layer = source.layer };
            Transform t = go.transform, s = source.transform;
            t.parent = parent;
            t.localPosition = s.localPosition;
            t.rotation = s.rotation;
            t.eulerAngles = s.eulerAngles;
            t.localScale = s.localScale;
            map[source] = go;
            map[s] = t;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    // Every field is copied here, private non-serialized ones included, while
                    // Unity's Instantiate copies only serialized fields.
                    Component k = (Component)c.MemberwiseClone();
                    k.gameObject = go;
                    if (k is MonoBehaviour b)
                        b.started = false;
                    go.components.Add(k);
                    map[c] = k;
                }
            foreach (Transform child in s.children)
                Copy(child.gameObject, child.gameObject.name, t, map);
            return go;
        }

        // The object leaves the scene t seconds from now; 0 is at the end of this frame.
        public static void Destroy(Object obj, float t) => Engine.destroys.Add((obj, Time.time + t));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Collider collider => gameObject.GetComponent<Collider>();
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
        public Camera camera => gameObject.GetComponent<Camera>();
        public Renderer renderer => gameObject.GetComponent<Renderer>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine up to its first yield now, and on from there once a frame.
        public void StartCoroutine(IEnumerator routine)
        {
            // This stub returns nothing, whereas Unity's StartCoroutine returns a Coroutine
            // handle.
            if (routine.MoveNext())
                Engine.coroutines.Add((this, routine, Engine.frameCount));
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool inScene;
        public int layer;
        public Transform transform { get; }
        public Renderer renderer => GetComponent<Renderer>();

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene)
                Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (inScene && c is MonoBehaviour b)
                Engine.Send(b, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

        public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name);
    }

    // Rotation and Euler angles are two plain values; a child keeps its offset from its parent.
    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal List<Transform> children = new List<Transform>();
        Transform mParent;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Vector3 eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => mParent == null ? localPosition : mParent.position + localPosition;
            set => localPosition = mParent == null ? value : value - mParent.position;
        }

        public Transform parent
        {
            get => mParent;
            set
            {
                Vector3 world = position;
                mParent?.children.Remove(this);
                mParent = value;
                mParent?.children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// Moves along world axes; Unity's Translate without a space argument moves along the
        /// object's own axes.
        /// </summary>
        public void Translate(Vector3 translation) => position += translation;

        public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles += new Vector3(xAngle, yAngle, zAngle);
    }
}
