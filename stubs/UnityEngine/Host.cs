// A plain stand-in for the Unity engine: the host's side, which the start and the tests drive it
// with. It runs the frames, hands on contacts, input and scene builders, and says whether the
// game quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<GameObject> objects = new();
        public static readonly Dictionary<string, float> axes = new();
        // A key pressed counts for the next frame only.
        public static readonly HashSet<string> keys = new();
        // Builds the scene of a build index; SceneManager.LoadScene calls it.
        public static Action<int> builder;
        public static bool quit;

        internal static readonly List<(float due, GameObject target)> destroys = new();
        internal static readonly List<Call> invokes = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new();
        static int frame;

        internal record Call(MonoBehaviour owner, string method, float rate)
        {
            public float due;
        }

        /// <summary>
        /// One frame is one fixed step of 0.02 s.
        /// </summary>
        public static void Frame()
        {
            Time.time = ++frame * Time.deltaTime;
            var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started && Runs(b)))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            Each(behaviours, "FixedUpdate");
            foreach (var body in objects.Where(o => o.Live).Select(o => o.GetComponent<Rigidbody2D>()).ToList())
            {
                body?.Step();
            }
            Resume(wait => wait is WaitForFixedUpdate);
            Each(behaviours, "Update");
            Resume(wait => wait is null || wait is WaitForSeconds seconds && seconds.until <= Time.time);
            foreach (var call in invokes.Where(c => c.due <= Time.time).ToList())
            {
                call.due += call.rate;
                if (!call.owner.Dead)
                {
                    call.owner.Send(call.method);
                }
            }
            foreach (var (due, target) in destroys)
            {
                target.killed |= due <= Time.time;
            }
            Purge();
            keys.Clear();
        }

        /// <summary>
        /// A trigger contact: each side's behaviours get OnTriggerEnter2D with the other side's
        /// collider, where both colliders are enabled and both objects alive and active.
        /// </summary>
        public static void Touch(GameObject a, GameObject b)
        {
            Collider2D first = a.GetComponent<Collider2D>(), second = b.GetComponent<Collider2D>();
            if (first is not null && second is not null && first.enabled && second.enabled && a.Live && b.Live)
            {
                Enter(a, second);
                Enter(b, first);
            }

            static void Enter(GameObject target, Collider2D other)
            {
                foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList())
                {
                    behaviour.Send("OnTriggerEnter2D", other);
                }
            }
        }

        /// <summary>
        /// Runs a coroutine to its next yield, and keeps it while it goes on.
        /// </summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine));
            }
        }

        /// <summary>
        /// Every object that DontDestroyOnLoad does not keep goes at once.
        /// </summary>
        internal static void Unload()
        {
            foreach (var root in objects.Where(o => o.transform.parent is null && !o.keep))
            {
                root.killed = true;
            }
            Purge();
        }

        static bool Runs(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.Live;

        static void Each(List<MonoBehaviour> behaviours, string message)
        {
            foreach (var behaviour in behaviours.Where(b => b.started && Runs(b)))
            {
                behaviour.Send(message);
            }
        }

        static void Resume(Func<object, bool> isDue)
        {
            foreach (var routine in routines.Where(r => isDue(r.routine.Current)).ToList())
            {
                if (!routine.owner.Dead)
                {
                    routines.Remove(routine);
                    Resume(routine.owner, routine.routine);
                }
            }
        }

        static void Purge()
        {
            objects.RemoveAll(o => o.Dead);
            routines.RemoveAll(r => r.owner.Dead);
            invokes.RemoveAll(c => c.owner.Dead);
            destroys.RemoveAll(d => d.target.Dead);
        }
    }
}
