// Stand-in for the Unity engine, written for this project's calls; not the engine.
// The frame loop that Unity's player runs, and the prefab assets that a scene refers to.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<(MonoBehaviour owner, IEnumerator routine, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, int)>();
        internal static List<(Object target, float time)> destroys = new List<(Object, float)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        internal static int frameCount;

        // A template GameObject, as a prefab asset is: it does not run and Find does not see it,
        // and Object.Instantiate clones it into the scene.
        public static GameObject Prefab(string name) => new GameObject(name, false);

        // The scene's objects of that name, as the editor's hierarchy lists them.
        public static List<GameObject> FindAll(string name) => scene.FindAll(g => g.name == name);

        // Runs one frame of the given length in seconds.
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = All<MonoBehaviour>();
            foreach (MonoBehaviour b in behaviours)
                if (b.enabled && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            Triggers();
            foreach (MonoBehaviour b in behaviours)
                if (Runs(b))
                    Send(b, "Update");
            foreach (var c in coroutines.ToArray())
                if (c.frame < frameCount && (!c.owner.gameObject.inScene || !c.routine.MoveNext()))
                    coroutines.Remove(c);
            foreach (MonoBehaviour b in behaviours)
                if (Runs(b))
                    Send(b, "LateUpdate");
            foreach (var d in destroys.ToArray())
                if (d.time <= Time.time)
                {
                    destroys.Remove(d);
                    Remove(d.target);
                }
            // Sounds have no clip, so each ends with the frame it began in.
            foreach (AudioSource a in All<AudioSource>())
                a.isPlaying = false;
        }

        // Empties the scene, as loading an empty level does.
        public static void Clear()
        {
            foreach (GameObject go in scene)
                go.inScene = false;
            scene.Clear();
            coroutines.Clear();
            destroys.Clear();
            contacts.Clear();
        }

        static bool Runs(MonoBehaviour b) => b.started && b.enabled && b.gameObject.inScene;

        // OnTriggerEnter on both objects when two colliders, one a trigger, begin to overlap.
        static void Triggers()
        {
            List<Collider> colliders = All<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.Touches(b.transform.position, b.extent))
                    {
                        now.Add((a, b));
                        if (!contacts.Contains((a, b)))
                        {
                            SendAll(a.gameObject, "OnTriggerEnter", b);
                            SendAll(b.gameObject, "OnTriggerEnter", a);
                        }
                    }
                }
            contacts = now;
        }

        static void SendAll(GameObject go, string message, object argument)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b)
                    Send(b, message, argument);
        }

        // Unity calls its messages on private methods too, so they are found by name.
        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static List<T> All<T>() where T : Component
        {
            var all = new List<T>();
            foreach (GameObject go in scene)
                foreach (Component c in go.components)
                    if (c is T t)
                        all.Add(t);
            return all;
        }

        // The scripts destroy whole GameObjects only.
        static void Remove(Object target)
        {
            GameObject go = (GameObject)target;
            go.inScene = false;
            scene.Remove(go);
            go.transform.parent?.children.Remove(go.transform);
            foreach (Transform child in go.transform.children.ToArray())
                Remove(child.gameObject);
        }
    }
}
