// Stand-in of the engine (not the engine): the host side that the start (example/) and the tests use
// to register scenes, load one, set input and advance fixed frames of 1/60 s. Each frame: Start,
// physics and trigger messages, Update, due InvokeRepeating calls and coroutines, LateUpdate, then
// Destroy and a pending scene load take effect.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal const float FrameTime = 1f / 60f;

        // Where Debug.Log writes: standard error, the player's log.
        public static TextWriter Log = Console.Error;
        public static bool QuitAsked;

        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int frame;
        internal static int sceneIndex = -1, pendingScene = -1;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Repeat> invokes = new List<Repeat>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeAt;
            public int steppedIn;
        }

        internal class Repeat
        {
            public MonoBehaviour owner;
            public string method;
            public float next, rate;
        }

        public static void Register(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
        }

        // The active objects of the loaded scene.
        public static IEnumerable<GameObject> Live() => objects.Where(o => o.Live);

        // Keeps the object out of the scene: no calls, never found.
        public static GameObject MakePrefab(GameObject original)
        {
            original.inScene = false;
            objects.Remove(original);
            foreach (Transform child in original.transform.children)
            {
                MakePrefab(child.gameObject);
            }
            return original;
        }

        public static void Load(int buildIndex)
        {
            if (!scenes.TryGetValue(buildIndex, out Action build))
            {
                Log.WriteLine($"Scene with build index {buildIndex} couldn't be loaded: it is not registered.");
                return;
            }
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            touching.Clear();
            sceneIndex = buildIndex;
            build();
            Wake();
        }

        public static void Frame(IEnumerable<KeyCode> keys, Vector3 mouse, float scroll = 0f)
        {
            frame++;
            Input.heldBefore = Input.held;
            Input.held = new HashSet<KeyCode>(keys);
            Input.mousePosition = mouse;
            Input.mouseScrollDelta = new Vector2(0f, scroll);
            Time.time += Time.deltaTime;

            // Only Awake (from Wake), Start, Update, LateUpdate, invoked methods and trigger
            // messages are sent here. Unlike Unity, no FixedUpdate, OnEnable or OnDisable is ever
            // sent.
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            // Bodies move only by their velocity here, with no gravity or collisions, whereas
            // Unity applies gravity to a Rigidbody by default.
            foreach (Rigidbody body in Live().SelectMany(o => o.components).OfType<Rigidbody>().ToList())
            {
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            }
            Triggers();
            foreach (MonoBehaviour script in Scripts().Where(s => s.started))
            {
                Send(script, "Update");
            }
            foreach (Repeat call in invokes.ToList().Where(c => c.owner.gameObject.Live && Time.time >= c.next))
            {
                call.next += call.rate;
                Send(call.owner, call.method);
            }
            // Routines of an inactive object wait here and go on when it is active again; Unity
            // stops an object's coroutines when the object is deactivated.
            foreach (Routine routine in routines.ToList().Where(r => r.owner.gameObject.Live && frame > r.steppedIn && Time.time >= r.resumeAt))
            {
                Step(routine);
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.started))
            {
                Send(script, "LateUpdate");
            }

            foreach (Object obj in doomed.ToList())
            {
                if (obj is GameObject gameObject)
                {
                    Remove(gameObject);
                }
                else if (obj is Component component)
                {
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
            }
            doomed.Clear();
            routines.RemoveAll(r => r.owner.destroyed || r.owner.gameObject.destroyed);
            invokes.RemoveAll(c => c.owner.destroyed || c.owner.gameObject.destroyed);
            if (pendingScene >= 0)
            {
                int next = pendingScene;
                pendingScene = -1;
                Load(next);
            }
        }

        // Awake for each script of an active object that has not had it.
        internal static void Wake()
        {
            foreach (MonoBehaviour script in Scripts().Where(s => !s.awoken))
            {
                script.awoken = true;
                Send(script, "Awake");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var started = new Routine { owner = owner, routine = routine };
            routines.Add(started);
            Step(started);
        }

        internal static IEnumerable<Collider> Colliders() => Live().SelectMany(o => o.components).OfType<Collider>();

        static List<MonoBehaviour> Scripts() => Live().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static void Step(Routine routine)
        {
            routine.steppedIn = frame;
            if (!routine.routine.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.resumeAt = Time.time + (routine.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        // Every pair of colliders with a trigger among them: enter when they start to overlap, exit when they stop.
        static void Triggers()
        {
            List<Collider> colliders = Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any overlapping pair with a trigger counts here; in Unity, one of the two
                    // objects also needs a Rigidbody or CharacterController.
                    if ((a.isTrigger || b.isTrigger) && a.Overlaps(b))
                    {
                        now.Add(touching.Contains((b, a)) ? (b, a) : (a, b));
                    }
                }
            }
            var entered = now.Where(pair => !touching.Contains(pair)).ToList();
            var left = touching.Where(pair => !now.Contains(pair) && pair.Item1.gameObject.Live && pair.Item2.gameObject.Live).ToList();
            touching = now;
            foreach ((Collider a, Collider b) in entered)
            {
                Tell(a, b, "OnTriggerEnter");
            }
            foreach ((Collider a, Collider b) in left)
            {
                Tell(a, b, "OnTriggerExit");
            }
        }

        static void Tell(Collider a, Collider b, string message)
        {
            foreach (MonoBehaviour script in a.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(script, message, b);
            }
            foreach (MonoBehaviour script in b.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(script, message, a);
            }
        }

        // Messages are found by name on the script's class, private or not.
        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            Type type = script.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                messages[(type, message)] = method;
            }
            method?.Invoke(script, args);
        }
    }
}
