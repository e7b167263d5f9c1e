// Stand-in for the Unity engine, not the engine: the scene, its loading and the frame loop that the
// host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host registers a builder for each scene name.</summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float due;
        }

        /// <summary>
        /// Destroys every object but those kept by DontDestroyOnLoad, then builds the named scene.
        /// </summary>
        public static void LoadScene(string name)
        {
            if (!builders.TryGetValue(name, out Action build))
                throw new ArgumentException("Scene '" + name + "' is not in the build settings");

            foreach (GameObject go in objects.ToArray())
                if (!Root(go).kept) Remove(go);
            build();
        }

        static GameObject Root(GameObject go) => go.transform.parent == null ? go : Root(go.transform.parent.gameObject);

        /// <summary>
        /// One frame: Starts, Updates, coroutines, triggers, animation events and the destroys that
        /// are due; then the input's down and up flags are cleared.
        /// </summary>
        public static void RunFrame()
        {
            Time.time += Time.deltaTime;

            MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour b in scripts)
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            foreach (MonoBehaviour b in scripts)
                if (Runs(b)) b.Send("Update");

            foreach (Routine r in routines.ToArray())
            {
                if (Time.time >= r.due - 0.001f)
                {
                    routines.Remove(r);
                    Step(r);
                }
            }

            BoxCollider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D>();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (!a.enabled || !b.enabled || a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    if (!touching.Contains((a, b)))
                    {
                        foreach (Component c in a.gameObject.components.ToArray()) c.Send("OnTriggerEnter2D", b);
                        foreach (Component c in b.gameObject.components.ToArray()) c.Send("OnTriggerEnter2D", a);
                    }
                    now.Add((a, b));
                }
            }
            touching = now;

            foreach (Animator animator in Object.FindObjectsOfType<Animator>()) animator.Tick();

            foreach (var d in destroys.ToArray())
            {
                if (Time.time >= d.due - 0.001f)
                {
                    destroys.Remove(d);
                    if (d.target is GameObject go) Remove(go);
                    else if (d.target is Component c)
                    {
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                    }
                }
            }

            Input.EndFrame();
        }

        /// <summary>Runs the frames of the given seconds, rounded to whole frames.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
                RunFrame();
        }

        static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) < (a.size.x + b.size.x) / 2 && Math.Abs(d.y) < (a.size.y + b.size.y) / 2;
        }

        /// <summary>
        /// Runs a coroutine to its next yield. It waits a frame, or the seconds of a
        /// WaitForSeconds, and ends with its behaviour.
        /// </summary>
        internal static void Step(Routine r)
        {
            if (!r.owner || !r.owner.gameObject.activeInHierarchy || !r.body.MoveNext()) return;
            r.due = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
            routines.Add(r);
        }

        internal static void Destroy(Object o, float t) => destroys.Add((o, Time.time + t));

        static void Remove(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
        }
    }
}
