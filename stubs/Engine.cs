// Stand-in for the Unity engine: the frame loop, physics triggers, coroutines and scene loads that
// run the scripts, and the small host side that the start and the tests drive it through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>(), doomed = new List<GameObject>();
        internal static (string name, Action build)[] scenes;
        internal static int scene, nextScene = -1;
        internal static bool loading;
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static float fixedClock;

        /// <summary>
        /// The names of the clips played and the lines logged, for the host to show and clear.
        /// </summary>
        public static readonly List<string> Played = new List<string>(), Log = new List<string>();
        public static bool Quit;

        /// <summary>
        /// Begins a new run: clears everything, registers the scenes in build order and opens the first.
        /// </summary>
        public static void Start(params (string name, Action build)[] buildOrder)
        {
            objects.ForEach(Kill);
            objects.Clear();
            routines.Clear();
            touching.Clear();
            held.Clear();
            Played.Clear();
            Log.Clear();
            Quit = false;
            Time.time = fixedClock = 0;
            Time.timeScale = 1;
            scenes = buildOrder;
            Load(0);
        }

        /// <summary>
        /// Plays the given seconds of frames at 60 a second with the keys held; they go down in the
        /// first frame, and the keys of the call before go up in it.
        /// </summary>
        public static void Run(float seconds, params KeyCode[] keys)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds * 60));
            for (int f = 0; f < frames && !Quit; f++)
            {
                up = f == 0 ? held : new HashSet<KeyCode>();
                down = f == 0 ? new HashSet<KeyCode>(keys) : new HashSet<KeyCode>();
                held = new HashSet<KeyCode>(keys);
                Frame(1f / 60);
            }
        }

        public static List<T> All<T>() => objects.Where(o => o.active && !o.destroyed).SelectMany(o => o.components.OfType<T>()).ToList();

        /// <summary>
        /// A prefab: an object outside the scene, for Object.Instantiate to copy.
        /// </summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        static void Frame(float dt)
        {
            foreach (var b in All<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            fixedClock += dt * Time.timeScale;
            Time.deltaTime = Time.fixedDeltaTime;
            for (; fixedClock >= Time.fixedDeltaTime; fixedClock -= Time.fixedDeltaTime)
            {
                All<MonoBehaviour>().ForEach(b => Send(b, "FixedUpdate"));
                Physics();
            }
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            All<MonoBehaviour>().ForEach(b => Send(b, "Update"));
            foreach (var r in routines.Where(r => r.at <= Time.time).ToList())
            {
                routines.Remove(r);
                if (!r.owner.destroyed)
                {
                    Step(r.owner, r.routine);
                }
            }
            if (nextScene >= 0)
            {
                Load(nextScene);
            }
            doomed.ForEach(o =>
            {
                objects.Remove(o);
                Kill(o);
            });
            doomed.Clear();
        }

        static void Physics()
        {
            foreach (var body in All<Rigidbody2D>())
            {
                body.transform.position = body.target ?? (Vector2)body.transform.position + body.velocity * Time.fixedDeltaTime;
                body.target = null;
            }
            var colliders = All<CircleCollider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
                        && Vector2.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in now.Except(touching))
            {
                Tell(a, "OnTriggerEnter2D", b);
                Tell(b, "OnTriggerEnter2D", a);
            }
            foreach (var (a, b) in touching.Except(now))
            {
                Tell(a, "OnTriggerExit2D", b);
                Tell(b, "OnTriggerExit2D", a);
            }
            touching = now;
        }

        static void Tell(Collider2D to, string message, Collider2D other)
        {
            if (to.gameObject.active && !to.gameObject.destroyed)
            {
                to.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, message, other));
            }
        }

        /// <summary>
        /// Calls a message by name, private ones included; as in Unity, an exception is logged and
        /// the game goes on.
        /// </summary>
        static void Send(MonoBehaviour b, string message, object argument = null)
        {
            try
            {
                b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(b, argument == null ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour b)
            {
                Send(b, "Awake");
            }
        }

        /// <summary>
        /// Runs a coroutine to its next yield and keeps it until the time it waits for.
        /// </summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                {
                    routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }

        static void Load(int index)
        {
            nextScene = -1;
            objects.Where(o => !o.kept).ToList().ForEach(Kill);
            objects.RemoveAll(o => o.destroyed);
            scene = index;
            int first = objects.Count;
            loading = true;
            scenes[index].build();
            loading = false;
            objects.Skip(first).SelectMany(o => o.components).ToList().ForEach(Awake);
        }

        static void Kill(GameObject o)
        {
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
        }
    }
}
