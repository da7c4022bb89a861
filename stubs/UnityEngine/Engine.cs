// Stand-in for Unity's engine: the loop of fixed steps, the coroutines and the scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int dueStep;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static bool loading;
        private static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static int step;
        private static bool stepping;
        private static int? pendingScene;

        // The host's part: a scene of the build, whose builder makes its objects and sets their fields.
        public static void AddScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = (name, build);
        }

        // The host's part: one fixed step.
        public static void Step()
        {
            stepping = true;
            step++;
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            // Unity runs Update once per rendered frame, apart from FixedUpdate; here each step
            // runs FixedUpdate, then the bodies, then Update, each exactly once.
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
                Call(behaviour, "FixedUpdate");
            foreach (Rigidbody2D body in Active<Rigidbody2D>())
                Move(body);
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
                Call(behaviour, "Update");
            // Routines advance whatever their owner's active state, whereas Unity stops a
            // coroutine when its object is deactivated.
            foreach (Routine routine in routines.Where(r => r.dueStep <= step).ToList())
                if (!Advance(routine))
                    routines.Remove(routine);
            stepping = false;
            if (pendingScene != null)
                LoadPending();
            Input.EndStep();
        }

        // The components of type T on the active objects, of the whole scene or of the objects given.
        internal static List<T> Active<T>(IEnumerable<GameObject> among = null)
        {
            return (among ?? objects).Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Advance(routine))
                routines.Add(routine);
        }

        // Runs a coroutine up to its next yield: null waits one step, WaitForSeconds until its time has passed.
        private static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
                return false;
            int wait = routine.body.Current is WaitForSeconds time ? (int)Math.Ceiling(time.seconds / Time.deltaTime - 0.001) : 1;
            routine.dueStep = step + Math.Max(1, wait);
            return true;
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }

        // Gravity into the velocity, the velocity into the position; a body moving down onto another collider stops on top of it.
        private static void Move(Rigidbody2D body)
        {
            Vector3 from = body.transform.position;
            Vector2 velocity = new Vector2(body.velocity.x, body.velocity.y - 9.81f * Time.deltaTime);
            Vector3 to = new Vector3(from.x + velocity.x * Time.deltaTime, from.y + velocity.y * Time.deltaTime, from.z);
            BoxCollider2D box = body.gameObject.components.OfType<BoxCollider2D>().FirstOrDefault();
            // Only falls are resolved, so sideways and upward moves pass through colliders, unlike
            // in Unity's physics.
            if (box != null && velocity.y < 0)
            {
                foreach (BoxCollider2D other in Active<BoxCollider2D>().Where(o => o != box))
                {
                    Vector3 center = other.transform.position;
                    float top = center.y + other.size.y / 2;
                    bool above = Math.Abs(to.x - center.x) < (box.size.x + other.size.x) / 2;
                    if (above && from.y - box.size.y / 2 >= top - 0.001f && to.y - box.size.y / 2 < top)
                    {
                        to.y = top + box.size.y / 2;
                        velocity.y = 0;
                    }
                }
            }
            body.velocity = velocity;
            body.transform.position = to;
        }

        internal static void Load(int buildIndex)
        {
            if (!scenes.ContainsKey(buildIndex))
            {
                Console.WriteLine("error: no scene with build index " + buildIndex + " in the build; nothing loaded");
                return;
            }
            pendingScene = buildIndex;
            // Outside a step the load runs at once, and during a step it waits until the step
            // ends; Unity finishes a load in the next frame.
            if (!stepping)
                LoadPending();
        }

        internal static void Load(string name)
        {
            foreach (KeyValuePair<int, (string name, Action build)> scene in scenes.Where(s => s.Value.name == name))
            {
                Load(scene.Key);
                return;
            }
            Console.WriteLine("error: no scene named '" + name + "' in the build; nothing loaded");
        }

        private static void LoadPending()
        {
            int index = pendingScene.Value;
            pendingScene = null;
            objects.RemoveAll(o => !kept.Contains(o));
            routines.RemoveAll(r => !kept.Contains(r.owner.gameObject));
            int first = objects.Count;
            loading = true;
            scenes[index].build();
            loading = false;
            Console.WriteLine("scene " + index + " " + scenes[index].name + " loaded"
                + (kept.Count > 0 ? "; kept: " + string.Join(", ", kept.Select(o => o.name)) : ""));
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>(objects.Skip(first)))
                Call(behaviour, "Awake");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.Load(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Engine.Load(sceneName); }
    }
}
