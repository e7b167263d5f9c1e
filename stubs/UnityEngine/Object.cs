// Stand-in for the Unity engine, not the engine: objects, components and the hierarchy, with only
// the members that src/ and the example call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;

        // A destroyed object equals null and is false, as in Unity.
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object o, float t = 0)
        {
            if (o) SceneManager.Destroy(o, t);
        }

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            SceneManager.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>
        /// Clones the prefab's hierarchy into the scene. Each component's fields are copied, and a
        /// field that points inside the prefab points at the clone's own part.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            GameObject clone = CloneTree(original, null, map);
            clone.name = original.name + "(Clone)";
            // The rotation argument is ignored, unlike Unity, which applies it to the clone.
            clone.transform.position = position;

            foreach (Component c in map.Values.OfType<Component>().ToArray())
            {
                for (System.Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Object[] array)
                        {
                            var copy = (Object[])array.Clone();
                            for (int i = 0; i < copy.Length; i++)
                                if (!ReferenceEquals(copy[i], null) && map.TryGetValue(copy[i], out object part)) copy[i] = (Object)part;
                            f.SetValue(c, copy);
                        }
                        else if (v != null && map.TryGetValue(v, out object part))
                        {
                            f.SetValue(c, part);
                        }
                    }
                }
            }

            foreach (GameObject go in map.Values.OfType<GameObject>().ToArray())
                if (go.activeInHierarchy) foreach (Component c in go.components.ToArray()) c.Send("Awake");
            return clone;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(original.name, parent) { tag = original.tag, active = original.active };
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localScale = original.transform.localScale;
            map[original] = go;
            map[original.transform] = go.transform;

            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                var copy = (Component)c.MemberwiseClone();
                copy.Cloned();
                go.components.Add(copy);
                map[c] = copy;
            }

            foreach (Transform child in original.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        internal virtual void Cloned() { }

        /// <summary>
        /// Calls a script's message method by name, private ones included. As in Unity, an
        /// exception is logged and the frame goes on.
        /// </summary>
        internal void Send(string method, params object[] args)
        {
            try
            {
                if (this is MonoBehaviour)
                    GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override void Cloned() => started = false;

        /// <summary>
        /// Returns nothing, unlike Unity, which returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => SceneManager.Step(new SceneManager.Routine { owner = this, body = routine });
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab, kept;
        /// <summary>
        /// Any string is accepted, unlike Unity, which throws when a tag that is not defined is
        /// set.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;

        /// <summary>
        /// A prefab, and every child of one, is kept out of the scene: it is not found or updated,
        /// only cloned by Instantiate.
        /// </summary>
        public GameObject(string name, Transform parent = null, bool prefab = false)
        {
            this.name = name;
            this.prefab = prefab || parent != null && parent.gameObject.prefab;
            transform = new Transform { gameObject = this, name = name };
            components.Add(transform);
            if (parent != null)
            {
                transform.parent = parent;
                parent.children.Add(transform);
            }
            if (!this.prefab) SceneManager.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes, unlike Unity, which sends OnEnable or OnDisable, and Awake on
        /// first activation.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public bool CompareTag(string t) => tag == t;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this, name = name };
            components.Add(c);
            if (!prefab && activeInHierarchy) c.Send("Awake");
            return c;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            SceneManager.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // The world position is the sum of the local positions up the chain, with scale
            // ignored, unlike Unity, where a parent's scale and rotation transform the child's
            // offset.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }
}
