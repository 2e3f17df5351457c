/*
 * Stretches a background sprite to cover the main camera's orthographic view. It recalculates that
 * size whenever the linked CameraFit raises its orientation-change event, and it detaches the
 * handler on destroy.
 */
using UnityEngine;

namespace LanvaRa
{
    public class BackgroundBehaviour : MonoBehaviour
    {
        [SerializeField]
        private CameraFit       _cameraFit;
        [SerializeField]
        private SpriteRenderer  _renderer;

        private void Awake()
        {
            _cameraFit.OnOrientationChanged += Resize;
        }

        private void OnDestroy()
        {
            if (_cameraFit != null)
            {
                _cameraFit.OnOrientationChanged -= Resize;
            }
        }

        [ContextMenu("Resize")]
        private void Resize()
        {
            if (Camera.main != null)
            {
                var orthHeight  = Camera.main.orthographicSize * 2;
                // Width follows the screen's aspect ratio. For example, an orthographic size of 5
                // gives a height of 10, and a 1080x1920 screen then gives a width of 10/1920*1080
                // = 5.625. Each axis gets 0.1 units of margin.
                var orthWidth   = orthHeight / Screen.height * Screen.width;
                _renderer.size = new Vector2(orthWidth + 0.1f, orthHeight + 0.1f);
            }
        }
    }
}
