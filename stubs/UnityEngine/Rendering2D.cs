// Stand-in for the engine's 2D rendering and physics (UnityEngine): an orthographic camera, sprites,
// box colliders and point queries. Nothing is drawn; the host reads the renderers.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private float _orthographicSize = 5f;

        /// <summary>
        /// Picks the first enabled camera found, where Unity returns the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);

        public bool orthographic { get; set; } = true;
        public float aspect => (float)Screen.width / Screen.height;

        public float orthographicSize
        {
            get { return _orthographicSize; }
            set { _orthographicSize = value; }
        }

        private Vector2 Extent => new Vector2(2 * _orthographicSize * aspect, 2 * _orthographicSize);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var p = transform.position;
            return new Vector3(p.x + (position.x / Screen.width - 0.5f) * Extent.x, p.y + (position.y / Screen.height - 0.5f) * Extent.y, p.z + position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = transform.position;
            return new Vector3((position.x - p.x) / Extent.x + 0.5f, (position.y - p.y) / Extent.y + 0.5f, position.z - p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        [SerializeField] private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite _sprite;
        [SerializeField] private Color _color = Color.white;
        [SerializeField] private Vector2 _size = Vector2.one;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        public Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        public Vector2 size
        {
            get { return _size; }
            set { _size = value; }
        }
    }

    public class Collider2D : Behaviour
    {
        [SerializeField] private Vector2 _offset;

        public Vector2 offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        internal virtual bool OverlapPoint(Vector2 point) => false;
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 _size = Vector2.one;

        public Vector2 size
        {
            get { return _size; }
            set { _size = value; }
        }

        internal override bool OverlapPoint(Vector2 point)
        {
            var center = (Vector2)transform.position + offset;
            return Mathf.Abs(point.x - center.x) <= Mathf.Abs(_size.x) / 2 && Mathf.Abs(point.y - center.y) <= Mathf.Abs(_size.y) / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// A point query: every enabled collider holding the point, nearest the camera (smallest z) first.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) =>
            Object.FindObjectsOfType<Collider2D>()
                .Where(c => c.enabled && c.OverlapPoint(origin))
                .OrderBy(c => c.transform.position.z)
                .Select(c => new RaycastHit2D { collider = c, point = origin })
                .ToArray();
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        [SerializeField] private int _sortingOrder;

        public int sortingOrder
        {
            get { return _sortingOrder; }
            set { _sortingOrder = value; }
        }
    }
}
