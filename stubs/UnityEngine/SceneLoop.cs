// Stand-in for the Unity player's loop: the scene's root objects and its frames. Each frame runs what
// the Android side posted, Start then Update of every active behaviour, the coroutines that are due,
// and at its end the destroys. The player (stubs/UnityPlayer) calls Frame and Clear.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Action> nextFrame = new List<Action>();

        public static bool quit;

        // Every object of the scene that is active, parents before children.
        internal static List<GameObject> Objects()
        {
            var all = new List<GameObject>();
            void Add(GameObject g)
            {
                if (g.activeInHierarchy && !g.destroyed)
                {
                    all.Add(g);
                    g.transform.children.ForEach(c => Add(c.gameObject));
                }
            }
            roots.ToList().ForEach(Add);
            return all;
        }

        public static void PressKey(KeyCode key)
        {
            Input.down.Add(key);
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            var posted = nextFrame.ToArray();
            nextFrame.Clear();
            Array.ForEach(posted, a => a());
            bool Runs(MonoBehaviour b)
            {
                return b.enabled && b.gameObject.activeInHierarchy && !b.destroyed;
            }
            // Start and Update run behaviour by behaviour in one pass, so one behaviour's Update
            // can come before another's first Start in the same frame. Unity runs all pending
            // Starts before any Update, and this stub calls no LateUpdate.
            foreach (var b in Objects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    b.Call("Start");
                }
                if (Runs(b))
                {
                    b.Call("Update");
                }
            }
            foreach (var c in coroutines.ToArray())
            {
                if (coroutines.Contains(c) && c.frame < Time.frameCount && Time.time >= c.wakeTime)
                {
                    Step(c);
                }
            }
            Input.down.Clear();
            var dead = destroyQueue.ToArray();
            destroyQueue.Clear();
            Array.ForEach(dead, Destroy);
        }

        internal static void Step(Coroutine c)
        {
            bool more = false;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message + " (coroutine of " + c.owner.GetType().Name + ")");
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            c.frame = Time.frameCount;
            // Any other yielded value, a nested coroutine included, waits only one frame here,
            // whereas Unity waits for that coroutine to finish.
            c.wakeTime = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        static void Destroy(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.OnDestroyed();
                c.destroyed = true;
                return;
            }
            var g = (GameObject)o;
            g.transform.children.ToList().ForEach(t => Destroy(t.gameObject));
            g.components.ToList().ForEach(Destroy);
            g.destroyed = true;
            g.transform.parent?.children.Remove(g.transform);
            roots.Remove(g);
        }

        // A new scene: the old one's objects are gone at once, with no lifecycle calls.
        public static void Clear()
        {
            void Gone(GameObject g)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                g.transform.children.ForEach(t => Gone(t.gameObject));
            }
            roots.ForEach(Gone);
            roots.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            nextFrame.Clear();
            quit = false;
        }
    }
}
