// Part of the stand-in for the engine: the frame loop, the scene's registries, messages, coroutines
// and scene loading, with the few members the host calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        internal static readonly List<AudioSource> sounds = new List<AudioSource>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static bool inFrame;

        /// <summary>The GUI labels drawn in the last frame.</summary>
        public static readonly List<Label> Labels = new List<Label>();

        /// <summary>Runs one frame with exactly these keys held.</summary>
        public static void Frame(params KeyCode[] held)
        {
            Input.Hold(held);
            inFrame = true;
            RunStarts();
            Physics.Step(Time.deltaTime);
            foreach (MonoBehaviour b in scripts.ToArray())
            {
                if (b.started && Runs(b))
                {
                    Send(b, "Update");
                }
            }
            RunRoutines();
            foreach (AudioSource source in sounds)
            {
                source.Tick(Time.deltaTime);
            }
            Labels.Clear();
            foreach (MonoBehaviour b in scripts.ToArray())
            {
                if (b.started && Runs(b))
                {
                    Send(b, "OnGUI");
                }
            }
            inFrame = false;
            foreach (Object o in doomed.ToArray())
            {
                Remove(o);
            }
            doomed.Clear();
            Sweep();
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>One editor gizmo pass over the behaviours of the objects active in hierarchy.</summary>
        public static void DrawGizmos()
        {
            foreach (MonoBehaviour b in scripts.ToArray())
            {
                if (!b.destroyed && b.gameObject.activeInHierarchy)
                {
                    Send(b, "OnDrawGizmos");
                }
            }
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            while (true)
            {
                List<MonoBehaviour> waiting = scripts.FindAll(b => !b.started && Runs(b));
                if (waiting.Count == 0)
                {
                    return;
                }
                foreach (MonoBehaviour b in waiting)
                {
                    if (!b.started && Runs(b))
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                }
            }
        }

        /// <summary>Calls a message on a behaviour's own type whatever its visibility; an exception is
        /// printed as an error and the frame goes on.</summary>
        internal static void Send(MonoBehaviour b, string message, object argument = null)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == message && m.GetParameters().Length == (argument == null ? 0 : 1))
                        {
                            method = m;
                        }
                    }
                }
                messages[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(b, argument == null ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException;
                Debug.LogError(inner.GetType().Name + ": " + inner.Message + " (" + type.Name + "." + message + ")");
            }
        }

        internal static void SendToObject(GameObject g, string message, object argument)
        {
            foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
            {
                if (!b.destroyed)
                {
                    Send(b, message, argument);
                }
            }
        }

        internal static void Attach(GameObject g, Component c)
        {
            c.gameObject = g;
            g.components.Add(c);
            switch (c)
            {
                case MonoBehaviour b: scripts.Add(b); break;
                case Collider col: colliders.Add(col); break;
                case Rigidbody body: bodies.Add(body); break;
                case AudioSource source: sounds.Add(source); break;
                case Camera cam: cameras.Add(cam); break;
            }
        }

        /// <summary>Copies an object with its children and components, field by field; its behaviours
        /// start afresh.</summary>
        internal static GameObject Clone(GameObject original, Transform parent, bool root)
        {
            GameObject copy = new GameObject(root ? original.name + "(Clone)" : original.name);
            copy.tag = original.tag;
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c is not Transform)
                {
                    Component component = (Component)c.CloneFields();
                    Attach(copy, component);
                    component.Copied();
                }
            }
            for (int i = 0; i < original.transform.childCount; i++)
            {
                Clone(original.transform.GetChild(i).gameObject, copy.transform, false);
            }
            return copy;
        }

        /// <summary>Marks an object (a game object with its children and components) as gone; Sweep
        /// then drops it from the registries.</summary>
        internal static void Remove(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            o.destroyed = true;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray())
                {
                    Remove(child.gameObject);
                }
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
                g.transform.parent = null;
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }

        internal static void Sweep()
        {
            objects.RemoveAll(o => o.destroyed);
            scripts.RemoveAll(o => o.destroyed);
            colliders.RemoveAll(o => o.destroyed);
            bodies.RemoveAll(o => o.destroyed);
            sounds.RemoveAll(o => o.destroyed);
            cameras.RemoveAll(o => o.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
        }

        /// <summary>Every object of the current scene goes.</summary>
        internal static void Clear()
        {
            foreach (GameObject g in objects.ToArray())
            {
                Remove(g);
            }
            doomed.Clear();
            Sweep();
            Physics.Forget();
            Labels.Clear();
        }

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;
            public bool fresh;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps, fresh = inFrame };
            if (Advance(r))
            {
                routines.Add(r);
            }
        }

        static bool Advance(Routine r)
        {
            try
            {
                if (!r.steps.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + " (" + r.owner.GetType().Name + " coroutine)");
                return false;
            }
            // Any yielded value other than WaitForSeconds, such as WaitForEndOfFrame, resumes on
            // the next frame's pass here. Unity resumes those at their own points in the frame.
            r.wait = r.steps.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.fresh)
                {
                    r.fresh = false;
                    continue;
                }
                // Only a destroyed owner holds a routine back here. Unity also stops a behaviour's
                // coroutines when its object is deactivated, which this stub does not do.
                if (r.owner.destroyed)
                {
                    continue;
                }
                r.wait -= Time.deltaTime;
                if (r.wait <= 0 && !Advance(r))
                {
                    routines.Remove(r);
                }
            }
        }
    }

    /// <summary>A GUI label as drawn: where, what, and in which colour and size.</summary>
    public record Label(Rect rect, string text, Color color, int fontSize);
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static string active = "";
        static int pending = -1;

        /// <summary>Registers a scene in build order (index 0 first) with the builder that makes its
        /// objects; a name registered again keeps its index and takes the new builder.</summary>
        public static void AddScene(string name, Action build)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0)
            {
                scenes.Add((name, build));
            }
            else
            {
                scenes[index] = (name, build);
            }
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }

        public static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0)
            {
                throw new ArgumentException("Scene '" + name + "' is not in the build");
            }
            LoadScene(index);
        }

        public static void LoadScene(int buildIndex)
        {
            if (buildIndex < 0 || buildIndex >= scenes.Count)
            {
                throw new ArgumentException("Scene " + buildIndex + " is not in the build");
            }
            // Outside a frame, this stub clears the old scene and runs the builder at once, so
            // Program's first LoadScene(0) leaves the menu built before any frame runs. Inside a
            // frame, the load waits for the frame's end. Unity instead completes LoadScene on a
            // later frame in both cases.
            pending = buildIndex;
            if (!Engine.inFrame)
            {
                LoadPending();
            }
        }

        internal static void LoadPending()
        {
            if (pending < 0)
            {
                return;
            }
            int index = pending;
            pending = -1;
            Engine.Clear();
            active = scenes[index].name;
            scenes[index].build();
        }
    }
}
