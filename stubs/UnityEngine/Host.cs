// Stand-in for the Unity engine: the player loop that the engine runs. Not a Unity API: the example
// host builds its scenes, runs frames and sends input through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameStep = 0.02f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<KeyValuePair<string, string>> Events = new List<KeyValuePair<string, string>>();
        public static bool Paused { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> created = new List<GameObject>();
        internal static string levelToLoad;
        private static bool loading;
        private static int frame;
        private static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Starts afresh (clock, seed, background state) and opens the scene.</summary>
        public static void Open(string scene)
        {
            Time.time = 0;
            Random.random = new System.Random(Random.Seed);
            Paused = false;
            levelToLoad = null;
            destroyQueue.Clear();
            Load(scene);
        }

        /// <summary>Removes the scene's objects and builds the named scene, as a level load does.</summary>
        public static void Load(string scene)
        {
            loading = true;
            foreach (var go in objects.ToList()) Remove(go);
            coroutines.Clear();
            overlaps.Clear();
            Scenes[scene]();
            loading = false;
            Application.loadedLevelName = scene;
            Record("scene", scene);
            foreach (var go in objects.ToList()) Awaken(go);
        }

        /// <summary>Takes an object out of the scene: it is kept only as an original to copy.</summary>
        public static void Prefab(GameObject go)
        {
            go.inScene = false;
            foreach (Transform child in go.transform) Prefab(child.gameObject);
        }

        public static void Run(float seconds)
        {
            if (Paused) { Time.time += seconds; return; }
            for (int i = 0; i < Mathf.RoundToInt(seconds / FrameStep); i++) Frame();
        }

        public static void Key(string button)
        {
            Input.buttonsUp.Add(button);
            Frame();
        }

        public static void Touch(params Vector2[] path)
        {
            Input.mouseDown = true;
            for (int i = 0; i < path.Length; i++)
            {
                Input.touches.Add(new Touch { position = path[i], phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved });
                Frame();
            }
            Input.touches.Add(new Touch { position = path[path.Length - 1], phase = TouchPhase.Ended });
            Frame();
        }

        public static void Click(Vector2 point)
        {
            GUI.click = point;
            Frame();
            Frame();
        }

        public static void Pause(bool paused)
        {
            Paused = paused;
            foreach (var b in Behaviours()) Call(b, "OnApplicationPause", paused);
        }

        public static void Frame()
        {
            if (Paused) return;
            frame++;
            Time.time += FrameStep;
            Time.deltaTime = FrameStep;
            foreach (var b in Behaviours().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            foreach (var b in Behaviours()) Call(b, "FixedUpdate");
            Triggers();
            foreach (var b in Behaviours()) Call(b, "Update");
            // Unity stops a behaviour's coroutines when its GameObject is deactivated; here they
            // keep stepping until their owner is destroyed or the level reloads.
            foreach (var c in coroutines.ToList())
                if (coroutines.Contains(c) && c.resumeFrame <= frame && c.resumeTime <= Time.time + 1e-4f) Step(c);
            GUI.drawn.Clear();
            // Unity calls OnGUI several times a frame, once per GUI event such as layout and
            // repaint; this stub calls it once per frame, and a click set by Click lasts only for
            // that one call.
            foreach (var b in Behaviours()) Call(b, "OnGUI");
            GUI.click = null;
            Input.touches.Clear();
            Input.mouseDown = false;
            Input.buttonsUp.Clear();
            foreach (var go in created) Record(go.path, "created at " + go.transform.position);
            created.Clear();
            foreach (var obj in destroyQueue.ToList()) Remove(obj);
            destroyQueue.Clear();
            if (levelToLoad != null)
            {
                var scene = levelToLoad;
                levelToLoad = null;
                Load(scene);
            }
        }

        public static void Record(string subject, string what)
        {
            if (!loading) Events.Add(new KeyValuePair<string, string>(subject, what));
        }

        internal static IEnumerable<Component> Components()
        {
            return objects.Where(go => go.inScene).SelectMany(go => go.components).ToList();
        }

        internal static List<MonoBehaviour> Behaviours()
        {
            return Components().OfType<MonoBehaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();
        }

        internal static void Awaken(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (Transform child in go.transform) Awaken(child.gameObject);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
            var wait = c.routine.Current as WaitForSeconds;
            c.resumeTime = wait == null ? 0 : Time.time + wait.seconds;
            c.resumeFrame = frame + 1;
        }

        private static void Triggers()
        {
            var colliders = Components().OfType<Collider>().Where(c => c.gameObject.activeInHierarchy).ToList();
            var now = new HashSet<(Collider, Collider)>();
            // Unlike Unity, which sends trigger messages only when one collider of the pair has a
            // Rigidbody, this stub fires them for any overlapping pair in which at least one
            // collider is a trigger.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now.Where(p => !overlaps.Contains(p)).ToList()) Touched(a, b, "OnTriggerEnter");
            foreach (var (a, b) in overlaps.Where(p => !now.Contains(p)).ToList())
                if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) Touched(a, b, "OnTriggerExit");
            overlaps = now;
        }

        private static void Touched(Collider a, Collider b, string message)
        {
            foreach (var behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(behaviour, message, b);
            foreach (var behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(behaviour, message, a);
        }

        private static void Call(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || b.destroyed) return;
            try { method.Invoke(b, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        private static void Remove(Object obj, bool withParent = false)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is Component component)
                component.gameObject.components.Remove(component);
            else
            {
                var go = (GameObject)obj;
                if (go.inScene && !withParent) Record(go.path, "destroyed");
                foreach (Transform child in go.transform) Remove(child.gameObject, true);
                foreach (var c in go.components) c.destroyed = true;
                go.transform.parent = null;
                objects.Remove(go);
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
        }

        internal static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType());
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in original.transform) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        internal static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out var found)) return found;
            var list = new List<FieldInfo>();
            for (var t = type; t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return fields[type] = list.ToArray();
        }
    }
}
