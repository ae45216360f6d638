// Stand-in for the Unity player loop: the frame as the scripts in src/ rely on it (shared/STANDINS.md).
// Not part of Unity's API; the start (play/) and the tests drive the game through it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Call
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeat;
        }

        internal class Routine
        {
            public IEnumerator routine;
            public int frame;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Call> Invokes = new List<Call>();
        internal static readonly List<Routine> Coroutines = new List<Routine>();
        internal static float time;
        internal static int frame;

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;

        /// <summary>The objects of the loaded scene, in creation order.</summary>
        public static IEnumerable<GameObject> SceneObjects => Objects;

        /// <summary>One frame: Awake, Start, Update, due invokes, coroutines, physics, a pending scene load.</summary>
        public static void Frame(float length = 1f / 60f)
        {
            frame++;
            Time.deltaTime = length * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours.ToList())
            {
                if (!b.awoken && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    b.Send("Awake");
                }
            }
            foreach (MonoBehaviour b in Behaviours.ToList())
            {
                if (b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours.ToList())
            {
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                    b.Send("Update");
            }
            foreach (Call call in Invokes.Where(c => c.due <= time).OrderBy(c => c.due).ToList())
            {
                if (!Invokes.Contains(call))
                    continue;
                if (call.repeat < 0)
                    Invokes.Remove(call);
                else
                    call.due += call.repeat;
                call.target.Send(call.method);
            }
            foreach (Routine routine in Coroutines.ToList())
            {
                if (routine.frame < frame && !routine.routine.MoveNext())
                    Coroutines.Remove(routine);
            }
            Physics.Step();
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>Runs frames for the given seconds, at 60 a second, until the game quits.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < (int)System.Math.Round(seconds * 60) && !quit; i++)
                Frame();
        }

        internal static void Clear()
        {
            Objects.Clear();
            Behaviours.Clear();
            Invokes.Clear();
            Coroutines.Clear();
            Physics.Clear();
        }
    }
}
