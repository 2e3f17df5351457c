using System;
using UnityEngine;

namespace LanvaRa
{
    /// <summary>
    /// Sizes the orthographic camera so the board's width for the current orientation fills the
    /// screen, and reports orientation changes.
    /// </summary>
    public class CameraFit : MonoBehaviour
    {
        [SerializeField] private float _portraitWidth;
        [SerializeField] private float _landscapeWidth;
        [SerializeField] private Camera _camera;

        private int _screenWidth;
        private int _screenHeight;
        private bool _isFitted;
        private bool _isLandscape;

        public event Action OnOrientationChanged;

        public bool IsLandscape
        {
            get { return Screen.width > Screen.height; }
        }

        public Vector2 SizeInUnits
        {
            get
            {
                float height = 2 * _camera.orthographicSize;
                return new Vector2(height * _camera.aspect, height);
            }
        }

        private void Awake()
        {
            if (_camera == null)
            {
                _camera = GetComponent<Camera>();
            }
        }

        /// <summary>
        /// The first fit runs in the first Update, so every Start has run before the piles are
        /// placed.
        /// </summary>
        private void Update()
        {
            if (Screen.width != _screenWidth || Screen.height != _screenHeight)
            {
                _screenWidth = Screen.width;
                _screenHeight = Screen.height;
                Fit();
            }
        }

        private void Fit()
        {
            bool isLandscape = IsLandscape;
            float aspect = _screenWidth / (float)_screenHeight;
            float width = isLandscape ? _landscapeWidth : _portraitWidth;
            _camera.orthographicSize = width / aspect / 2;

            if (!_isFitted || _isLandscape != isLandscape)
            {
                _isFitted = true;
                _isLandscape = isLandscape;

                if (OnOrientationChanged != null)
                {
                    OnOrientationChanged();
                }
            }
        }
    }
}
