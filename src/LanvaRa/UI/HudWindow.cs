/*
 * Drives the in-game heads-up display by turning events from the DeckPlaceManager and GameSettings
 * into label text, panel visibility and button placement. Awake attaches every handler. Score and
 * moves arrive as ints and are shown with ToString, and the timer arrives as a float formatted by
 * GetFormattedTime. On first load, Open schedules the tutorial after a delay, and closing it
 * clears the first-load flag and starts play. Background clicks and game-state changes share
 * _isBottomPanelVisible to track the bottom panel's fade state.
 */
using System;
using System.Collections;
using DarkTonic.MasterAudio;
using LanvaRa.Solitaire.Spider;
using TMPro;
using UnityEngine;

namespace LanvaRa.UI
{
    public class HudWindow : UIWindow
    {
        [Header("General")]
        [SerializeField] private float _delayBeforeTutorial;
        [SerializeField] private RectTransform _rootCanvas;

        [Header("Banner")]
        [SerializeField] private RectTransform _bannerPlaceholder;
        [SerializeField] private TextMeshProUGUI _bannerPlaceholderLabel;

        [Header("Panel")]
        [SerializeField] private UIElement _labelsPanel;
        [SerializeField] private UIElement _bottomPanel;

        [Header("Labels")]
        [SerializeField] private UILabel _score;
        [SerializeField] private UILabel _timer;
        [SerializeField] private UILabel _moves;

        [Header("Game")]
        [SerializeField] private DeckPlaceManager _deckPlaceManager;
        [SerializeField] private UIHintText _hintText;
        [SerializeField] private Transform _deck;
        [SerializeField] private RectTransform _deckButton;

        /// <summary>
        /// Starts true, so the panel is treated as visible at load. It is the only record of the
        /// fade state, so a FadeIn or FadeOut made outside the handlers here would leave it out of
        /// step and invert the next background-click toggle.
        /// </summary>
        private bool _isBottomPanelVisible = true;

        public override void Open(Action done)
        {
            base.Open(done);


            // The tutorial is scheduled only on first load, and its close handler is what calls
            // Play in that case.
            if(GameSettings.IsFirstLoad)
                StartCoroutine(ShowTutorialWithDelay());
        }

        protected override void Awake()
        {
            base.Awake();

            // Subscribing in Awake makes the handlers live before Start and before the window
            // first opens, so events the manager raises early still reach the labels.
            GameSettings.OnTimeMovesChanged += HandleTimeMovesChanged;

            _deckPlaceManager.OnBackgroundClicked += HandleBackgroundClicked;
            _deckPlaceManager.OnShowHintText += HandleShowHintText;
            _deckPlaceManager.OnChangedScreenMode += HandleChangeScreenMode;
            _deckPlaceManager.OnGameStateChanged += HandleGameStateChanged;
            _deckPlaceManager.OnTimerValueChanged += HandleTimerTick;
            _deckPlaceManager.OnMovesValueChanged += HandleMovesChanged;
            _deckPlaceManager.OnScoreValueChanged += HandleScoreChanged;
        }

        protected override void Start()
        {
            base.Start();

            // The banner placeholder is sized here and again on every orientation change.
            ResizeBannerPlaceholder();
        }

        private void ResizeBannerPlaceholder()
        {
            // The placeholder takes the banner's reported size before CreateBanner runs, so the
            // layout already reserves that space.
            _bannerPlaceholder.sizeDelta = PluginsManager.Instance.BannerSize;

            PluginsManager.Instance.CreateBanner();
        }

        private IEnumerator ShowTutorialWithDelay()
        {
            // WaitForSeconds counts scaled time, so the delay does not advance while
            // Time.timeScale is zero.
            yield return new WaitForSeconds(_delayBeforeTutorial);
            UIManager.Instance.OpenWindow(UIManager.Instance.GetWindow<TutorialWindow>());
            // The handler is attached only after the tutorial opens. It removes itself on the
            // first close event it receives, whichever window that event reports.
            UIManager.Instance.OnWindowClose += OnTutorialWindowClosed;
        }

