// Stand-in for the Unity player loop: scene loading, Awake/OnEnable/Start/Update/LateUpdate messages
// found by name, Invoke and coroutines on scaled time, deferred Destroy, Instantiate, and the
// domain reload that puts static fields back at each launch. The console host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Player
    {
        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public long seq;
        }

        class PendingDestroy
        {
            public Object target;
            public double due;
        }

        static List<GameObject> objects = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Timer> timers = new List<Timer>();
        static List<Coroutine> routines = new List<Coroutine>();
        static List<PendingDestroy> destroys = new List<PendingDestroy>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string[] scenes = new string[0];
        static Action<string> builder;
        static string pendingScene;
        static bool building;
        static long sequence;
        static int frameCount;

        public static int SceneIndex;
        public static int SceneLoads;
        public static bool QuitRequested;

        public static IDictionary<string, object> Prefs { get { return PlayerPrefs.store; } }

        public static void Launch(Assembly game, string[] sceneNames, Action<string> build)
        {
            ResetStatics(typeof(Player).Assembly);
            ResetStatics(game);
            scenes = sceneNames;
            builder = build;
            Load(sceneNames[0]);
        }

        static unsafe void ResetStatics(Assembly assembly)
        {
            List<Type> types = assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToList();
            foreach (Type t in types)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsLiteral && !f.IsInitOnly)
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
            }
            foreach (Type t in types)
            {
                if (t.TypeInitializer != null && !t.Name.StartsWith("<"))
                    ((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())();
            }
        }

        public static string SceneName(int index)
        {
            return scenes[index];
        }

        public static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(go => !go.prefab && !go.destroyed);
        }

        public static void Prefab(GameObject go)
        {
            go.prefab = true;
            go.keep = true;
            foreach (Transform child in go.transform.children)
                Prefab(child.gameObject);
        }

        public static void SetTouch(Touch touch)
        {
            Input.touches.Clear();
            Input.touches.Add(touch);
        }

        public static void SetTilt(float x)
        {
            Input.tilt = new Vector3(x, 0f, 0f);
        }

        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Added(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null)
                return;
            behaviours.Add(mb);
            if (!building && c.gameObject.activeInHierarchy && !c.gameObject.prefab)
                Wake(mb);
        }

        internal static void Activated(GameObject go)
        {
            if (!building)
                WakeTree(go);
        }

        static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy || go.prefab)
                return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                Wake(mb);
            foreach (Transform child in go.transform.children.ToArray())
                WakeTree(child.gameObject);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.isEnabled)
                Send(mb, "OnEnable");
        }

        static bool Dying(Component c)
        {
            return c.destroyed || c.dying || c.gameObject.dying;
        }

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            methods[key] = found;
            return found;
        }

        public static void Send(MonoBehaviour mb, string message, object argument = null)
        {
            if (Dying(mb))
                return;
            MethodInfo m = Find(mb.GetType(), message);
            if (m != null)
                Guard(() => m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { argument }));
        }

        /// <summary>
        /// A message that no behaviour on the object handles is dropped silently here. Unity's
        /// SendMessage, by default, logs an error when there is no receiver.
        /// </summary>
        public static void SendMessage(GameObject go, string message, object argument = null)
        {
            if (go == null || !go.activeInHierarchy)
                return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                Send(mb, message, argument);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            timers.Add(new Timer { owner = owner, method = method, due = Time.now + time, seq = sequence++ });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more)
                return;
            object current = c.routine.Current;
            WaitForSeconds seconds = current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds or WaitForEndOfFrame resumes on the next
            // frame, and that includes a Coroutine from a nested StartCoroutine. Unity instead
            // waits for a yielded coroutine to finish before resuming the outer one.
            c.wait = seconds != null ? 1 : current is WaitForEndOfFrame ? 2 : 0;
            c.due = seconds != null ? Time.now + seconds.seconds : frameCount;
            routines.Add(c);
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (Dying(c.owner) || !c.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(c);
                    continue;
                }
                bool ready = endOfFrame ? c.wait == 2 : (c.wait == 0 && c.due < frameCount) || (c.wait == 1 && c.due <= Time.now + 1e-6);
                if (ready)
                {
                    routines.Remove(c);
                    Step(c);
                }
            }
        }

        static void RunTimers()
        {
            while (true)
            {
                Timer next = timers.Where(t => t.due <= Time.now + 1e-6).OrderBy(t => t.due).ThenBy(t => t.seq).FirstOrDefault();
                if (next == null)
                    return;
                timers.Remove(next);
                Send(next.owner, next.method);
            }
        }

        internal static void Destroy(Object target, float t)
        {
            if (target == null)
                return;
            if (t <= 0f)
                Mark(target);
            destroys.Add(new PendingDestroy { target = target, due = Time.now + t });
        }

        static void Mark(Object target)
        {
            target.dying = true;
            GameObject go = target as GameObject;
            if (go == null)
                return;
            foreach (Component c in go.components)
                c.dying = true;
            foreach (Transform child in go.transform.children)
                Mark(child.gameObject);
        }

        /// <summary>
        /// Removal never sends OnDisable or OnDestroy to the destroyed behaviours, unlike Unity,
        /// which calls both when it destroys them.
        /// </summary>
        static void Kill(Object target)
        {
            GameObject go = target as GameObject;
            Component component = target as Component;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    Kill(child.gameObject);
                foreach (Component c in go.components)
                    c.destroyed = true;
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
            }
            else if (component != null && !(component is Transform))
            {
                component.gameObject.components.Remove(component);
            }
            else if (component != null)
            {
                // Destroying a Transform is ignored silently here, and the target is not flagged
                // as destroyed. Unity also refuses to destroy a Transform, but it logs an error
                // saying to destroy the GameObject instead.
                return;
            }
            target.destroyed = true;
        }

        public static void LoadScene(string name)
        {
            pendingScene = name;
        }

        static void Load(string name)
        {
            pendingScene = null;
            foreach (GameObject root in objects.Where(go => go.transform.parent == null && !go.keep).ToArray())
                Kill(root);
            Sweep();
            SceneIndex = Array.IndexOf(scenes, name);
            SceneLoads++;
            int first = objects.Count;
            building = true;
            Guard(() => builder(name));
            building = false;
            foreach (GameObject go in objects.Skip(first).ToArray())
            {
                if (!go.activeInHierarchy || go.prefab)
                    continue;
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!mb.awoken)
                        Wake(mb);
                }
            }
        }

        static void Sweep()
        {
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(mb => mb.destroyed);
            timers.RemoveAll(t => t.owner.destroyed);
            routines.RemoveAll(c => c.owner.destroyed);
        }

        static bool Live(MonoBehaviour mb)
        {
            return mb.awoken && mb.isEnabled && !Dying(mb) && mb.gameObject.activeInHierarchy && !mb.gameObject.prefab;
        }

        public static void Frame()
        {
            frameCount++;
            Time.now += Time.deltaTime;
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Live(mb) && !mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Live(mb) && mb.started)
                    Send(mb, "Update");
            }
            RunTimers();
            RunRoutines(false);
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Live(mb) && mb.started)
                    Send(mb, "LateUpdate");
            }
            RunRoutines(true);
            Input.touches.Clear();
            foreach (PendingDestroy d in destroys.Where(d => d.due <= Time.now + 1e-6).ToArray())
            {
                destroys.Remove(d);
                Mark(d.target);
                Kill(d.target);
            }
            Sweep();
            if (pendingScene != null)
                Load(pendingScene);
        }

        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy = Copy(source, null, map);
            building = wasBuilding;
            foreach (KeyValuePair<object, object> pair in map.ToArray())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            if (!building)
                WakeTree(copy);
            return (Object)map[original];
        }

        static GameObject Copy(GameObject source, GameObject parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null)
                go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component made = go.AddComponent(c.GetType());
                if (made is Behaviour b)
                    b.isEnabled = ((Behaviour)c).isEnabled;
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, go, map);
            return go;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            bool engine = type.Assembly == typeof(Player).Assembly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // No non-public field of a game component is copied, whatever its attributes.
                    // Unity's Instantiate does copy private fields marked SerializeField. Plain
                    // nested objects are not Objects, so their private fields are copied here.
                    if (f.IsNotSerialized || f.IsInitOnly || (!engine && !f.IsPublic && from is Object))
                        continue;
                    object value;
                    if (Clone(f.GetValue(from), map, out value))
                        f.SetValue(to, value);
                }
            }
        }

        static bool Clone(object value, Dictionary<object, object> map, out object result)
        {
            result = value;
            if (value == null || value is string || value is ValueType)
                return true;
            object mapped;
            if (value is Object)
            {
                if (map.TryGetValue(value, out mapped))
                    result = mapped;
                return true;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object element;
                    if (Clone(array.GetValue(i), map, out element))
                        copy.SetValue(element, i);
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object element;
                    list.Add(Clone(item, map, out element) ? element : null);
                }
                result = list;
                return true;
            }
            if ((type.Attributes & TypeAttributes.Serializable) == 0 || value is Delegate)
                return false;
            result = Activator.CreateInstance(type, true);
            CopyFields(value, result, type, map);
            return true;
        }
    }
}
