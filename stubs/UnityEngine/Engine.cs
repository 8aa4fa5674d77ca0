// The host side of the engine stand-in (Unity's player loop): the scene roots, the frame loop,
// message calls, Invoke and coroutines, end-of-frame destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        public static float frameTime = 1f / 30f;
        public static event Action onFrame;
        public static event Action onReset;

        internal static List<Transform> roots = new List<Transform>();
        internal static double time;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static int frame;
        static List<Object> doomed = new List<Object>();
        static List<Call> calls = new List<Call>();
        static List<Routine> routines = new List<Routine>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const double Eps = 1e-6;

        class Call
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double due;
            public float rate;
        }

        class Routine : Coroutine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public double until;
            public int frame;
        }

        public static void RunFrame()
        {
            frame++;
            time += frameTime;
            keys = pressed;
            pressed = new HashSet<KeyCode>();
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
            {
                live.AddRange(go.components.OfType<MonoBehaviour>().Where(mb => mb.live));
            }
            foreach (MonoBehaviour mb in live.Where(mb => mb.live && !mb.started))
            {
                mb.started = true;
                Send(mb, "Start");
            }
            foreach (MonoBehaviour mb in live.Where(mb => mb.live && mb.started))
            {
                Send(mb, "Update");
            }
            foreach (Call c in calls.ToArray())
            {
                if (c.owner.destroyed)
                {
                    calls.Remove(c);
                }
                else if (c.due <= time + Eps && calls.Contains(c))
                {
                    if (c.rate > 0)
                    {
                        c.due += c.rate;
                    }
                    else
                    {
                        calls.Remove(c);
                    }
                    Run(c.owner, c.method);
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (r.frame < frame && r.until <= time + Eps && routines.Contains(r) && Step(r))
                {
                    routines.Remove(r);
                }
            }
            onFrame?.Invoke();
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                Kill(o);
            }
            keys.Clear();
        }

        public static void RunSeconds(float seconds)
        {
            for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--)
            {
                RunFrame();
            }
        }

        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        public static List<GameObject> SceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform r in roots)
            {
                Walk(r, list);
            }
            return list;
        }

        static void Walk(Transform t, List<GameObject> list)
        {
            list.Add(t.go);
            foreach (Transform c in t.children)
            {
                Walk(c, list);
            }
        }

        public static void Reset()
        {
            foreach (Transform r in roots)
            {
                Doom(r.go);
            }
            roots.Clear();
            calls.Clear();
            routines.Clear();
            doomed.Clear();
            keys.Clear();
            pressed.Clear();
            time = 0;
            frame = 0;
            onReset?.Invoke();
        }

        static bool Live(GameObject go)
        {
            return go.inScene && !go.destroyed && go.activeInHierarchy;
        }

        // Brings each MonoBehaviour of the subtree up to date: Awake once it is first live, OnEnable/OnDisable as it turns.
        internal static void Refresh(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!mb.awoken && Live(go))
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
                bool live = mb.awoken && Live(go) && !mb.destroyed;
                if (live != mb.live)
                {
                    mb.live = live;
                    if (!live)
                    {
                        routines.RemoveAll(r => r.owner == mb);
                    }
                    Send(mb, live ? "OnEnable" : "OnDisable");
                }
            }
            foreach (Transform child in go.tr.children.ToArray())
            {
                Refresh(child.go);
            }
        }

        internal static void SetScene(GameObject go, bool scene)
        {
            go.inScene = scene;
            foreach (Transform child in go.tr.children)
            {
                SetScene(child.go, scene);
            }
        }

        // Unity's message lookup: the first parameterless method of that name from the most-derived class up, whatever its access.
        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static void Send(MonoBehaviour mb, string name)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m != null)
            {
                Run(mb, m);
            }
        }

        static void Run(MonoBehaviour mb, MethodInfo m)
        {
            try
            {
                // A Start written as an IEnumerator is only called here and its iterator dropped,
                // so its body never runs; Unity runs such a Start as a coroutine.
                m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Invoke(MonoBehaviour mb, string name, float delay, float rate)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            calls.Add(new Call { owner = mb, method = m, due = time + delay, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour mb)
        {
            calls.RemoveAll(c => c.owner == mb);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (!Live(mb.go))
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = mb };
            r.stack.Push(routine);
            if (!Step(r))
            {
                routines.Add(r);
            }
            return r;
        }

        // Runs a coroutine to its next wait; true when it has ended.
        static bool Step(Routine r)
        {
            r.frame = frame;
            try
            {
                while (r.stack.Count > 0)
                {
                    IEnumerator e = r.stack.Peek();
                    if (!e.MoveNext())
                    {
                        r.stack.Pop();
                    }
                    else if (e.Current is IEnumerator inner)
                    {
                        r.stack.Push(inner);
                    }
                    else
                    {
                        // Any other yield, a Coroutine from a nested StartCoroutine included, just
                        // resumes on the next frame; Unity waits for a yielded Coroutine to finish
                        // and resumes WaitForEndOfFrame at the end of the same frame.
                        r.until = e.Current is WaitForSeconds w ? time + w.seconds : 0;
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        internal static void Destroy(Object o)
        {
            if (o)
            {
                doomed.Add(o);
            }
        }

        static void Kill(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            // Neither branch sends OnDestroy; Unity sends it to each awoken MonoBehaviour being
            // destroyed, those on child objects included.
            if (o is GameObject go)
            {
                go.tr.Siblings().Remove(go.tr);
                SetScene(go, false);
                Refresh(go);
                Doom(go);
            }
            else if (o is Component c && !(o is Transform))
            {
                if (c is MonoBehaviour mb && mb.live)
                {
                    mb.live = false;
                    routines.RemoveAll(r => r.owner == mb);
                    Send(mb, "OnDisable");
                }
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else if (!(o is Transform))
            {
                o.destroyed = true;
            }
        }

        static void Doom(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.tr.children)
            {
                Doom(child.go);
            }
        }
    }
}
