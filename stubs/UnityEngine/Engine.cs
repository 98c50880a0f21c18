// A stand-in for the Unity engine: the frame loop, timed calls, trigger contacts and scene loading,
// and what a host needs to build scenes and drive frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Builds each scene by name; a host fills it before the first Load.</summary>
        public static readonly Dictionary<string, Action> Layouts = new Dictionary<string, Action>();
        public static string Scene { get; private set; }
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool loading;
        internal static string next;
        static double now;
        static long order;
        static readonly PriorityQueue<(MonoBehaviour owner, Action call), (double, long)> timers = new PriorityQueue<(MonoBehaviour, Action), (double, long)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Takes an object out of the scene so that it serves as a prefab.</summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        /// <summary>Drops every scene object with its pending calls and builds the named layout.</summary>
        public static void Load(string name)
        {
            roots.Clear();
            timers.Clear();
            contacts.Clear();
            Scene = name;
            loading = true;
            Layouts[name]();
            loading = false;
            foreach (MonoBehaviour b in All<MonoBehaviour>()) b.Refresh();
        }

        /// <summary>One frame: Start, trigger contacts, Update, agents, due calls, LateUpdate, then a scene load.</summary>
        public static void Frame()
        {
            now = Math.Round(now + Time.deltaTime, 4);
            foreach (MonoBehaviour b in All<MonoBehaviour>())
            {
                if (!b.started && b.live)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Touch();
            foreach (MonoBehaviour b in All<MonoBehaviour>()) if (b.started && b.live) Send(b, "Update");
            foreach (NavMeshAgent agent in All<NavMeshAgent>()) if (agent.enabled) agent.Walk();
            while (timers.TryPeek(out var timer, out var due) && due.Item1 <= now)
            {
                timers.Dequeue();
                if (!timer.owner.gameObject.destroyed) timer.call();
            }
            foreach (MonoBehaviour b in All<MonoBehaviour>()) if (b.started && b.live) Send(b, "LateUpdate");
            if (next != null)
            {
                string name = next;
                next = null;
                Load(name);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Frame();
        }

        /// <summary>The left mouse button goes down for one frame.</summary>
        public static void Click()
        {
            Input.mouseDown = true;
            Frame();
            Input.mouseDown = false;
        }

        public static void Move(float x, float z)
        {
            Input.axes["Horizontal"] = x;
            Input.axes["Vertical"] = z;
        }

        /// <summary>Clicks the Button on the shown object of that name; false where there is none.</summary>
        public static bool Press(string name)
        {
            Button button = GameObject.Find(name)?.GetComponent<Button>();
            button?.onClick.Invoke();
            return button != null;
        }

        /// <summary>The components of this type on the scene's active objects.</summary>
        public static List<T> All<T>() => Objects().SelectMany(g => g.components.OfType<T>()).ToList();

        internal static IEnumerable<GameObject> Objects() => roots.ToList().SelectMany(r => r.Tree(false));

        /// <summary>Each new overlap of two colliders of different roots sends OnTriggerEnter to each side.</summary>
        static void Touch()
        {
            List<Collider> colliders = All<Collider>().Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            foreach (Collider a in colliders)
                foreach (Collider b in colliders)
                    if (a.transform.root != b.transform.root && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                        touching.Add((a, b));
            foreach ((Collider a, Collider b) in touching.Except(contacts).ToList())
                if (!a.gameObject.destroyed && !b.gameObject.destroyed)
                    foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter", b);
            contacts = touching;
        }

        /// <summary>Calls a message by name, converting the arguments to its parameter types.</summary>
        internal static object Send(MonoBehaviour b, string name, params object[] args)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return null;
            ParameterInfo[] ps = method.GetParameters();
            object[] values = ps.Select((p, i) => p.ParameterType.IsInstanceOfType(args[i]) ? args[i] : Convert.ChangeType(args[i], p.ParameterType)).ToArray();
            object result = null;
            Guard(() => result = method.Invoke(b, values));
            return result;
        }

        /// <summary>A script's error is written to the console and the frame goes on.</summary>
        internal static void Guard(Action call)
        {
            try { call(); }
            catch (Exception e)
            {
                Exception error = (e as TargetInvocationException)?.InnerException ?? e;
                Console.Error.WriteLine($"{error.GetType().Name} in {error.TargetSite?.DeclaringType?.Name}.{error.TargetSite?.Name}: {error.Message}");
            }
        }

        /// <summary>Calls due in the same frame run in the order they were asked for.</summary>
        internal static void Schedule(MonoBehaviour owner, float delay, Action call) => timers.Enqueue((owner, call), (Math.Round(now + delay, 4), order++));

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            bool more = false;
            Guard(() => more = routine.MoveNext());
            if (more) Schedule(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(owner, routine));
        }
    }
}
