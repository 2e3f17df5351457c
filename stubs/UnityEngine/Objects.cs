// Stand-in for the engine's object model (UnityEngine): objects, game objects, components, transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;

        public string name { get; set; }

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && _destroyed;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Returns only the name, where Unity appends the type in brackets, as in "Player
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent);

        /// <summary>
        /// As in the engine, the object goes at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Engine.DestroyLater(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj)) Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject._keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Components.OfType<T>().Where(c => (c as Component).gameObject.activeInHierarchy).ToArray();
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = type.Name;
            return so;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _keepOnLoad;
        internal bool _isAsset;
        private Transform _transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(_transform);
            Engine.Roots.Add(this);
            foreach (var type in components)
            {
                if (type != typeof(RectTransform) && type != typeof(Transform)) AddComponent(type);
            }
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed || !_activeSelf) return false;
                var parent = _transform._parent;
                return parent == null ? !_isAsset : parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            Engine.ActiveChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (required != null && GetComponent(required) == null) AddComponent(required);
                }
            }
            if (type == typeof(RectTransform))
            {
                if (!(_transform is RectTransform)) ReplaceTransform(new RectTransform());
                return _transform;
            }
            var component = (Component)Activator.CreateInstance(type, true);
            Cloner.FillSerialized(component);
            Attach(component);
            if (activeInHierarchy) Engine.Awaken(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component._gameObject = this;
            component.name = name;
            _components.Add(component);
            Engine.Components.Add(component);
        }

        private void ReplaceTransform(Transform next)
        {
            var old = _transform;
            next._localPosition = old._localPosition;
            next._localRotation = old._localRotation;
            next._localScale = old._localScale;
            next._parent = old._parent;
            old._parent?._children[old._parent._children.IndexOf(old)] = next;
            next._children.AddRange(old._children);
            foreach (var child in next._children) child._parent = next;
            _components[_components.IndexOf(old)] = next;
            Engine.Components.Remove(old);
            next._gameObject = this;
            next.name = name;
            Engine.Components.Add(next);
            _transform = next;
        }

        public T GetComponent<T>() => _components.Where(c => !c._destroyed).OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => _components.FirstOrDefault(c => !c._destroyed && type.IsInstanceOfType(c));

        public T[] GetComponents<T>() => _components.Where(c => !c._destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            result.AddRange(go.GetComponents<T>());
            foreach (var child in go._transform._children.ToArray()) Collect(child.gameObject, includeInactive, result);
        }

        /// <summary>
        /// Walks every ancestor whatever its active state, whereas Unity's parameterless
        /// GetComponentInParent skips components on inactive game objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = _transform; t != null; t = t._parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject.transform;

        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => _gameObject.GetComponent(type);
        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool _enabled = true;
        internal bool _awake;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (_awake && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(c => c == routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(c => c.Routine == routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(c => c.Owner == this);
    }

    public class Transform : Component, IEnumerable
    {
        [SerializeField] internal Vector3 _localPosition;
        [SerializeField] internal Quaternion _localRotation;
        [SerializeField] internal Vector3 _localScale = Vector3.one;
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Vector3 position
        {
            // Adds only the parent's world position and ignores the parent's rotation and scale,
            // which Unity applies. With a parent at (1, 0, 0) rotated 90 degrees about y and a
            // local position of (1, 0, 0), this gives (2, 0, 0), where Unity gives about (1, 0,
            // -1).
            get { return _parent == null ? _localPosition : _parent.position + _localPosition; }
            set { _localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            // Setting the rotation under a parent subtracts Euler angles, where Unity multiplies
            // by the inverse of the parent's rotation, so results can differ once more than one
            // axis turns.
            set { _localRotation = _parent == null ? value : Quaternion.Euler(value.eulerAngles - _parent.rotation.eulerAngles); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => _children.Count;
        public Transform GetChild(int index) => _children[index];
        /// <summary>
        /// Matches only a direct child by its exact name; Unity also accepts slash-separated paths
        /// into deeper children.
        /// </summary>
        public Transform Find(string n) => _children.FirstOrDefault(c => c.name == n);
        public IEnumerator GetEnumerator() => _children.ToList().GetEnumerator();

        public bool IsChildOf(Transform other)
        {
            for (var t = this; t != null; t = t._parent)
            {
                if (t == other) return true;
            }
            return false;
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (newParent == _parent || (newParent != null && newParent.IsChildOf(this))) return;
            var world = position;
            var worldRotation = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            if (_parent == null) Engine.Roots.Remove(gameObject);
            else _parent._children.Remove(this);
            _parent = newParent;
            if (_parent == null)
            {
                if (!gameObject._isAsset) Engine.Roots.Add(gameObject);
            }
            else
            {
                _parent._children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
                rotation = worldRotation;
            }
            Engine.ActiveChanged(gameObject, wasActive);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public abstract class PropertyAttribute : Attribute { }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    public sealed class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Only the one-type and two-type constructors exist here, so m_Type2 is never set, unlike
        /// Unity, which also offers a three-type constructor.
        /// </summary>
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is dropped, where Unity uses it to place the component in the editor's Add
        /// Component menu.
        /// </summary>
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
    }
}
