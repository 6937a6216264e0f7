// Stand-in for the Unity engine's player loop: loads a scene, runs its frames, delivers messages,
// 2D triggers and coroutines, and prints in place of the screen and the speakers. The host calls
// (Load, Run, Press, Look, Log) are for the start and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the loaded scene a fixed 0.02 s frame at a time: Start, FixedUpdate, MovePosition,
    /// triggers, Update, coroutines.
    /// </summary>
    public static class EngineHost
    {
        public const float FrameTime = 0.02f;

        /// <summary>
        /// Where the printed lines go.
        /// </summary>
        public static TextWriter Out = Console.Out;

        internal static bool _playing;
        internal static int _frame;
        internal static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Routine> _routines = new List<Routine>();
        private static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resume;
            public int frame;
        }

        /// <summary>
        /// Unloads the last scene and loads these objects with their children, in this order:
        /// Awake then OnEnable on each component of each active object.
        /// </summary>
        public static void Load(params GameObject[] roots)
        {
            _objects.ForEach(g => g._inScene = false);
            _objects.Clear();
            _routines.Clear();
            _contacts.Clear();
            _frame = 0;
            foreach (GameObject gameObject in roots.SelectMany(r => r.Subtree()))
            {
                Join(gameObject);
            }
            _playing = true;
            _objects.ToList().ForEach(Enable);
            _playing = false;
        }

        /// <summary>
        /// Runs the game for that much game time.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
            {
                Step();
            }
        }

        /// <summary>
        /// Holds the key for one frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            _keys.Add(key);
            Step();
            _keys.Remove(key);
        }

        /// <summary>
        /// Prints the screen: each active object that shows a sprite, image, slider or text.
        /// </summary>
        public static void Look()
        {
            foreach (GameObject gameObject in Active())
            {
                string[] shown = gameObject._components.Select(c => c.Show()).Where(s => s != null).ToArray();
                if (shown.Length > 0)
                {
                    Vector3 position = gameObject.transform.position;
                    Vector3 scale = gameObject.transform.localScale;
                    Log(string.Format(CultureInfo.InvariantCulture, "{0} at ({1:0.00}, {2:0.00}) scale ({3:0.00}, {4:0.00}): {5}",
                        gameObject.name, position.x, position.y, scale.x, scale.y, string.Join("; ", shown)));
                }
            }
        }

        /// <summary>
        /// Prints one line, starting with the game time.
        /// </summary>
        public static void Log(string message)
        {
            Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,7:0.00} {1}", Time.time, message));
        }

        private static void Step()
        {
            _playing = true;
            _frame++;
            RunStarts();
            Broadcast("FixedUpdate");
            foreach (Rigidbody2D body in Active().SelectMany(g => g._components.OfType<Rigidbody2D>()))
            {
                body.Move();
            }
            Triggers();
            RunStarts();
            Broadcast("Update");
            foreach (Routine routine in _routines.ToList())
            {
                if (_routines.Contains(routine) && _frame > routine.frame && Time.time >= routine.resume - 0.001f)
                {
                    Advance(routine);
                }
            }
            _playing = false;
        }

        internal static void Join(GameObject gameObject)
        {
            gameObject._inScene = true;
            _objects.Add(gameObject);
        }

        private static IEnumerable<GameObject> Active()
        {
            return _objects.ToList().Where(g => g.activeInHierarchy);
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Active().SelectMany(g => g._components.OfType<MonoBehaviour>().ToList()).Where(b => b.gameObject.activeInHierarchy);
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b._started))
            {
                behaviour._started = true;
                Send(behaviour, "Start", null);
            }
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b._started))
            {
                Send(behaviour, message, null);
            }
        }

        internal static void Wake(Component component)
        {
            if (component is MonoBehaviour behaviour && !behaviour._awoken)
            {
                behaviour._awoken = true;
                Send(behaviour, "Awake", null);
            }
            Send(component, "OnEnable", null);
        }

        internal static void Enable(GameObject gameObject)
        {
            if (gameObject.activeInHierarchy)
            {
                gameObject._components.ToList().ForEach(Wake);
            }
        }

        internal static void Disable(GameObject gameObject)
        {
            foreach (Component component in gameObject._components.ToList())
            {
                Send(component, "OnDisable", null);
                _routines.RemoveAll(r => r.owner == component);
            }
        }

        /// <summary>
        /// While two active colliders overlap and one is a trigger, both objects get
        /// OnTriggerEnter2D on the first step, OnTriggerStay2D on each step, and OnTriggerExit2D
        /// when they part or one of them is deactivated.
        /// </summary>
        private static void Triggers()
        {
            List<Collider2D> colliders = Active().SelectMany(g => g._components.OfType<Collider2D>()).ToList();
            var contacts = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    Vector2 apart = (Vector2)(a.transform.position - b.transform.position);
                    if ((a.isTrigger || b.isTrigger) && apart.magnitude <= a.radius + b.radius)
                    {
                        contacts.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in _contacts.Where(c => !contacts.Contains(c)).ToList())
            {
                Touch(a, b, "OnTriggerExit2D");
            }
            foreach ((Collider2D a, Collider2D b) in contacts)
            {
                Touch(a, b, _contacts.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            _contacts = contacts;
        }

        private static void Touch(Collider2D a, Collider2D b, string message)
        {
            a.gameObject.SendMessage(message, b);
            b.gameObject.SendMessage(message, a);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            _routines.Add(routine);
            Advance(routine);
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            _routines.RemoveAll(r => r.owner == owner);
        }

        private static void Advance(Routine routine)
        {
            bool running;
            try
            {
                running = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                running = false;
            }
            if (!running)
            {
                _routines.Remove(routine);
                return;
            }
            routine.frame = _frame;
            routine.resume = Time.time + (routine.body.Current is WaitForSeconds wait ? wait._seconds : 0f);
        }

        /// <summary>
        /// Calls the message on the component's class or its nearest base class that has it,
        /// private ones included. An exception is printed and the game goes on, as in Unity.
        /// </summary>
        internal static void Send(Component component, string message, object value)
        {
            Type type = component.GetType();
            if (!_methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(Component); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                }
                _methods[(type, message)] = method;
            }
            try
            {
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        private static void LogException(Exception e)
        {
            Log(e.GetType().Name + ": " + e.Message);
        }
    }
}
