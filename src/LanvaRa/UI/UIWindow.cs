/*
 * A base for panels that slide in from below the screen with DOTween, with an optional fade
 * overlay behind them. Init must run first: it caches the RectTransform and sizes and places the
 * window for the current orientation. Open and Close check _isOpened, which changes only when a
 * tween completes. The fade's click handler is attached only while the window is open and closes
 * the active window.
 */
namespace LanvaRa.UI
{
    using UnityEngine;
    using DG.Tweening;
    using System;
    using LanvaRa.Solitaire.Spider;

    public class UIWindow : MonoBehaviour
    {
        [SerializeField] private WindowMode _mode;
        [SerializeField] protected UIFade _fade;
        [SerializeField] protected bool _ignoreBanner;

        protected RectTransform _rectTransform;
        protected bool _isOpened;

        public WindowMode Mode => _mode;

        // Methods

        public virtual void Open(Action done)
        {
            if (_isOpened) return;

            if (_fade != null) _fade.Activate(true, Constants.UI.WindowFade);

            // SetUpdate(true) runs the tween on unscaled time, so it still plays while the game's
            // time scale is zero.
            _rectTransform
                .DOAnchorPos(Constants.Vector2Consts.Zero, Constants.UI.WindowTime)
                .SetEase(Ease.OutQuad)
                .SetUpdate(true)
                .OnComplete(() =>
                {
                    // The flag flips only on completion, so Close is ignored until the slide-in
                    // has finished.
                    _isOpened = true;

                    if (_fade != null) _fade.OnClick += HandleFadeClicked;

                    if (done != null) done();
                });
        }

        public virtual void Close(Action done)
        {
            if (!_isOpened) return;

            if (_fade != null) _fade.Activate(false, Constants.UI.WindowFade);

            // The drop equals the window height. With a screen height of 1920 and a banner of 150,
            // the window moves down 1770, which takes it fully off-screen.
            Vector2 anchoredPositionDestination = _rectTransform.anchoredPosition + Vector2.down * (UIManager.Instance.ScreenSize.y - PluginsManager.Instance.BannerHeightWithSeparator);
            _rectTransform
                .DOAnchorPos(anchoredPositionDestination, Constants.UI.WindowTime)
                .SetEase(Ease.InQuad)
                .SetUpdate(true)
                .OnComplete(() =>
                {
                    _isOpened = false;

                    if (_fade != null) _fade.OnClick -= HandleFadeClicked;

                    if (done != null) done();
                });
        }

        /// <summary>
        /// Must be called before Open or Close, because _rectTransform is null until then.
        /// </summary>
        public void Init(Orientation orientation, Vector2 screenSize)
        {
            _rectTransform = GetComponent<RectTransform>();
            UIManager.Instance.OnOrientationChanged += HandleOrientationChanged;
            HandleOrientationChanged(orientation, screenSize);
        }

        protected virtual void Awake()
        {

        }
        protected virtual void Start()
        {

        }

        protected virtual void OnDestroy()
        {

        }

        protected virtual void HandleFadeClicked()
        {
            UIManager.Instance.CloseActiveWindow();
        }
        /// <summary>
        /// Windows with _ignoreBanner keep their own layout and are not resized here.
        /// </summary>
        protected virtual void HandleOrientationChanged(Orientation orientation, Vector2 screenSize)
        {
            if (_ignoreBanner) return;

            // Both cases use the height left above the banner. When the window is closed, a
            // negative inset of the same size parks it just below the screen. For a 1920 screen
            // with a 150 banner, the height is 1770 and the inset is -1770.
            if (_isOpened)
                _rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, screenSize.y - PluginsManager.Instance.BannerHeightWithSeparator);
            else
                _rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, -screenSize.y + PluginsManager.Instance.BannerHeightWithSeparator, screenSize.y - PluginsManager.Instance.BannerHeightWithSeparator);
        }
    }
}
