// Stand-in for the Unity player loop: the scene's objects, the frame (Start, physics, Update,
// navigation, animation, Invoke, coroutines, LateUpdate, then destruction and scene switches at
// the end of the frame), and the messages sent to scripts by name, private ones included.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Where the devices write their lines (sound, url, fullscreen, quit) and script exceptions go.</summary>
        public static TextWriter output = TextWriter.Null;
        public static bool quit;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool loading;
        internal static int activeScene = -1;
        internal static int pendingScene = -1;
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        private static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        private static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

        public static void Log(string line) => output.WriteLine(line);

        /// <summary>Empties the scene and the clock, as a fresh start of the player.</summary>
        public static void Reset()
        {
            Unload(false);
            activeScene = pendingScene = -1;
            quit = false;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Screen.isFullScreen = true;
        }

        /// <summary>Runs one frame of 1/60 s of scaled time.</summary>
        public static void Frame()
        {
            // Each frame advances a fixed 1/60 s times timeScale, where Unity measures deltaTime
            // from the real time the last frame took; at timeScale 0.5 every frame here lasts
            // 1/120 s of game time, however long the frame really took.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in ActiveComponents<MonoBehaviour>())
                if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            // Physics advances exactly once a frame by deltaTime here, whereas Unity steps it on
            // its own fixed timestep (0.02 s by default), zero or more times a frame.
            Physics.Step(Time.deltaTime);
            foreach (MonoBehaviour b in ActiveComponents<MonoBehaviour>())
                if (b.started && Live(b)) Send(b, "Update");
            foreach (AI.NavMeshAgent agent in ActiveComponents<AI.NavMeshAgent>()) agent.Step(Time.deltaTime);
            foreach (Animator animator in ActiveComponents<Animator>()) animator.Step(Time.deltaTime);
            foreach (var call in invokes.FindAll(i => i.due <= Time.time))
            {
                invokes.Remove(call);
                if (call.owner) Call(call.owner, FindMethod(call.owner.GetType(), call.method, 0), null);
            }
            foreach (var co in coroutines.ToArray())
                if (!Live(co.owner) || !co.routine.MoveNext()) coroutines.Remove(co);
            foreach (MonoBehaviour b in ActiveComponents<MonoBehaviour>())
                if (b.started && Live(b)) Send(b, "LateUpdate");
            EndOfFrame();
        }

        /// <summary>Destroys what is due and switches scene when one was asked for.</summary>
        public static void EndOfFrame()
        {
            foreach (var d in destroys.FindAll(d => d.due <= Time.time))
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingScene >= 0) LoadNow();
        }

        private static void LoadNow()
        {
            int index = pendingScene;
            pendingScene = -1;
            Unload(true);
            activeScene = index;
            loading = true;
            try { SceneManagement.SceneManager.scenesInBuild[index](); }
            finally { loading = false; }
            foreach (GameObject root in roots.ToArray()) Activate(root);
            SceneManagement.SceneManager.OnLoaded(index);
        }

        /// <summary>Destroys every object of the scene, with OnDisable and OnDestroy when sent, and drops what was queued.</summary>
        private static void Unload(bool messages)
        {
            List<GameObject> old = Subtrees(roots.ToArray());
            if (messages)
            {
                foreach (GameObject go in old)
                    if (go.activeInHierarchy) foreach (Component c in go.components.ToArray()) Disable(c);
                foreach (GameObject go in old)
                    foreach (Component c in go.components.ToArray())
                        if (c.awoken) { c.awoken = false; Send(c, "OnDestroy"); }
            }
            foreach (GameObject go in old) MarkDestroyed(go);
            roots.Clear();
            destroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            Physics.contacts.Clear();
            AI.NavMesh.ClearWalkableArea();
        }

        /// <summary>Takes the object out of the scene as a prefab asset: never found, updated or sent messages, only copied.</summary>
        public static void MakeAsset(GameObject go)
        {
            roots.Remove(go);
            foreach (GameObject g in Subtree(go)) g.isAsset = true;
        }

        internal static void QueueDestroy(Object obj, float t) => destroys.Add((obj, Time.time + t));
        internal static void QueueInvoke(MonoBehaviour owner, string method, float t) => invokes.Add((owner, method, Time.time + t));

        private static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                List<GameObject> all = Subtree(go);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c.awoken) { c.awoken = false; Send(c, "OnDestroy"); }
                if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.children.Remove(go.m_Transform);
                roots.Remove(go);
                foreach (GameObject g in all) MarkDestroyed(g);
            }
            else if (obj is Component c && !(c is Transform))
            {
                Disable(c);
                if (c.awoken) Send(c, "OnDestroy");
                c.m_GameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }

        // -------- activation --------

        /// <summary>Awake (once) and OnEnable for an object that has become active, and its active children.</summary>
        internal static void Activate(GameObject go)
        {
            if (go.isAsset || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Enable(c);
            foreach (Transform child in go.m_Transform.children.ToArray()) Activate(child.m_GameObject);
        }

        internal static void Enable(Component c)
        {
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (!c.enabledCalled && !c.destroyed && c.m_GameObject.activeInHierarchy) { c.enabledCalled = true; Send(c, "OnEnable"); }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject g in Subtree(go))
                foreach (Component c in g.components.ToArray()) Disable(c);
        }

        private static void Disable(Component c)
        {
            if (c.enabledCalled) { c.enabledCalled = false; Send(c, "OnDisable"); }
        }

        // -------- cloning --------

        internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = CloneTree(source, null, map);
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform)) Remap(c, map);
            return copy;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.m_Name) { m_Active = source.m_Active };
            copy.tag = source.tag;
            map[source] = copy;
            map[source.m_Transform] = copy.m_Transform;
            if (parent != null) copy.m_Transform.parent = parent;
            copy.m_Transform.localPosition = source.m_Transform.localPosition;
            copy.m_Transform.localRotation = source.m_Transform.localRotation;
            copy.m_Transform.localScale = source.m_Transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var clone = (Component)c.Copy();
                clone.m_GameObject = copy;
                clone.awoken = clone.enabledCalled = clone.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.m_Transform.children) CloneTree(child.m_GameObject, copy.m_Transform, map);
            return copy;
        }

        /// <summary>Points the clone's fields that referred inside the original hierarchy at the copies.</summary>
        private static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    // Every instance field is remapped here, private and unserialized ones
                    // included, and among collections only arrays; Unity remaps the object
                    // references held in serialized fields, lists among them.
                    if (value is Object o && map.TryGetValue(o, out Object copy)) f.SetValue(c, copy);
                    else if (value is Object[] array)
                    {
                        var copied = (Object[])array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                            if (copied[i] is Object e && map.TryGetValue(e, out Object ec)) copied[i] = ec;
                        f.SetValue(c, copied);
                    }
                }
        }

        // -------- lookup --------

        internal static List<GameObject> Subtree(GameObject go) => Subtrees(new[] { go });

        private static List<GameObject> Subtrees(GameObject[] tops)
        {
            var all = new List<GameObject>();
            var stack = new Stack<GameObject>();
            for (int i = tops.Length - 1; i >= 0; i--) stack.Push(tops[i]);
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                all.Add(go);
                for (int i = go.m_Transform.children.Count - 1; i >= 0; i--) stack.Push(go.m_Transform.children[i].m_GameObject);
            }
            return all;
        }

        /// <summary>The scene's active objects in hierarchy order.</summary>
        public static List<GameObject> ActiveObjects() => Subtrees(roots.ToArray()).FindAll(go => go.activeInHierarchy);

        internal static List<T> ActiveComponents<T>() where T : Component
        {
            var found = new List<T>();
            foreach (GameObject go in ActiveObjects())
                foreach (Component c in go.components)
                    if (c is T t) found.Add(t);
            return found;
        }

        private static bool Live(Component c) => !c.destroyed && c.m_GameObject.activeInHierarchy;

        // -------- messages --------

        /// <summary>Sends a message to every script on the object, as Unity's collision and trigger messages go.</summary>
        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && Live(c)) Send(c, message, arg);
        }

        internal static void Send(Component c, string message, object arg = null)
        {
            if (!(c is MonoBehaviour)) return;
            MethodInfo m = FindMethod(c.GetType(), message, arg == null ? 0 : 1);
            if (m != null) Call(c, m, arg == null ? null : new[] { arg });
        }

        internal static void SendToAll(string message)
        {
            foreach (MonoBehaviour b in ActiveComponents<MonoBehaviour>()) Send(b, message);
        }

        /// <summary>The named method from the object's own type up through its bases, private ones included.</summary>
        private static MethodInfo FindMethod(System.Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (System.Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
            return methods[(type, name)] = found;
        }

        private static void Call(Component c, MethodInfo m, object[] args)
        {
            if (m == null) return;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e)
            {
                Log("exception " + e.InnerException.GetType().Name + " in " + m.DeclaringType.Name + "." + m.Name + ": " + e.InnerException.Message);
            }
        }
    }
}
