// Stand-in for the engine's player loop (UnityEngine): messages, coroutines, destruction and Instantiate.
// The host drives it one frame at a time with Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<Object> DestroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Raised by Reset so that stand-ins clear their static state.
        /// </summary>
        public static event Action OnReset;

        public static void Reset()
        {
            foreach (var root in Roots.ToArray()) DestroyNow(root);
            Roots.Clear();
            Components.Clear();
            Coroutines.Clear();
            DestroyQueue.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Debug.TakeLines();
            Resources.Reset();
            SceneManager.Reset();
            Social.Reset();
            OnReset?.Invoke();
        }

        /// <summary>
        /// One frame: input, scene activation, Start, Update, coroutines, LateUpdate, end of frame.
        /// </summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            Input.BeginFrame();
            SceneManager.ActivatePending();
            RunStarts();
            // No FixedUpdate, physics or rendering step runs in this stub; Unity's loop also calls
            // FixedUpdate at a fixed timestep before Update.
            Broadcast("Update");
            Resume(c => (c.YieldFrame < Time.frameCount && (c.Wait == null || (c.Wait is WaitForSeconds && Time.time >= c.WaitUntil))) || (c.Wait is Coroutine inner && inner.Done));
            Broadcast("LateUpdate");
            Resume(c => c.Wait is WaitForEndOfFrame);
            FlushDestroyQueue();
            Input.EndFrame();
        }

        /// <summary>
        /// True while a scene waits to load, or a coroutine waits a frame, the end of a frame, or scaled seconds that end within horizon.
        /// </summary>
        public static bool HasPendingWork(float horizon)
        {
            return SceneManager.HasReadyScene || Coroutines.Any(c => !c.Done && (c.Wait == null || c.Wait is WaitForEndOfFrame
                || (c.Wait is WaitForSeconds && Time.timeScale > 0 && c.WaitUntil - Time.time <= horizon)));
        }

        public static void ApplicationPause(bool pause)
        {
            foreach (var c in Components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) Send(mb, "OnApplicationPause", pause);
            }
        }

        #region Messages
        private static MethodInfo Find(Type type, string message)
        {
            if (Methods.TryGetValue((type, message), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == (message == "OnApplicationPause" ? 1 : 0));
                if (found != null) break;
            }
            Methods[(type, message)] = found;
            return found;
        }

        internal static void Send(Component component, string message, params object[] args)
        {
            if (!(component is MonoBehaviour)) return;
            var method = Find(component.GetType(), message);
            if (method == null) return;
            try
            {
                var result = method.Invoke(component, args.Length == 0 ? null : args);
                if (result is IEnumerator routine) ((MonoBehaviour)component).StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static void Broadcast(string message)
        {
            foreach (var c in Components.ToArray())
            {
                if (c is MonoBehaviour mb && mb._started && mb._enabled && !mb._destroyed && Find(mb.GetType(), message) != null && mb.gameObject.activeInHierarchy)
                {
                    Send(mb, message);
                }
            }
        }

        private static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                var pending = Components.OfType<MonoBehaviour>().Where(mb => !mb._started && mb._awake && mb._enabled && !mb._destroyed && mb.gameObject.activeInHierarchy).ToArray();
                if (pending.Length == 0) return;
                foreach (var mb in pending)
                {
                    if (mb._started || mb._destroyed || !mb.gameObject.activeInHierarchy) continue;
                    mb._started = true;
                    Send(mb, "Start");
                }
            }
        }

        internal static void Awaken(Component component)
        {
            if (component is Behaviour b)
            {
                if (!b._awake)
                {
                    b._awake = true;
                    Send(b, "Awake");
                }
                if (b._enabled && !b._destroyed && b.gameObject.activeInHierarchy)
                {
                    Send(b, "OnEnable");
                    if (b.transform is RectTransform) Send(b, "OnRectTransformDimensionsChange");
                }
            }
        }

        /// <summary>
        /// The root and its descendants; with activeOnly, children that are inactive themselves are
        /// left out with their descendants.
        /// </summary>
        private static List<GameObject> Hierarchy(GameObject root, bool activeOnly = false)
        {
            var list = new List<GameObject>();
            void Walk(GameObject go)
            {
                list.Add(go);
                foreach (var child in go.transform._children.ToArray())
                {
                    if (!activeOnly || child.gameObject._activeSelf) Walk(child.gameObject);
                }
            }
            Walk(root);
            return list;
        }

        /// <summary>
        /// Sends Awake/OnEnable or OnDisable to the hierarchy of go when its active state in the hierarchy changed.
        /// </summary>
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (wasActive == isActive) return;
            foreach (var node in Hierarchy(go, true))
            {
                foreach (var c in node._components.ToArray())
                {
                    if (c._destroyed || node.activeInHierarchy != isActive) continue;
                    if (isActive)
                    {
                        Awaken(c);
                    }
                    else if (c is Behaviour b && b._awake && b._enabled)
                    {
                        Send(b, "OnDisable");
                    }
                }
                if (!isActive) StopCoroutines(co => co.Owner.gameObject == node);
            }
        }
        #endregion

        #region Destruction
        internal static void DestroyLater(Object obj)
        {
            if (!DestroyQueue.Contains(obj)) DestroyQueue.Add(obj);
        }

        private static void FlushDestroyQueue()
        {
            while (DestroyQueue.Count > 0)
            {
                var obj = DestroyQueue[0];
                DestroyQueue.RemoveAt(0);
                if (obj) DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) go.SetActive(false);
                foreach (var node in Hierarchy(go))
                {
                    foreach (var c in node._components.ToArray()) DestroyComponent(c);
                    node._destroyed = true;
                }
                go.transform.SetParent(null, false);
                Roots.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b._awake && b._enabled && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
                DestroyComponent(c);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c._destroyed) return;
            if (c is Behaviour b && b._awake) Send(b, "OnDestroy");
            c._destroyed = true;
            Components.Remove(c);
            StopCoroutines(co => co.Owner == c);
        }

        /// <summary>
        /// A single scene load destroys every root that was not kept with DontDestroyOnLoad.
        /// </summary>
        internal static void UnloadScene()
        {
            foreach (var root in Roots.Where(r => !r._keepOnLoad).ToArray()) DestroyNow(root);
        }
        #endregion

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            Coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> match)
        {
            foreach (var c in Coroutines.Where(match).ToArray())
            {
                c.Done = true;
                Coroutines.Remove(c);
            }
        }

        private static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (var c in Coroutines.ToArray())
            {
                if (!c.Done && ready(c)) Advance(c);
            }
        }

        private static void Advance(Coroutine c)
        {
            while (!c.Done)
            {
                var top = c.Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    c.Stack.Clear();
                }
                if (c.Done) return;
                if (!more)
                {
                    if (c.Stack.Count > 0) c.Stack.Pop();
                    if (c.Stack.Count == 0)
                    {
                        c.Done = true;
                        Coroutines.Remove(c);
                    }
                    continue;
                }
                var yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    c.Stack.Push(nested);
                    continue;
                }
                c.Wait = yielded is YieldInstruction ? yielded : null;
                c.YieldFrame = Time.frameCount;
                if (yielded is WaitForSeconds wait) c.WaitUntil = Time.time + wait.Seconds;
                return;
            }
        }
        #endregion
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Routine;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal object Wait;
        internal float WaitUntil;
        internal int YieldFrame;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Routine = routine;
            Stack.Push(routine);
        }
    }

    /// <summary>
    /// Instantiate: clones a hierarchy with its components and their serialized fields; references to
    /// objects inside the original point at their clones.
    /// </summary>
    internal static class Cloner
    {
        public static Object Clone(Object original, Transform parent)
        {
            if (original is ScriptableObject so)
            {
                var copy = ScriptableObject.CreateInstance(so.GetType());
                CopyFields(so, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                copy.name = so.name + "(Clone)";
                return copy;
            }
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var clone = CloneStructure(source, map);
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component from) CopyFields(from, pair.Value, map);
            }
            clone.name = source.name + "(Clone)";
            clone.transform._localPosition = parent == null ? source.transform.position : source.transform._localPosition;
            clone.transform._parent = parent;
            if (parent == null) Engine.Roots.Add(clone);
            else parent._children.Add(clone.transform);
            clone._activeSelf = source._activeSelf;
            Engine.ActiveChanged(clone, false);
            return original is GameObject ? clone : (Object)map[original];
        }

        private static GameObject CloneStructure(GameObject source, Dictionary<object, object> map)
        {
            var clone = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            Engine.Roots.Remove(clone);
            clone._activeSelf = false;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (var c in source._components.Where(c => !(c is Transform) && !c._destroyed))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform._children)
            {
                var childClone = CloneStructure(child.gameObject, map);
                childClone.transform._parent = clone.transform;
                clone.transform._children.Add(childClone.transform);
                childClone._activeSelf = child.gameObject._activeSelf;
            }
            return clone;
        }

        /// <summary>
        /// As the engine's serializer does, a new component's serialized lists, strings and serializable
        /// classes are never null.
        /// </summary>
        internal static void FillSerialized(object target, int depth = 0)
        {
            foreach (var f in SerializedFields(target.GetType()))
            {
                var type = f.FieldType;
                if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(type) || type.IsValueType || type.IsInterface || type.IsAbstract) continue;
                if (type == typeof(string)) f.SetValue(target, "");
                else if (type.IsArray) f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                else if (depth < 4 && (type.IsSerializable || typeof(IList).IsAssignableFrom(type)) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    // In this stub, nesting stops four levels down, while Unity's serializer
                    // allows up to ten levels.
                    var value = Activator.CreateInstance(type, true);
                    if (!(value is IList)) FillSerialized(value, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }

        /// <summary>
        /// Readonly fields pass this test here, though Unity's serializer skips them, so
        /// Instantiate in this stub overwrites a public readonly field with the original's value.
        /// </summary>
        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f)) yield return f;
                }
            }
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object obj) return map.TryGetValue(obj, out var mapped) ? mapped : obj;
            // A UnityEvent field comes out empty in this stub, so listeners set in the inspector
            // are lost, while Unity's Instantiate copies an event's persistent listeners.
            if (value is Events.UnityEventBase) return Activator.CreateInstance(value.GetType(), true);
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (value.GetType().IsSerializable)
            {
                var copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            // In this stub, a field whose type is neither serializable nor an engine object is set
            // to null in the clone. Unity does not serialize such a field, so its clone keeps the
            // value its constructor gave it.
            return null;
        }
    }
}
