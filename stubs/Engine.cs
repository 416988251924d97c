// Stand-in for the engine's runtime (part of the UnityEngine stand-in): scenes registered by name,
// frames of game time, the engine messages found by name, coroutines (those due in one frame resume
// in the order they began to wait), Invoke, Destroy at the end of the frame, Instantiate as a copy,
// trigger contacts on whole cells, the layout pass. One engine a process; the example drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public double at; public bool done; }
        internal class Later { public MonoBehaviour owner; public string method; public double at; }

        /// <summary>
        /// Each frame advances game time by exactly 0.1 s, unlike Unity, where the length of a
        /// frame varies with the running speed.
        /// </summary>
        internal const double FrameTime = 0.1;
        internal static double time;
        internal static bool loading, hasQuit;
        internal static string nextScene, scene;
        internal static TextWriter output = Console.Out;
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Later> invokes = new List<Later>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Log(string line) => output.WriteLine(line);

        /// <summary>Destroys every object and forgets the time, for a fresh start in the same process.</summary>
        internal static void Reset()
        {
            foreach (var g in objects.ToList()) Kill(g);
            objects.Clear(); destroyQueue.Clear(); routines.Clear(); invokes.Clear(); touching.Clear();
            time = 0; hasQuit = false; nextScene = null; scene = null;
        }

        /// <summary>Builds a registered scene: objects and fields first, then Awake in the order of creation.</summary>
        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) { Log("no scene " + name); return; }
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Kill(g);
            scene = name;
            Log("scene " + name);
            loading = true;
            try { scenes[name](); } finally { loading = false; }
            AwakeAll();
            Flush();
        }

        internal static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(Object.Alive).ToList();

        internal static IEnumerable<Collider2D> Colliders() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => Object.Alive(c) && c.enabled).ToList();

        internal static void AwakeTree(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            AwakeOwn(g);
            foreach (var child in g.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        /// <summary>Awake for the behaviours of every active object not yet awoken, in the order of creation.</summary>
        static void AwakeAll()
        {
            foreach (var g in objects.ToList()) if (g.activeInHierarchy) AwakeOwn(g);
        }

        static void AwakeOwn(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && !m.IsGenericMethod);
            return methods[(type, name)] = found;
        }

        /// <summary>Sends an engine message; a script's exception is printed and the frame goes on.</summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var m = Find(b.GetType(), message);
            if (m == null || m.GetParameters().Length != args.Length) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void Report(Exception e) => Log("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner, steps = routine };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            try
            {
                if (r.steps.MoveNext())
                {
                    routines.Remove(r);
                    routines.Add(r);
                    // Here any yield other than WaitForSeconds just resumes on the next frame.
                    // Unity, by contrast, waits until a yielded nested coroutine has finished.
                    r.at = time + (r.steps.Current is WaitForSeconds w ? w.seconds : FrameTime / 2);
                    return;
                }
            }
            catch (Exception e) { Report(e); }
            r.done = true;
        }

        /// <summary>One frame of game time: Start, Update, contacts, Invoke, coroutines, layout, then the end of the frame.</summary>
        internal static void Frame()
        {
            if (hasQuit) return;
            time += FrameTime;
            AwakeAll();
            foreach (var b in Behaviours().Where(b => b.enabled && !b.started)) { b.started = true; Send(b, "Start"); }
            foreach (var b in Behaviours().Where(b => b.enabled && b.started)) Send(b, "Update");
            Contacts();
            foreach (var l in invokes.Where(l => l.at <= time + 1e-6).ToList())
            {
                invokes.Remove(l);
                if (Object.Alive(l.owner)) Send(l.owner, l.method);
            }
            foreach (var r in routines.ToList())
                if (!r.done && Object.Alive(r.owner) && r.at <= time + 1e-6) Step(r);
            routines.RemoveAll(r => r.done);
            foreach (var grid in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<GridLayoutGroup>()).Where(l => l.enabled).ToList())
            {
                try { grid.CalculateLayoutInputHorizontal(); } catch (Exception e) { Report(e); }
            }
            Flush();
        }

        internal static void Run(double seconds)
        {
            for (int i = 0; i < (int)Math.Round(seconds / FrameTime) && !hasQuit; i++) Frame();
        }

        /// <summary>The end of a frame: destroyed objects go, then a scene asked for by LoadLevel is built.</summary>
        internal static void Flush()
        {
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (o is GameObject g) Kill(g);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
                else o.destroyed = true;
            }
            if (nextScene != null && !hasQuit)
            {
                string name = nextScene;
                nextScene = null;
                LoadScene(name);
            }
        }

        static void Kill(GameObject g)
        {
            foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
            g.destroyed = true;
            foreach (var c in g.components)
            {
                c.destroyed = true;
                foreach (var r in routines.Where(r => ReferenceEquals(r.owner, c))) r.done = true;
            }
            g.transform.parent = null;
            objects.Remove(g);
        }

        /// <summary>A collider that stands on a trigger's cell gets OnTriggerEnter2D once, until it leaves.</summary>
        static void Contacts()
        {
            var all = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            // Contacts here are matched by shared whole cell rather than collider shapes, need no
            // Rigidbody2D, and only the non-trigger side's scripts get OnTriggerEnter2D. Unity
            // also sends the message to the trigger's scripts, and no exit message is ever sent
            // here.
            foreach (var mover in all.Where(c => !c.isTrigger && c.gameObject.components.OfType<MonoBehaviour>().Any(b => Find(b.GetType(), "OnTriggerEnter2D") != null)))
                foreach (var trigger in all.Where(c => c.isTrigger && c.gameObject != mover.gameObject && c.Cell == mover.Cell))
                {
                    now.Add((mover, trigger));
                    if (touching.Contains((mover, trigger))) continue;
                    foreach (var b in mover.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(b, "OnTriggerEnter2D", trigger);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        internal static void Pause(bool paused)
        {
            foreach (var b in Behaviours()) Send(b, "OnApplicationPause", paused);
            Flush();
        }

        internal static void Quit()
        {
            if (hasQuit) return;
            foreach (var b in Behaviours()) Send(b, "OnApplicationQuit");
            hasQuit = true;
            Log("quit");
        }

        /// <summary>
        /// Instantiate: the object with its children and components; serialized fields copied as the
        /// engine copies them (arrays and lists copied, references to the original's own parts pointed
        /// at the copy); Awake runs on the copy at once.
        /// </summary>
        internal static Object Copy(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy;
            try
            {
                copy = Clone(source, null, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields(pair.Key, pair.Value, map);
            }
            finally { loading = wasLoading; }
            if (!loading) AwakeTree(copy);
            return map[original];
        }

        static GameObject Clone(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g.name) { active = g.active, tag = g.tag };
            map[g] = c;
            foreach (var part in g.components.Where(Object.Alive)) map[part] = part is Transform && !(part is RectTransform) ? c.transform : c.AddComponent(part.GetType());
            c.transform.parent = parent;
            c.transform.localPosition = g.transform.localPosition;
            foreach (var child in g.transform.children.ToList()) Clone(child.gameObject, c.transform, map);
            return c;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engineField = t.Assembly == typeof(Engine).Assembly;
                    bool serialized = f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(engineField || serialized)) continue;
                    f.SetValue(to, Map(f.GetValue(from), map));
                }
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var mapped)) return mapped;
            if (value is Array a && a.Rank == 1)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
                return copy;
            }
            if (value is Array multi) return multi.Clone();
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Map(item, map));
                return copy;
            }
            return value;
        }
    }
}
