// Stand-in for the Unity player loop: what the engine does around the scripts. The host (example/,
// tests/) builds the scene between Reset and Play, then drives the frames with Step and Wait.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Invocation> invocations = new List<Invocation>();
        private static readonly List<GameObject> toDestroy = new List<GameObject>();
        private static readonly List<Action> posted = new List<Action>();
        private static bool loading = true;

        /// <summary>Set by Application.Quit: the host ends the program.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Drops the whole scene and starts loading a new one: no script wakes until Play.</summary>
        public static void Reset()
        {
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invocations.Clear();
            toDestroy.Clear();
            posted.Clear();
            loading = true;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            AudioListener.volume = 1f;
            Debug.errors.Clear();
        }

        /// <summary>Ends loading: every active script gets Awake and OnEnable, as when a scene opens.</summary>
        public static void Play()
        {
            loading = false;
            foreach (GameObject root in roots.ToArray())
                Refresh(root);
        }

        public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

        /// <summary>Every live object, parents before their children.</summary>
        public static List<GameObject> AllObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in roots)
                Collect(root.transform, list);
            return list;
        }

        private static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.children)
                Collect(child, list);
        }

        public static List<T> FindAll<T>(bool onlyActive = true)
        {
            List<T> list = new List<T>();
            foreach (GameObject go in AllObjects())
                if (!onlyActive || go.activeInHierarchy)
                    list.AddRange(go.GetComponents<T>());
            return list;
        }

        /// <summary>Runs the action at the start of the next frame (the network stand-in's callbacks).</summary>
        public static void Post(Action action)
        {
            posted.Add(action);
        }

        /// <summary>Calls the named method, with the argument when one is given, on every active
        /// script that has it.</summary>
        public static void Broadcast(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.enabledState && FindMethod(b.GetType(), methodName, value == null ? 0 : 1) != null)
                    Call(b, methodName, value);
        }

        /// <summary>One frame: queued calls, mouse down, Start, Update, coroutines, Invoke, Destroy.</summary>
        public static void Step()
        {
            Time.Advance();
            Action[] actions = posted.ToArray();
            posted.Clear();
            foreach (Action action in actions)
                action();

            if (Input.MouseWentDown)
                SendMouseDown();

            MonoBehaviour[] current = behaviours.ToArray();
            foreach (MonoBehaviour b in current)
            {
                if (b.enabledState && !b.started && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            foreach (MonoBehaviour b in current)
                if (b.enabledState && b.started && !b.destroyed)
                    Call(b, "Update", null);

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(c);
                else if (Time.frameCount >= c.wakeFrame && Time.time >= c.wakeTime - 0.0001f)
                    Advance(c);
            }

            foreach (Invocation i in invocations.ToArray())
            {
                if (Time.time >= i.time - 0.0001f)
                {
                    invocations.Remove(i);
                    if (!i.owner.destroyed)
                        Call(i.owner, i.method, null);
                }
            }

            foreach (GameObject go in toDestroy.ToArray())
                DestroyNow(go);
            toDestroy.Clear();
            Input.EndFrame();
        }

        public static void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.deltaTime - 0.001);
            for (int i = 0; i < frames && !QuitRequested; i++)
                Step();
        }

        private static void SendMouseDown()
        {
            Camera camera = Camera.main;
            if (camera == null)
                return;
            Vector3 point = camera.ScreenToWorldPoint(Input.mousePosition);
            foreach (Collider2D collider in FindAll<Collider2D>())
            {
                if (collider.enabled && collider.OverlapPoint(point))
                {
                    // Unity sends OnMouseDown to every script on the hit object; this stub calls
                    // only the first script with that method, on the first enabled collider found
                    // that overlaps the point, and sends nothing without a main camera.
                    foreach (MonoBehaviour b in collider.gameObject.GetComponents<MonoBehaviour>())
                        if (b.enabledState && FindMethod(b.GetType(), "OnMouseDown", 0) != null)
                        {
                            Call(b, "OnMouseDown", null);
                            return;
                        }
                }
            }
        }

        internal static void AddRoot(GameObject go)
        {
            roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        internal static void Attach(GameObject go, Component component)
        {
            component.gameObject = go;
            go.components.Add(component);
            if (component is MonoBehaviour b)
                behaviours.Add(b);
        }

        /// <summary>Brings every script under the object in line with its active state: Awake once,
        /// then OnEnable or OnDisable where that state changed.</summary>
        internal static void Refresh(GameObject go)
        {
            if (loading || go.destroyed)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed)
                    continue;
                bool active = go.activeInHierarchy;
                if (active && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake", null);
                }
                bool enable = b.awoken && b.enabled && go.activeInHierarchy;
                if (enable != b.enabledState)
                {
                    b.enabledState = enable;
                    Call(b, enable ? "OnEnable" : "OnDisable", null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        private static void Advance(Coroutine c)
        {
            bool more = false;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            // Unity resumes a routine that yielded a nested IEnumerator or Coroutine only after
            // that routine ends; here anything but WaitForSeconds, including a nested routine,
            // waits just one frame and is not run.
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.wakeFrame = Time.frameCount + 1;
            c.wakeTime = wait == null ? 0f : Time.time + wait.seconds;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invocations.Add(new Invocation { owner = owner, method = method, time = Time.time + time });
        }

        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        private static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Members))
                    if (m.Name == name && m.GetParameters().Length == parameters)
                    {
                        found = m;
                        break;
                    }
            return methods[(type, name, parameters)] = found;
        }

        internal static bool Call(MonoBehaviour b, string name, object value)
        {
            return Call(b, name, value, out object result);
        }

        /// <summary>Calls the named method of the script, with the one argument when an overload takes
        /// it, else with none. Returns false when the script has no such method.</summary>
        internal static bool Call(MonoBehaviour b, string name, object value, out object result)
        {
            result = null;
            MethodInfo method = null;
            if (value != null)
            {
                method = FindMethod(b.GetType(), name, 1);
                if (method != null && !method.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                    method = null;
            }
            bool withValue = method != null;
            method = method ?? FindMethod(b.GetType(), name, 0);
            if (method == null && value == null)
            {
                method = FindMethod(b.GetType(), name, 1);
                if (method != null && !method.GetParameters()[0].HasDefaultValue)
                    method = null;
                value = method?.GetParameters()[0].DefaultValue;
                withValue = true;
            }
            if (method == null)
                return false;
            try
            {
                result = method.Invoke(b, withValue ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                // As the engine does: the script's exception is logged and the frame goes on.
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        /// <summary>Calls a method that the editor saved as a listener on an event.</summary>
        internal static void CallListener(Object target, string name, object value)
        {
            if (target is GameObject go)
                go.SendMessage(name, value);
            else if (target is MonoBehaviour b && !Call(b, name, value))
                Debug.LogError("Listener " + name + " is missing on " + b.name);
        }

        internal static void Destroy(Object obj)
        {
            // Destroy on a component removes its whole GameObject in this stub, unlike Unity,
            // which removes only that component.
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null && !toDestroy.Contains(go))
                toDestroy.Add(go);
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
                return;
            List<GameObject> tree = new List<GameObject>();
            Collect(go.transform, tree);
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
            else
                roots.Remove(go);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour b)
                    {
                        if (b.enabledState)
                            Call(b, "OnDisable", null);
                        // OnDestroy is called here even on scripts that never woke; Unity calls it
                        // only on objects that had been active.
                        Call(b, "OnDestroy", null);
                        behaviours.Remove(b);
                    }
                }
            }
        }

        /// <summary>Clones the object's hierarchy. Serialized fields (public or [SerializeField]) are
        /// copied, and references into the cloned hierarchy point at the clones.</summary>
        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            clone.name = source.name + "(Clone)";
            Refresh(clone);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            bool wasLoading = loading;
            loading = true;
            GameObject clone = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            loading = wasLoading;
            clone.tag = source.tag;
            clone.layer = source.layer;
            if (!source.activeSelf)
                clone.SetActive(false);
            map[source] = clone;
            map[source.transform] = clone.transform;
            if (parent != null)
                clone.transform.SetParentRaw(parent);
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType());
                    Attach(clone, copy);
                    map[c] = copy;
                }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, clone.transform, map);
            return clone;
        }

        private static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        private static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Members))
                    if (IsSerialized(f))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string)
                return value;
            if (value is Object obj)
                return map.TryGetValue(obj, out Object clone) ? clone : obj;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum)
                return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            if (type.IsValueType || type.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = type.IsValueType ? value : Activator.CreateInstance(type, true);
                CopyFields(value, copy, type, map);
                return copy;
            }
            // A reference of a type Unity does not serialize, such as a Dictionary or a class
            // without [Serializable], is shared with the clone here; Unity would leave that field
            // as the new object's own initializer sets it.
            return value;
        }
    }
}
