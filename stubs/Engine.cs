// Stand-in for the Unity engine, written from what the game's scripts call: objects, components, the frame, Invoke, coroutines, overlap queries and triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Both take the object out of the scene at the end of the frame in which its time comes.
        public static void Destroy(Object obj, float t = 0) => Engine.destroying.Add(((GameObject)obj, Time.time + t));

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Rotation is ignored here, whereas Unity applies it to the copy; components are
            // copied field by field with MemberwiseClone.
            var o = (GameObject)(Object)original;
            var copia = new GameObject(o.name + "(Clone)") { tag = o.tag, layer = o.layer };
            copia.transform.position = position;
            foreach (var c in o.components)
            {
                var nuevo = (Component)c.MemberwiseClone();
                nuevo.gameObject = copia;
                copia.components.Add(nuevo);
            }
            return (T)(Object)copia;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        // A new object is in the scene; its scripts get Awake and Start in the next frame.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Unity calls Awake inside AddComponent on an active object; here nothing runs until the
        /// next Frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add((this, methodName, Time.time + time, repeatRate));

        // Runs to its first yield now; each `yield return null` waits one frame.
        public void StartCoroutine(IEnumerator routine)
        {
            // Whatever the routine yields, it waits one frame here; Unity honours yield
            // instructions that wait longer.
            if (routine.MoveNext()) Engine.coroutines.Add(routine);
        }

        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    // A box of size centred on the object.
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal Vector2 Closest(Vector2 p) => new Vector2(
            Math.Clamp(p.x, transform.position.x - size.x / 2, transform.position.x + size.x / 2),
            Math.Clamp(p.y, transform.position.y - size.y / 2, transform.position.y + size.y / 2));

        internal bool Overlaps(Collider2D other) =>
            Math.Abs(transform.position.x - other.transform.position.x) < (size.x + other.size.x) / 2 &&
            Math.Abs(transform.position.y - other.transform.position.y) < (size.y + other.size.y) / 2;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 position { get => transform.position; set => transform.position = value; }
        /// <summary>
        /// The body moves at once here; Unity moves it at the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => this.position = position;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            Engine.Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Vector2.Distance(point, c.Closest(point)) <= radius).ToArray();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

        // The first collider met along the ray, looked for every hundredth of a unit.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            for (float d = 0; d <= distance && hit.collider == null; d += 0.01f)
                hit.collider = OverlapCircle(origin + direction * d, 0, layerMask);
            return hit;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Color color;
        public Sprite sprite;
    }

    // The speaker: a played clip is a line on the console.
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sonido: " + clip.name);
    }

    // The host's side of the engine: the scene's objects, and one call to run a frame.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour script, string method, float at, float rate)> invokes = new();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        internal static readonly List<(GameObject obj, float at)> destroying = new();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<(Collider2D, Collider2D)> touching = new();

        internal static IEnumerable<Collider2D> Colliders() => objects.SelectMany(o => o.components.OfType<Collider2D>());

        // An empty scene, as when a new one is loaded.
        public static void Reset()
        {
            objects.Clear(); invokes.Clear(); coroutines.Clear(); destroying.Clear(); started.Clear(); touching.Clear();
            Time.time = 0;
            Time.timeScale = 1;
        }

        /// <summary>
        /// Coroutines resume before Update here, whereas Unity resumes `yield return null` after
        /// all Updates.
        /// </summary>
        public static void Frame(float step = 1 / 60f)
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            var scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            var nuevos = scripts.Where(started.Add).ToList();
            foreach (var s in nuevos) s.Send("Awake");
            foreach (var s in nuevos) s.Send("Start");
            foreach (var c in coroutines.ToList())
                if (!c.MoveNext()) coroutines.Remove(c);
            foreach (var s in scripts) s.Send("Update");

            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.rate > 0) invokes.Add((i.script, i.method, i.at + i.rate, i.rate));
                i.script.Send(i.method);
            }

            // OnTriggerEnter2D to the scripts of both objects when two colliders, one a trigger, begin to overlap.
            var colliders = Colliders().ToList();
            // Unity needs a Rigidbody2D in the pair and a running physics step, so it sends no
            // trigger messages at timeScale 0; here any trigger overlap counts, in every frame.
            var ahora = new HashSet<(Collider2D, Collider2D)>(
                from a in colliders from b in colliders
                where a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && a.Overlaps(b)
                select (a, b));
            foreach (var (a, b) in ahora.Except(touching))
                foreach (var s in a.gameObject.components.OfType<MonoBehaviour>().ToList()) s.Send("OnTriggerEnter2D", b);
            touching = ahora;

            foreach (var d in destroying.Where(d => d.at <= Time.time).ToList())
            {
                destroying.Remove(d);
                objects.Remove(d.obj);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
    }
}
