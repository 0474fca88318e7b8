// Not a Unity type: the host's handle on the engine stand-in. It keeps the scene's objects,
// sends the life cycle messages (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable,
// OnDestroy) by name, and runs the frame loop: coroutines, Invoke, animation events (held while
// time is stopped), deferred Destroy, and the mouse input the host sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Frame moves game time on by one fixed step and sends each started, running behaviour one
    /// FixedUpdate and then one Update, followed by animation messages, coroutine steps, invokes
    /// and deferred destroys, in that order. Unity skips FixedUpdate while Time.timeScale is 0 and
    /// may run it several times or not at all in a frame, but this stub sends exactly one
    /// FixedUpdate per Frame whatever the time scale.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        const double Epsilon = 1e-6;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public Coroutine handle = new Coroutine();
            public Coroutine waitFor;
            public double until;
            public int frame;
        }

        class Pending
        {
            public Object target;
            public string method;
            public string[] messages;
            public double due;
            public int frame;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Pending> destroys = new List<Pending>();
        static readonly List<Pending> animations = new List<Pending>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading, held, wasHeld;
        static int frame;
        static double time;
        internal static bool mouseDown, mouseHeld, mouseUp;
        internal static Vector3 mousePosition;

        /// <summary>
        /// The active objects, oldest first.
        /// </summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return objects.Where(go => go.activeInHierarchy).ToList(); }
        }

        /// <summary>
        /// Builds a scene: nothing wakes while build runs, then every active object wakes, as on
        /// a scene load.
        /// </summary>
        public static void Load(Action build)
        {
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (var go in objects.Where(go => go.transform.parent == null).ToList())
            {
                if (go.activeInHierarchy)
                    Wake(go);
            }
        }

        /// <summary>
        /// One frame of FrameTime seconds of game time (scaled by Time.timeScale).
        /// </summary>
        public static void Frame()
        {
            frame++;
            time += FrameTime * Time.timeScale;
            mouseDown = held && !wasHeld;
            mouseUp = !held && wasHeld;
            mouseHeld = held;
            wasHeld = held;
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.awoken && !behaviour.started && Running(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (var message in new[] { "FixedUpdate", "Update" })
            {
                foreach (var behaviour in Behaviours())
                {
                    if (behaviour.started && Running(behaviour))
                        Send(behaviour, message);
                }
            }
            // An animation's messages all go out on the first frame after its trigger and wait
            // only while Time.timeScale is 0. Unity's animation events instead fire at the times
            // keyed in the clip.
            foreach (var animation in Take(animations, p => p.frame < frame && Time.timeScale > 0))
            {
                var animator = (Component)animation.target;
                if (animator && animator.gameObject.activeInHierarchy)
                {
                    foreach (var message in animation.messages)
                        SendMessage(animator.gameObject, message, null);
                }
            }
            foreach (var routine in routines.ToList())
            {
                if (routines.Contains(routine) && frame > routine.frame && time >= routine.until - Epsilon && (routine.waitFor == null || routine.waitFor.done))
                    Step(routine);
            }
            foreach (var invoke in Take(invokes, p => time >= p.due - Epsilon))
            {
                if (invoke.target)
                    Send((MonoBehaviour)invoke.target, invoke.method);
            }
            foreach (var destroy in Take(destroys, p => time >= p.due - Epsilon))
                DestroyNow(destroy.target);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        /// <summary>
        /// Destroys every object at once, without messages, and clears all pending work.
        /// </summary>
        public static void Reset()
        {
            // A Unity scene unload sends OnDisable and OnDestroy, but here no behaviour gets any
            // message and its coroutines and invokes are simply dropped.
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var component in go.components)
                    component.destroyed = true;
            }
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            animations.Clear();
            Time.timeScale = 1;
            held = wasHeld = mouseDown = mouseHeld = mouseUp = false;
        }

        /// <summary>
        /// PlayerPrefs read from this file, if it exists, and saved there by PlayerPrefs.Save.
        /// </summary>
        public static void OpenPrefs(string path)
        {
            PlayerPrefs.Open(path);
        }

        /// <summary>
        /// The mouse button and pointer in screen pixels, read by Input from the next frame on.
        /// </summary>
        public static void SetMouse(bool pressed, Vector2 screenPoint)
        {
            held = pressed;
            mousePosition = screenPoint;
        }

        /// <summary>
        /// A contact between two colliders: each side's object, and the object of the Rigidbody2D
        /// it is attached to, get OnTriggerEnter2D with the other collider.
        /// </summary>
        public static void Touch(Collider2D a, Collider2D b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                SendMessage(self.gameObject, "OnTriggerEnter2D", other);
                var body = self.GetComponentInParent<Rigidbody2D>();
                if (body != null && body.gameObject != self.gameObject)
                    SendMessage(body.gameObject, "OnTriggerEnter2D", other);
            }
        }

        internal static void Register(GameObject root)
        {
            objects.AddRange(Hierarchy(root, false));
            if (!loading && root.activeInHierarchy)
                Wake(root);
        }

        internal static GameObject Find(Func<GameObject, bool> match)
        {
            return objects.FirstOrDefault(go => go.activeInHierarchy && match(go));
        }

        internal static void Added(Component component)
        {
            if (!loading && component is MonoBehaviour behaviour && component.gameObject.activeInHierarchy)
                WakeBehaviour(behaviour);
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            if (loading || go.activeInHierarchy == wasActive)
                return;
            if (wasActive)
            {
                foreach (var each in Hierarchy(go, true))
                {
                    foreach (var behaviour in each.components.OfType<MonoBehaviour>().ToList())
                        Sleep(behaviour);
                }
            }
            else
                Wake(go);
        }

        internal static void EnabledChanged(Behaviour component)
        {
            if (!loading && component is MonoBehaviour behaviour && behaviour.awoken && component.gameObject.activeInHierarchy)
                Send(behaviour, behaviour.isEnabled ? "OnEnable" : "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new Pending { target = obj, due = time + t });
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float t)
        {
            invokes.Add(new Pending { target = owner, method = method, due = time + t });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(p => p.target == owner && (method == null || p.method == method));
        }

        /// <summary>
        /// A trigger set again before its clip has played plays it once.
        /// </summary>
        internal static void AddAnimation(Animator animator, string[] messages)
        {
            if (!animations.Any(p => p.target == animator && p.messages == messages))
                animations.Add(new Pending { target = animator, messages = messages, frame = frame });
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
            return routine.handle;
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (var routine in routines.Where(r => r.owner == owner).ToList())
                End(routine);
        }

        static void Step(Routine routine)
        {
            routine.waitFor = null;
            if (!routine.body.MoveNext())
            {
                End(routine);
                return;
            }
            routine.frame = frame;
            routine.until = 0;
            if (routine.body.Current is WaitForSeconds wait)
                routine.until = time + wait.seconds;
            else if (routine.body.Current is Coroutine inner)
                routine.waitFor = inner;
        }

        static void End(Routine routine)
        {
            routine.handle.done = true;
            routines.Remove(routine);
        }

        static List<Pending> Take(List<Pending> list, Predicate<Pending> due)
        {
            var taken = list.FindAll(due);
            list.RemoveAll(due);
            return taken;
        }

        static bool Running(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.isEnabled && behaviour.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
        }

        /// <summary>
        /// The object and its descendants; with activeOnly, only those under active parents.
        /// </summary>
        static List<GameObject> Hierarchy(GameObject root, bool activeOnly)
        {
            var list = new List<GameObject> { root };
            foreach (var child in root.transform.children.ToList())
            {
                if (!activeOnly || child.gameObject.activeSelf)
                    list.AddRange(Hierarchy(child.gameObject, activeOnly));
            }
            return list;
        }

        static void Wake(GameObject root)
        {
            foreach (var go in Hierarchy(root, true))
            {
                foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (go.activeInHierarchy && !behaviour.destroyed)
                        WakeBehaviour(behaviour);
                }
            }
        }

        static void WakeBehaviour(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.isEnabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                Send(behaviour, "OnEnable");
        }

        /// <summary>
        /// A deactivated or destroyed behaviour loses its coroutines and invokes; with disable, it gets OnDisable.
        /// </summary>
        static void Sleep(MonoBehaviour behaviour, bool disable = true)
        {
            StopRoutines(behaviour);
            CancelInvokes(behaviour, null);
            if (disable && behaviour.awoken && behaviour.isEnabled)
                Send(behaviour, "OnDisable");
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject go)
            {
                var all = Hierarchy(go, false);
                foreach (var each in all)
                {
                    foreach (var component in each.components.ToList())
                        DestroyComponent(component, each.activeInHierarchy);
                }
                foreach (var each in all)
                {
                    each.destroyed = true;
                    objects.Remove(each);
                }
                go.transform.parentTransform?.children.Remove(go.transform);
            }
            else
            {
                var component = (Component)obj;
                DestroyComponent(component, component.gameObject.activeInHierarchy);
                component.gameObject.components.Remove(component);
            }
        }

        static void DestroyComponent(Component component, bool active)
        {
            if (component.destroyed)
                return;
            if (component is MonoBehaviour behaviour)
            {
                Sleep(behaviour, active);
                if (behaviour.awoken)
                    Send(behaviour, "OnDestroy");
            }
            component.destroyed = true;
        }

        internal static void SendMessage(GameObject go, string message, object arg)
        {
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.destroyed)
                    Send(behaviour, message, arg);
            }
        }

        /// <summary>
        /// Finds the message by name, private ones and those of base classes too.
        /// </summary>
        static void Send(MonoBehaviour behaviour, string message, object arg = null)
        {
            var key = (behaviour.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                for (Type type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                methods[key] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                // An exception from any message leaves Frame at once, so later behaviours miss
                // that message and the rest of the frame's work is skipped. Unity logs such an
                // exception and goes on with the frame.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
