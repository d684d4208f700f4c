// Stand-in for Unity's player loop: the host side of the stand-in engine, not Unity. The host (the
// example program, or a test) registers how each named scene is laid out, loads one, and runs frames
// of a fixed length: each frame applies a pending scene load, advances Time, calls Start once and then
// Update on the enabled behaviours of active objects, resumes coroutines and moves tweens. What the
// Android activity and the sounds do is printed and kept in Output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameLength = 1f / 60f;

        /// <summary>How each named scene is laid out; the host fills it.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static readonly List<string> Output = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Func<bool>> tweens = new List<Func<bool>>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string scene = "", pending;
        internal static KeyCode held;
        static double time;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resumeAt;
            public int frame;
        }

        /// <summary>The objects of the loaded scene, prefabs left out.</summary>
        public static IEnumerable<GameObject> Objects => objects.ToArray();

        public static void Log(string line)
        {
            Output.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Unloads the scene's objects and coroutines (statics stay) and lays out the named one.</summary>
        public static void Load(string name)
        {
            foreach (GameObject g in objects.ToArray())
            {
                Destroy(g);
            }
            routines.Clear();
            tweens.Clear();
            pending = null;
            scene = name;
            Scenes[name]();
        }

        /// <summary>Takes an object and its children out of the scene, as an asset that Instantiate copies.</summary>
        public static void Prefab(GameObject original)
        {
            foreach (GameObject g in Tree(original))
            {
                objects.Remove(g);
            }
        }

        /// <summary>Holds the key down for the next frame.</summary>
        public static void Hold(KeyCode key) => held = key;

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameLength); i > 0; i--)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            if (pending != null)
            {
                Load(pending);
            }
            frame++;
            time += FrameLength;
            Time.deltaTime = FrameLength;
            Time.time = (float)time;
            foreach (MonoBehaviour b in Live().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Live().Where(b => b.started))
            {
                Call(b, "Update");
            }
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner == null)
                {
                    routines.Remove(r);
                }
                else if (frame > r.frame && time + 1e-6 >= r.resumeAt)
                {
                    Step(r);
                }
            }
            tweens.RemoveAll(moveAndFinish => moveAndFinish());
            held = KeyCode.None;
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        /// <summary>Calls a message method (Awake, Start, Update, OnTriggerEnter...) where the component has one.</summary>
        internal static void Call(Component c, string method, params object[] args)
        {
            if (c == null)
            {
                return;
            }
            (Type, string) key = (c.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                methods[key] = m = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            m?.Invoke(c, m.GetParameters().Length == 0 ? null : args);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.steps.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.resumeAt = r.steps.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        internal static T Clone<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = source.Copy(null);
            foreach (GameObject g in Tree(copy))
            {
                g.components.ForEach(c => Call(c, "Awake"));
            }
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject g)
            {
                foreach (GameObject part in Tree(g).ToArray())
                {
                    objects.Remove(part);
                    part.components.ForEach(c => c.destroyed = true);
                    part.destroyed = true;
                }
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.SelectMany(child => Tree(child.gameObject)));
    }
}