        private void OnTutorialWindowClosed(UIWindow window)
        {
            // Unsubscribing first means the flag reset and Play run once per scheduled tutorial.
            UIManager.Instance.OnWindowClose -= OnTutorialWindowClosed;
            GameSettings.IsFirstLoad = false;
            _deckPlaceManager.Play();
        }

        private void HandleGameStateChanged()
        {
            // Default and Idle fade the bottom panel back in only if it is hidden, so the flag
            // stays in step. Dealing hides the deck button. Playing and Win change nothing here.
            switch (_deckPlaceManager.State)
            {
                case GameState.Default:
                case GameState.Idle:
                    if (!_isBottomPanelVisible)
                    {
                        _bottomPanel.FadeIn();
                        _isBottomPanelVisible = true;
                    }
                    break;
                case GameState.Dealing:
                    _deckButton.gameObject.SetActive(false);
                    break;
                case GameState.Playing:
                    break;
                case GameState.Win:
                    break;
            }
        }

        private void HandleChangeScreenMode()
        {
            // Places the deck button over the deck's on-screen position whenever the manager
            // reports a screen-mode change.
            _deckButton.anchoredPosition = WorldToCanvasPosition(_rootCanvas, Camera.main, _deck.position);
        }

        /// <summary>
        /// Maps a world point to canvas units measured from the canvas pivot. Take viewport (0.5,
        /// 0.25), a 1080x1920 canvas and pivot (0.5, 0.5): x = 0.5*1080 - 540 = 0 and y = 0.25*1920
        /// - 960 = -480. The depth component is dropped by the Vector2 cast.
        /// </summary>
        private Vector2 WorldToCanvasPosition(RectTransform canvas, Camera camera, Vector3 position)
        {
            var viewportPosition = camera.WorldToViewportPoint(position);
            var canvasPosition = (Vector2)viewportPosition;

            canvasPosition.x *= canvas.sizeDelta.x;
            canvasPosition.y *= canvas.sizeDelta.y;

            canvasPosition.x -= canvas.sizeDelta.x * canvas.pivot.x;
            canvasPosition.y -= canvas.sizeDelta.y * canvas.pivot.y;

            return canvasPosition;
        }

        protected override void HandleOrientationChanged(Orientation orientation, Vector2 screenSize)
        {
            base.HandleOrientationChanged(orientation, screenSize);

            // After an orientation change the banner size and the time/moves panel visibility are
            // reapplied, since both depend on the layout being rebuilt.
            ResizeBannerPlaceholder();
            HandleTimeMovesChanged();
        }

        private void HandleBackgroundClicked()
        {
            // Each background click flips the panel between faded out and faded in.
            if (_isBottomPanelVisible)
                _bottomPanel.FadeOut();
            else
                _bottomPanel.FadeIn();

            _isBottomPanelVisible = !_isBottomPanelVisible;
        }

        private void HandleShowHintText(HintType hintType, int currMove, int moveCount)
        {
            _hintText.ShowHintText(hintType, currMove, moveCount);
        }

        private void HandleTimeMovesChanged()
        {
            // The labels panel is shown exactly when the time/moves setting is on.
            _labelsPanel.Active = GameSettings.IsTimeMovesOn;
        }

        private void HandleScoreChanged(int score)
        {
            _score.Value = score.ToString();
        }

        private void HandleTimerTick(float elapsedTime)
        {
            _timer.Value = elapsedTime.GetFormattedTime();
        }

        private void HandleMovesChanged(int moves)
        {
            _moves.Value = moves.ToString();
        }

        public void OnSettingsButtonClicked()
        {
            UIManager.Instance.OpenWindow(UIManager.Instance.GetWindow<SettingsWindow>());
        }

        public void OnStatisticsButtonClicked()
        {
            UIManager.Instance.OpenWindow(UIManager.Instance.GetWindow<StatisticsWindow>());
        }

        public void OnPlayButtonClicked()
        {
            // Opens the pause window, whose own Open pauses the deck manager.
            UIManager.Instance.OpenWindow(UIManager.Instance.GetWindow<PauseWindow>());
        }

        public void OnHintButtonClicked()
        {
            _deckPlaceManager.Hint();
        }

        public void OnUndoButtonClicked()
        {
            _deckPlaceManager.Undo();
        }
    }
}
