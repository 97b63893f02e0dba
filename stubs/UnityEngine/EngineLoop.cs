// Stand-in for the Unity engine's player loop (not Unity): the scene's objects, and one frame at a time Awake,
// Start, FixedUpdate, the 2D triggers, Update, coroutines, Invoke, Destroy and scene loads, as the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
            public bool done;
        }

        public static readonly List<GameObject> objects = new List<GameObject>();
        public static Action[] scenes;
        internal static int sceneToLoad = -1;
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static List<(Collider2D, Collider2D)> contacts = new List<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Active()
        {
            return objects.Where(g => g.activeInHierarchy);
        }

        // A prefab: kept out of the scene, only copied by Instantiate.
        public static GameObject KeepOut(GameObject prefab)
        {
            Tree(prefab).ForEach(Remove);
            return prefab;
        }

        public static void Load(int scene)
        {
            foreach (var g in objects.Where(g => !Root(g).kept).ToList())
            {
                Remove(g);
            }
            EventSystems.EventSystem.current.currentSelectedGameObject = null;
            Debug.Write("[scene] " + scene + " loaded");
            scenes[scene]();
        }

        public static void Frame()
        {
            Time.now += Time.deltaTime;
            var behaviours = Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            // Each behaviour gets its Awake and then its Start just before its first FixedUpdate,
            // one behaviour after another, so one script's Start can run before another script's
            // Awake; Unity calls every Awake of a loaded scene before any Start.
            behaviours.ForEach(b => Call(b, null));
            // FixedUpdate runs exactly once per frame here, whereas Unity runs it as many times,
            // including none, as its fixed time step fits the time that has passed.
            behaviours.ForEach(b => Call(b, "FixedUpdate"));
            Physics();
            behaviours.ForEach(b => Call(b, "Update"));
            foreach (var r in behaviours.SelectMany(b => b.routines).ToList())
            {
                if (!r.done && Due(r.until))
                {
                    Resume(r);
                }
            }
            foreach (var due in invokes.Where(i => Due(i.at)).ToList())
            {
                invokes.Remove(due);
                var method = Method(due.owner.GetType(), due.method);
                if (method == null)
                {
                    Debug.LogError("Trying to Invoke method: " + due.owner.GetType().Name + "." + due.method + " couldn't be called.");
                }
                else
                {
                    Run(() => method.Invoke(due.owner, null));
                }
            }
            doomed.ForEach(g => Tree(g).ForEach(Remove));
            doomed.Clear();
            if (sceneToLoad >= 0)
            {
                int scene = sceneToLoad;
                sceneToLoad = -1;
                Load(scene);
            }
        }

        // A coroutine's wait or an Invoke's delay has run out; frames of 0.02 s add up to their time within rounding.
        static bool Due(double at)
        {
            return Time.now >= at - 1e-4;
        }

        // Awake for every behaviour of an active object that has not had it yet.
        internal static void Wake(GameObject g)
        {
            if (g.inScene && g.activeInHierarchy)
            {
                Tree(g).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList().ForEach(Awake);
            }
        }

        static void Awake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        // Calls a message of an enabled behaviour of an active object, with Awake and Start first where they are due.
        static void Call(MonoBehaviour b, string message)
        {
            if (!b.enabled || !b.gameObject.inScene || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            Awake(b);
            if (!b.started)
            {
                b.started = true;
                Send(b, "Start");
            }
            if (message != null)
            {
                Send(b, message);
            }
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var method = Method(b.GetType(), message);
            if (method != null)
            {
                Run(() => method.Invoke(b, method.GetParameters().Length == 0 ? null : args));
            }
        }

        // Sends a message to each behaviour of an object, enabled or not, as Unity sends trigger and mouse messages.
        public static void Message(GameObject g, string message, params object[] args)
        {
            if (g.activeInHierarchy)
            {
                g.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, message, args));
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
            {
                method = methods[(type, name)] = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return method;
        }

        // As in Unity, an exception in a script is logged and the game goes on.
        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException ? e.InnerException : e;
                Debug.LogError(inner.GetType().Name + ": " + inner.Message);
            }
        }

        internal static void Resume(Routine r)
        {
            Run(() =>
            {
                if (r.body.MoveNext())
                {
                    r.until = Time.now + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0.001);
                    return;
                }
                r.done = true;
            });
            if (r.done || !r.owner.gameObject.activeInHierarchy)
            {
                r.done = true;
                r.owner.routines.Remove(r);
            }
        }

        // Overlapping active circles enter each other; those that part, or are deactivated, exit.
        static void Physics()
        {
            var colliders = Active().SelectMany(g => g.components.OfType<CircleCollider2D>()).Where(c => c.enabled).ToList();
            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Any two enabled circles that overlap trigger each other here, without the
                    // Rigidbody2D and trigger collider that Unity needs for trigger messages, and
                    // only the x scale sets a circle's reach.
                    if (Vector2.Distance(colliders[i].transform.position, colliders[j].transform.position) < Reach(colliders[i]) + Reach(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            var parted = contacts.Except(now).ToList();
            var met = now.Except(contacts).ToList();
            contacts = now;
            parted.ForEach(p => Touch(p, "OnTriggerExit2D"));
            met.ForEach(p => Touch(p, "OnTriggerEnter2D"));
        }

        static float Reach(CircleCollider2D c)
        {
            return c.radius * Math.Abs(c.transform.lossyScale.x);
        }

        static void Touch((Collider2D a, Collider2D b) pair, string message)
        {
            Message(pair.a.gameObject, message, pair.b);
            Message(pair.b.gameObject, message, pair.a);
        }

        internal static void Deactivated(GameObject g)
        {
            var tree = Tree(g);
            foreach (var b in tree.SelectMany(o => o.components.OfType<MonoBehaviour>()))
            {
                b.StopAllCoroutines();
            }
            var parted = contacts.Where(p => tree.Contains(p.Item1.gameObject) || tree.Contains(p.Item2.gameObject)).ToList();
            contacts = contacts.Except(parted).ToList();
            parted.ForEach(p => Touch(p, "OnTriggerExit2D"));
        }

        static void Remove(GameObject g)
        {
            g.inScene = false;
            objects.Remove(g);
            contacts.RemoveAll(p => p.Item1.gameObject == g || p.Item2.gameObject == g);
            invokes.RemoveAll(i => i.owner.gameObject == g);
        }

        static GameObject Root(GameObject g)
        {
            return g.transform.parent == null ? g : Root(g.transform.parent.gameObject);
        }

        static List<GameObject> Tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject))).ToList();
        }
    }
}
