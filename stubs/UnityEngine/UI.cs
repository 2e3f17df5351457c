// Stand-in for the engine's UI (UnityEngine, UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems and
// TextMesh Pro): rect layout in canvas pixels, graphics, controls with their events, pointer queries.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Layout as the engine does it: the rect follows the parent's rect through anchors, pivot, anchoredPosition
    /// and sizeDelta. A root rect starts at the screen's bottom-left corner.
    /// </summary>
    public class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }

        [SerializeField] private Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 _anchoredPosition;
        [SerializeField] private Vector2 _sizeDelta = new Vector2(100, 100);
        [SerializeField] private Vector2 _pivot = new Vector2(0.5f, 0.5f);
        private Vector2 _lastSize;

        public Vector2 anchorMin { get { return _anchorMin; } set { _anchorMin = value; SizeChanged(); } }
        public Vector2 anchorMax { get { return _anchorMax; } set { _anchorMax = value; SizeChanged(); } }
        public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; SizeChanged(); } }
        public Vector2 pivot { get { return _pivot; } set { _pivot = value; } }

        public Vector2 anchoredPosition
        {
            get { return _anchoredPosition; }
            set { _anchoredPosition = value; }
        }

        public Rect rect
        {
            get
            {
                var size = WorldRect().size;
                return new Rect(-Vector2.Scale(size, _pivot), size);
            }
        }

        private Rect WorldRect()
        {
            if (!(parent is RectTransform p)) return new Rect(_anchoredPosition - Vector2.Scale(_sizeDelta, _pivot), _sizeDelta);
            var parentRect = p.WorldRect();
            var from = parentRect.min + Vector2.Scale(parentRect.size, _anchorMin);
            var to = parentRect.min + Vector2.Scale(parentRect.size, _anchorMax);
            var size = to - from + _sizeDelta;
            var pivotPosition = from + Vector2.Scale(to - from, _pivot) + _anchoredPosition;
            return new Rect(pivotPosition - Vector2.Scale(size, _pivot), size);
        }

        /// <summary>
        /// Corners in canvas pixels: bottom-left, top-left, top-right, bottom-right.
        /// </summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            // Corners come straight from the anchor layout, so the transform's rotation and scale
            // and the canvas scaleFactor are ignored; Unity applies the full local-to-world
            // transform.
            var r = WorldRect();
            corners[0] = new Vector3(r.xMin, r.yMin);
            corners[1] = new Vector3(r.xMin, r.yMax);
            corners[2] = new Vector3(r.xMax, r.yMax);
            corners[3] = new Vector3(r.xMax, r.yMin);
        }

        internal bool Contains(Vector2 screenPoint) => WorldRect().Contains(screenPoint);

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool end = edge == Edge.Top || edge == Edge.Right;
            float anchor = end ? 1 : 0;
            var min = _anchorMin; var max = _anchorMax; var delta = _sizeDelta; var position = _anchoredPosition;
            if (axis == 0) { min.x = max.x = anchor; delta.x = size; position.x = end ? -inset - size * (1 - _pivot.x) : inset + size * _pivot.x; }
            else { min.y = max.y = anchor; delta.y = size; position.y = end ? -inset - size * (1 - _pivot.y) : inset + size * _pivot.y; }
            _anchorMin = min; _anchorMax = max; _anchoredPosition = position;
            sizeDelta = delta;
        }

        /// <summary>
        /// Sends OnRectTransformDimensionsChange to each rect of this hierarchy whose size changed.
        /// </summary>
        private void SizeChanged()
        {
            foreach (var rt in gameObject.GetComponentsInChildren<RectTransform>(true))
            {
                var size = rt.rect.size;
                if (size == rt._lastSize) continue;
                rt._lastSize = size;
                if (!rt.gameObject.activeInHierarchy) continue;
                foreach (var c in rt.gameObject._components.OfType<Behaviour>().Where(b => b._awake && b.enabled).ToArray())
                {
                    Engine.Send(c, "OnRectTransformDimensionsChange");
                }
            }
        }
    }

    public class Canvas : Behaviour
    {
        /// <summary>
        /// Stored only: no layout in this stub reads it, while Unity scales a screen-space canvas
        /// by it.
        /// </summary>
        public float scaleFactor { get; set; } = 1f;
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField] private float _alpha = 1f;
        [SerializeField] private bool _interactable = true;
        [SerializeField] private bool _blocksRaycasts = true;

        public float alpha { get { return _alpha; } set { _alpha = value; } }
        public bool interactable { get { return _interactable; } set { _interactable = value; } }
        public bool blocksRaycasts { get { return _blocksRaycasts; } set { _blocksRaycasts = value; } }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase { }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void RemoveListener(UnityAction call) { _listeners.Remove(call); }
        public void RemoveAllListeners() { _listeners.Clear(); }

        public void Invoke()
        {
            // Calls only listeners added in code; Unity also calls the persistent listeners set in
            // the inspector.
            foreach (var listener in _listeners.ToArray()) listener();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { _listeners.Remove(call); }
        public void RemoveAllListeners() { _listeners.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (var listener in _listeners.ToArray()) listener(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        public void Clear() { }
    }

    public class Graphic : MonoBehaviour
    {
        [SerializeField] private Color _color = Color.white;
        [SerializeField] private bool _raycastTarget = true;

        public virtual Color color { get { return _color; } set { _color = value; } }
        public virtual bool raycastTarget { get { return _raycastTarget; } set { _raycastTarget = value; } }
        public RectTransform rectTransform => transform as RectTransform;

        /// <summary>
        /// Empty here, so OnPopulateMesh is never called; in Unity these schedule a rebuild that
        /// calls it.
        /// </summary>
        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite _sprite;
        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField] private bool _interactable = true;
        /// <summary>
        /// Left as the all-zero struct, unlike Unity's Selectable, which starts with the default
        /// colour block.
        /// </summary>
        [SerializeField] private ColorBlock _colors;

        public bool interactable { get { return _interactable; } set { _interactable = value; } }
        public ColorBlock colors { get { return _colors; } set { _colors = value; } }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private ButtonClickedEvent _onClick = new ButtonClickedEvent();
        /// <summary>
        /// Nothing in this stub invokes onClick on a click; Unity's Button does so when it is
        /// active and interactable.
        /// </summary>
        public ButtonClickedEvent onClick { get { return _onClick; } set { _onClick = value; } }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] private bool _isOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] private List<OptionData> _options = new List<OptionData>();
        [SerializeField] private int _value;
        public DropdownEvent onValueChanged = new DropdownEvent();

        public List<OptionData> options { get { return _options; } set { _options = value; } }

        /// <summary>
        /// Clamped to the options; raises onValueChanged only on a change.
        /// </summary>
        public int value
        {
            get { return _value; }
            set
            {
                if (value == _value || _options.Count == 0) return;
                _value = Mathf.Clamp(value, 0, _options.Count - 1);
                onValueChanged.Invoke(_value);
            }
        }

        public void ClearOptions()
        {
            _options.Clear();
            _value = 0;
        }

        public void AddOptions(List<string> texts) { _options.AddRange(texts.Select(t => new OptionData(t))); }
        /// <summary>
        /// Empty: Unity updates the caption from the chosen option here, and ClearOptions and
        /// AddOptions call it too.
        /// </summary>
        public void RefreshShownValue() { }
    }

    public class ContentSizeFitter : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.UI;

    public class EventSystem : MonoBehaviour
    {
        private static EventSystem _current;

        public static EventSystem current
        {
            // Finds any EventSystem on first read and keeps it until reassigned; Unity instead
            // returns the first enabled one it has registered.
            get { return _current != null ? _current : (_current = Object.FindObjectOfType<EventSystem>()); }
            set { _current = value; }
        }

        public int pixelDragThreshold { get; set; } = 10;

        /// <summary>
        /// True when an active graphic that takes raycasts covers the pointer.
        /// </summary>
        public bool IsPointerOverGameObject() => IsPointerOverGameObject(-1);

        public bool IsPointerOverGameObject(int pointerId)
        {
            // The pointerId is ignored and the mouse position is tested against each graphic's
            // rect; Unity answers from the input module's last raycast for that pointer.
            var point = (Vector2)Input.mousePosition;
            return Object.FindObjectsOfType<Graphic>().Any(g => g.enabled && g.raycastTarget && g.transform is RectTransform rt && rt.Contains(point)
                && g.GetComponentsInParentAll<CanvasGroup>().All(group => !group.enabled || group.blocksRaycasts));
        }
    }

    internal static class ParentExtension
    {
        public static IEnumerable<T> GetComponentsInParentAll<T>(this Component c)
        {
            for (var t = c.transform; t != null; t = t.parent)
            {
                foreach (var found in t.gameObject.GetComponents<T>()) yield return found;
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.MaskableGraphic
    {
        [UnityEngine.SerializeField] private string _text = "";
        public string text { get { return _text; } set { _text = value; } }
    }
}
