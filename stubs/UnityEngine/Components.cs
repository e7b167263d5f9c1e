// Stand-in for the Unity engine, not the engine: the components and assets that src/ uses. Art is
// a name only; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A store of bool and int parameters. The host can add animation events that stand in for a
    /// clip's events: while a bool is true, every so many seconds a method is called on the
    /// object's scripts.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, int> parameters = new Dictionary<string, int>();
        List<AnimationEvent> events = new List<AnimationEvent>();

        class AnimationEvent
        {
            public string flag, method;
            public float every, timer;
        }

        public bool GetBool(string name) => GetInteger(name) != 0;
        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public int GetInteger(string name) => parameters.TryGetValue(name, out int value) ? value : 0;
        public void SetInteger(string name, int value) => parameters[name] = value;

        public void AddEvent(string flag, float every, string method) =>
            events.Add(new AnimationEvent { flag = flag, every = every, method = method });

        internal override void Cloned()
        {
            parameters = new Dictionary<string, int>(parameters);
            events = events.Select(e => new AnimationEvent { flag = e.flag, every = e.every, method = e.method }).ToList();
        }

        internal void Tick()
        {
            foreach (AnimationEvent e in events)
            {
                e.timer = GetBool(e.flag) ? e.timer + Time.deltaTime : 0;
                if (e.timer < e.every - 0.001f) continue;
                e.timer -= e.every;
                foreach (Component c in gameObject.components.ToArray()) c.Send(e.method);
            }
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("audio: " + clip.name);
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class Collider2D : Behaviour { }

    /// <summary>A box of the given size around the object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera"));

        /// <summary>
        /// An orthographic view of an 800 x 600 pixel screen, 10 pixels a world unit, whose centre
        /// is the camera's position.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(p.x - 400, p.y - 300, p.z) * 0.1f;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}
