/*
 * Runs one game of Spider. In Awake it gathers every DeckPlaceController below this object, sorts
 * them by subtype, calls Init(this) on the spider, deal-one and win places, and subscribes to the
 * win manager, hint, camera and timer events. Play and Replay reset the timer, score, moves, undo
 * history and hint, then have the deal controller load and deal the board's cards.
 * SaveStateForUndo and CanUnrestrictedDeal are the public entry points for move bookkeeping during
 * play. A win adds time and move bonuses, logs analytics and opens the win window after a short
 * delay, while Moves, Score, State and elapsed time are published to the UI through events.
 */
using DarkTonic.MasterAudio;
using LanvaRa;
using LanvaRa.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace LanvaRa.Solitaire.Spider
{
    /// <summary>
    /// Awake and the layout code use _hint, _boardManager, _mainCamera, _timer and the position
    /// fields without null checks, so they must all be assigned in the inspector.
    /// </summary>
    public class DeckPlaceManager : MonoBehaviour, IDeckPlaceManager
    {
        #region Fields

        /// <summary>
        /// Holds every place under this object in GetComponentsInChildren order. Undo snapshots,
        /// clearing, dimming and repositioning all walk this array.
        /// </summary>
        private DeckPlaceController[] _deckPlaceControllers;
        private DealDeckPlaceController _dealDeckPlaceController;
        private WinDeckPlaceManager _winDeckPlaceManager;
        [Header("Cards order")]
        [SerializeField]
        private List<int> _previousDealCardsOrder;
        private ReadOnlyCollection<SpiderDeckPlaceController> _readOnlySpiderDeckPlaceControllers;
        private ReadOnlyCollection<DealOneDeckPlaceController> _readOnlyDealOneDeckPlaceControllers;

        /// <summary>
        /// Anchors for one orientation. Their x and z come from the inspector, and
        /// InitializeDeckPositions fills in y on first use.
        /// </summary>
        [SerializeField]
        private DeckPositions _landscapeDeckPositions;
        [SerializeField]
        private DeckPositions _portraitDeckPositions;

        [SerializeField]
        private Transform _spiderTransform;
        [SerializeField]
        private DealOnePlaceSetPos _dealOneSetPos;

        [SerializeField]
        private Hint _hint;
        [SerializeField]
        private BoardManager _boardManager;
        [SerializeField]
        private CameraFit _mainCamera;
        [SerializeField]
        private Vector2 _cardSize;
        [SerializeField]
        private Timer _timer;
        /// <summary>
        /// Created and loaded in Awake, and every statistics method below goes through it.
        /// </summary>
        private Statistics _statistics;
        #endregion

        #region Properties
        #region public
        public event Action OnWin;

        public event Action<HintType, int, int> OnShowHintText;

        public event Action OnBackgroundClicked;

        public event Action OnChangedScreenMode;

        public event Action OnGameStateChanged;

        public event Action<float> OnTimerValueChanged;

        public event Action<int> OnMovesValueChanged;

        public event Action<int> OnScoreValueChanged;

        /// <summary>
        /// Raises OnMovesValueChanged on every set, even when the value is the same.
        /// </summary>
        public int Moves
        {
            get
            {
                return _moves;
            }

            set
            {
                _moves = value;

                if (OnMovesValueChanged != null)
                {
                    OnMovesValueChanged(_moves);
                }
            }
        }

        /// <summary>
        /// A negative result is floored at 0, so an undo penalty larger than the current score
        /// leaves 0. The event reports the clamped value.
        /// </summary>
        public int Score
        {
            get
            {
                return _score;
            }
            set
            {
                _score = value;
                if (_score < 0)
                {
                    _score = 0;
                }

                if (OnScoreValueChanged != null)
                {
                    OnScoreValueChanged(_score);
                }
            }
        }

        public ReadOnlyCollection<SpiderDeckPlaceController> SpiderDeckPlaceControllers
        {
            get
            {
                return _readOnlySpiderDeckPlaceControllers;
            }
        }

        public ReadOnlyCollection<DealOneDeckPlaceController> DealOneDeckPlaceControllers
        {
            get
            {
                return _readOnlyDealOneDeckPlaceControllers;
            }
        }

        /// <summary>
        /// Wraps the live list without copying it, so a new wrapper is made on each call.
        /// </summary>
        public ReadOnlyCollection<int> PreviousDealCardsOrder
        {
            get
            {
                return _previousDealCardsOrder.AsReadOnly();
            }
        }

        public DealDeckPlaceController DealDeckPlaceController
        {
            get
            {
                return _dealDeckPlaceController;
            }
        }

        public WinDeckPlaceManager WinDeckPlaceManager
        {
            get
            {
                return _winDeckPlaceManager;
            }
        }

        public SuitCountMode SuitCountMode
        {
            get
            {
                return _suitCountMode;
            }
        }

        /// <summary>
        /// Gates Hint and AutoShowHint. This class only ever sets it to false (in Awake, Play,
        /// Replay and after the win dialog), so turning it on is left to callers.
        /// </summary>
        public bool CanDeal
        {
            get;
            set;
        }

        #endregion
        #region private
        private List<SpiderDeckPlaceController> _spiderDeckPlaceControllers = new List<SpiderDeckPlaceController>();
        private List<DealOneDeckPlaceController> _dealOneDeckPlaceControllers = new List<DealOneDeckPlaceController>();
        private SuitCountMode _suitCountMode = SuitCountMode.OneSuit;
        private int _moves;
        private int _score;
        private int _undoCount;
        /// <summary>
        /// Handle of the pending message-clear coroutine, kept so that a newer message can cancel
        /// it.
        /// </summary>
        private Coroutine _coClearText;
        /// <summary>
        /// One undo object serves the whole component, and Clear and OnGameWin empty its history.
        /// </summary>
        private Undo _undo = new Undo();
        /// <summary>
        /// These hold the current settings. Play and Replay copy them into the undo object and
        /// IsUnrestrictedDeal, so a change made mid-game only takes effect at the next deal.
        /// </summary>
        private bool _isUnrestrictedUndo = true;
        private bool _isUnrestrictedDeal = true;
        private bool IsUnrestrictedDeal
        {
            get;
            set;
        }

        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Mirrors the last value passed to SetShowDim.
        /// </summary>
        public bool IsShowDimming
        {
            get;
            private set;
        }

        private GameState _state;
        /// <summary>
        /// Every assignment raises OnGameStateChanged, even when the state is unchanged.
        /// </summary>
        public GameState State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;

                if (OnGameStateChanged != null)
                {
                    OnGameStateChanged();
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Setting timeScale to 0 also stalls the WaitForSeconds delays in ShowWinDialog and
        /// CoWaitAndClearText, because they run on scaled time.
        /// </summary>
        public void Pause(bool pause)
        {
            Time.timeScale = pause ? 0f : 1f;
        }

        /// <summary>
        /// Unity calls this when the application is paused or resumed, which ties game time to the
        /// app's focus.
        /// </summary>
        private void OnApplicationPause(bool pause)
        {
            Pause(pause);
        }

        #region Monobehaviour
        /// <summary>
        /// Awake runs before Start, so the controller lists and subscriptions exist by the time
        /// Start reads the settings and loads the cards.
        /// </summary>
        private void Awake()
        {
            State = GameState.Default;
            CanDeal = false;
            _timer.Reset();
            Score = 0;

            _statistics = new Statistics();
            _statistics.Load();

            _winDeckPlaceManager = GetComponentInChildren<WinDeckPlaceManager>();
            _deckPlaceControllers = GetComponentsInChildren<DeckPlaceController>();
            // Each controller is tested against every subtype separately. If several
            // DealDeckPlaceControllers exist, the last one found is kept.
            for (int i = 0; i < _deckPlaceControllers.Length; i++)
            {
                if (_deckPlaceControllers[i] is DealDeckPlaceController)
                {
                    _dealDeckPlaceController = _deckPlaceControllers[i] as DealDeckPlaceController;
                }

                if (_deckPlaceControllers[i] is SpiderDeckPlaceController)
                {
                    _spiderDeckPlaceControllers.Add(_deckPlaceControllers[i] as SpiderDeckPlaceController);
                    (_deckPlaceControllers[i] as SpiderDeckPlaceController).Init(this);
                }

                if (_deckPlaceControllers[i] is DealOneDeckPlaceController)
                {
                    _dealOneDeckPlaceControllers.Add(_deckPlaceControllers[i] as DealOneDeckPlaceController);
                    (_deckPlaceControllers[i] as DealOneDeckPlaceController).Init(this);
                }

                if (_deckPlaceControllers[i] is WinDeckPlaceController)
                {
                    (_deckPlaceControllers[i] as WinDeckPlaceController).Init(this);
                }
            }

            // These views stay the same objects for the component's lifetime and reflect the lists
            // built above.
            _readOnlySpiderDeckPlaceControllers = _spiderDeckPlaceControllers.AsReadOnly();
            _readOnlyDealOneDeckPlaceControllers = _dealOneDeckPlaceControllers.AsReadOnly();

            _winDeckPlaceManager.OnWinGame += OnGameWin;
            _hint.OnShowHintText += OnNeedShowHintText;
            _mainCamera.OnOrientationChanged += ChangeScreenMode;
            _timer.OnValueChanged += HandleTimerValueChanged;
        }

        /// <summary>
        /// Applies the saved settings and loads the board's cards into the deal place without
        /// dealing them. Only Play and Replay call Deal.
        /// </summary>
        private void Start()
        {
            SetSuitMode((SuitCountMode)GameSettings.SuitsNumber);
            SetUnrestrictedDeal(GameSettings.IsUnrestrictedDealOn);
            SetUnrestrictedUndo(GameSettings.IsUnrestrictedUndoOn);
            SetShowDim(GameSettings.IsHighlightCardsOn);

            _dealDeckPlaceController.LoadCards(this, _boardManager.AllCards);
        }

        /// <summary>
        /// Removes the win manager, hint and camera subscriptions made in Awake.
        /// </summary>
        private void OnDestroy()
        {
            if (_winDeckPlaceManager != null)
            {
                _winDeckPlaceManager.OnWinGame -= OnGameWin;
                _hint.OnShowHintText -= OnNeedShowHintText;
                _mainCamera.OnOrientationChanged -= ChangeScreenMode;
            }
        }
        #endregion

        /// <summary>
        /// Snapshots every place into the undo history and counts one move, so each saved state
        /// matches one step on the move counter.
        /// </summary>
        public void SaveStateForUndo()
        {
            _undo.SaveState(_deckPlaceControllers);

            Moves++;
        }

        public void UndestrictibleEvent()
        {
            _undo.UnrestrictedEvent();
        }

        /// <summary>
        /// A deal is allowed when unrestricted dealing is on or the win manager's
        /// CanUnrestrictedDealByWinCardCount is true. Otherwise it is refused if any spider column
        /// is empty, and the message is shown once. For example, in restricted mode columns holding
        /// 5, 0 and 3 cards stop the loop at the second column, which returns false and shows the
        /// message. With no empty column, the initial true is returned.
        /// </summary>
        public bool CanUnrestrictedDeal()
        {
            bool isAllowed = true;
            if (IsUnrestrictedDeal || _winDeckPlaceManager.CanUnrestrictedDealByWinCardCount)
            {
                isAllowed = true;
            }
            else
            {
                for (int i = 0; i < _spiderDeckPlaceControllers.Count; i++)
                {
                    if (_spiderDeckPlaceControllers[i].CurrCardCount == 0)
                    {
                        isAllowed = false;
                        ShowCantUnrestrictedDealMessage();
                        break;
                    }
                }
            }
            return isAllowed;
        }

        #region Screen mode
        /// <summary>
        /// The orientation comes from the camera. The win, deal-one and hint components are told
        /// first, then the four anchors are moved. OnResize then makes every place lay out its
        /// cards at the new anchors before OnChangedScreenMode listeners are told.
        /// </summary>
        public void ChangeScreenMode()
        {
            Orientation orientation = _mainCamera.IsLandscape ? Orientation.Landscape : Orientation.Portrait;

            _winDeckPlaceManager.SetScreenMode(orientation);
            _dealOneSetPos.SetScreenMode(orientation);
            _hint.ChangeScreenMode();

            DeckPositions deckPos = orientation == Orientation.Landscape ? _landscapeDeckPositions : _portraitDeckPositions;
            // Positions are computed once per orientation and cached, so later switches reuse the
            // stored values.
            if (!deckPos.Initialized)
            {
                InitializeDeckPositions(deckPos, orientation);
            }

            _spiderTransform.position = deckPos.SpiderDeckPos;
            _dealOneSetPos.transform.position = deckPos.DealOneDeckPos;
            _dealDeckPlaceController.transform.position = deckPos.DealDeckPos;
            _winDeckPlaceManager.transform.position = deckPos.WinDeckPos;
            OnResize();

            if (OnChangedScreenMode != null)
            {
                OnChangedScreenMode();
            }
        }

        /// <summary>
        /// Treats half the camera height minus the banner offset as the top edge, then stacks each
        /// anchor's y down from there; x and z are kept. For example, a camera height of 10, a
        /// banner percentage of 0.1 and a zero world offset give camSpaceTop = 5 - 1 = 4. A win
        /// place 2 units tall then puts WinDeckPos.y at 3, and in portrait SpiderDeckPos.y becomes
        /// 3 - 2 - 0.1 = 0.9.
        /// </summary>
        private void InitializeDeckPositions(DeckPositions deckPositions, Orientation orientation)
        {
            float bannerOffsetY = _mainCamera.SizeInUnits.y * SingletonMonoBehaviour<PluginsManager>.Instance.BannerOffsetPercentage + Constants.UI.BannerWorldOffset;
            float camSpaceTop = _mainCamera.SizeInUnits.y / 2 - bannerOffsetY;

            Vector3 pos = deckPositions.WinDeckPos;
            pos.y = camSpaceTop - _winDeckPlaceManager.PlaceSize.y / 2;
            deckPositions.WinDeckPos = pos;

            // In landscape the deal-one set sits below the win places with an extra quarter-card
            // gap, and the spider columns start half a card below the top edge. In portrait,
            // deal-one shares the win row and the columns start 0.1 below the win places.
            if (orientation == Orientation.Landscape)
            {
                pos = deckPositions.DealOneDeckPos;
                pos.y = deckPositions.WinDeckPos.y - _winDeckPlaceManager.PlaceSize.y / 2 - _dealOneSetPos.ColliderSize.y / 2 - _cardSize.y / 4;
                deckPositions.DealOneDeckPos = pos;

                pos = deckPositions.SpiderDeckPos;
                pos.y = camSpaceTop - _cardSize.y / 2;
                deckPositions.SpiderDeckPos = pos;
            }
            else
            {
                pos = deckPositions.DealOneDeckPos;
                pos.y = deckPositions.WinDeckPos.y;
                deckPositions.DealOneDeckPos = pos;

                pos = deckPositions.SpiderDeckPos;
                pos.y = deckPositions.WinDeckPos.y - _winDeckPlaceManager.PlaceSize.y - 0.1f;
                deckPositions.SpiderDeckPos = pos;
            }
            deckPositions.Initialized = true;
        }

        /// <summary>
        /// Inspector-set anchors for one orientation. DealDeckPos has no setter, so it is never
        /// recalculated. _initialized is private and not marked for serialization, so it starts
        /// false on every run.
        /// </summary>
        [Serializable]
        private class DeckPositions
        {
            [SerializeField]
            private Vector3 _spiderDeckPos;
            [SerializeField]
            private Vector3 _dealOneDeckPos;
            [SerializeField]
            private Vector3 _dealDeckPos;
            [SerializeField]
            private Vector3 _winDeckPos;
            private bool _initialized;

            public Vector3 SpiderDeckPos
            {
                get
                {
                    return _spiderDeckPos;
                }

                set
                {
                    _spiderDeckPos = value;
                }
            }

            public Vector3 DealOneDeckPos
            {
                get
                {
                    return _dealOneDeckPos;
                }

                set
                {
                    _dealOneDeckPos = value;
                }
            }

            public Vector3 DealDeckPos
            {
                get
                {
                    return _dealDeckPos;
                }
            }

            public Vector3 WinDeckPos
            {
                get
                {
                    return _winDeckPos;
                }

                set
                {
                    _winDeckPos = value;
                }
            }

            public bool Initialized
            {
                get
                {
                    return _initialized;
                }

                set
                {
                    _initialized = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Only stores the mode, which is later read for statistics, analytics labels and the move
        /// limit in the win bonus.
        /// </summary>
        public void SetSuitMode(SuitCountMode suitCountMode)
        {
            _suitCountMode = suitCountMode;
        }

        #region Game state
        /// <summary>
        /// Abandoning a game in progress counts as a loss for its suit mode before the new settings
        /// are read. State moves to Dealing before the places are cleared and the deal starts.
        /// CanDeal is left false here.
        /// </summary>
        public void Play()
        {
            if (State == GameState.Playing)
            {
                UpdateStatisticsLose(_suitCountMode);
                SingletonMonoBehaviour<PluginsManager>.Instance.LogAnalyticsEvent(new AnalyticsEvent
                {
                    Category = "Game",
                    Name = "Game Loss",
                    Label = ((int)_suitCountMode).ToString()
                });
            }

            SetSuitMode((SuitCountMode)GameSettings.SuitsNumber);
            SetUnrestrictedDeal(GameSettings.IsUnrestrictedDealOn);
            SetUnrestrictedUndo(GameSettings.IsUnrestrictedUndoOn);

            SingletonMonoBehaviour<PluginsManager>.Instance.LogAnalyticsEvent(new AnalyticsEvent
            {
                Category = "Game",
                Name = "Game Start",
                Label = ((int)_suitCountMode).ToString()
            });

            State = GameState.Dealing;

            Clear();

            _timer.Stop();
            _timer.Reset();

            Moves = 0;
            _undoCount = 0;
            Score = 0;
            _hint.Clear();
            _undo.SetUnrestrictedUndo(_isUnrestrictedUndo);
            IsUnrestrictedDeal = _isUnrestrictedDeal;

            CanDeal = false;

            // Only Play reshuffles, so a Replay leaves this list as Play last left it.
            Shuffler.Shuffle(ref _previousDealCardsOrder);
            
            // The win manager is reset and all cards are reloaded into the deal place before Deal,
            // because Clear has just emptied every place.
            _winDeckPlaceManager.Reset();
            _dealDeckPlaceController.LoadCards(this, _boardManager.AllCards);
            _dealDeckPlaceController.Deal(this);
        }

        /// <summary>
        /// Runs the same reset sequence as Play but logs a replay event instead of a start event,
        /// logs no loss analytics, and skips the shuffle.
        /// </summary>
        public void Replay()
        {
            // Replaying a game in progress is recorded as a loss, as in Play.
            if (State == GameState.Playing)
            {
                UpdateStatisticsLose(_suitCountMode);
            }

            SetSuitMode((SuitCountMode)GameSettings.SuitsNumber);
            SetUnrestrictedDeal(GameSettings.IsUnrestrictedDealOn);
            SetUnrestrictedUndo(GameSettings.IsUnrestrictedUndoOn);

            SingletonMonoBehaviour<PluginsManager>.Instance.LogAnalyticsEvent(new AnalyticsEvent
            {
                Category = "Game",
                Name = "Game Replay",
                Label = ((int)_suitCountMode).ToString()
            });

            State = GameState.Dealing;

            Clear();

            _timer.Stop();
            _timer.Reset();

            Moves = 0;
            _undoCount = 0;
            Score = 0;
            _hint.Clear();
            _undo.SetUnrestrictedUndo(_isUnrestrictedUndo);
            IsUnrestrictedDeal = _isUnrestrictedDeal;

            CanDeal = false;

            _winDeckPlaceManager.Reset();
            _dealDeckPlaceController.LoadCards(this, _boardManager.AllCards);
            _dealDeckPlaceController.Deal(this);
        }

        /// <summary>
        /// Only a successful undo has a cost: it adds a move, raises the undo count passed to
        /// statistics on a win, and subtracts the penalty, which the Score setter floors at 0.
        /// </summary>
        public void Undo()
        {
            if (_undo.OnUndo(_deckPlaceControllers))
            {
                MasterAudio.PlaySoundAndForget("UndoMove");
                Moves++;
                _undoCount++;
                Score -= Constants.Solitaire.UndoPenalty;
            }
        }

        /// <summary>
        /// Hints stay suppressed until CanDeal is true.
        /// </summary>
        public void Hint()
        {
            if (CanDeal)
            {
                _hint.ShowHint(this);
            }
        }

        /// <summary>
        /// Any touch clears the visible hint. The timer starts on the first touch while Playing, so
        /// time is counted from the player's first touch rather than from the deal.
        /// </summary>
        public void TouchDown()
        {
            _hint.Clear();

            if (!_timer.IsRunning && State == GameState.Playing)
            {
                _timer.Run();
            }
        }

        public void BackgroundClicked()
        {
            if (OnBackgroundClicked != null)
            {
                OnBackgroundClicked();
            }
        }

        public void AutoShowHint()
        {
            if (CanDeal && GameSettings.IsAutoHintOn)
            {
                _hint.AutoShow(this);
            }
        }
        #endregion

        public void SetUnrestrictedUndo(bool isOn)
        {
            _isUnrestrictedUndo = isOn;
        }

        public void SetUnrestrictedDeal(bool isOn)
        {
            _isUnrestrictedDeal = isOn;
        }

        /// <summary>
        /// Unlike the undo and deal settings, dimming applies to every place immediately.
        /// </summary>
        public void SetShowDim(bool isOn)
        {
            IsShowDimming = isOn;

            for (int i = 0; i < _deckPlaceControllers.Length; i++)
            {
                _deckPlaceControllers[i].ShowDimChanged(isOn);
            }
        }

        /// <summary>
        /// Clears any hint, then makes every place lay out its cards at once.
        /// </summary>
        public void OnResize()
        {
            _hint.Clear();

            for (int i = 0; i < _deckPlaceControllers.Length; i++)
            {
                _deckPlaceControllers[i].RepositionNow();
            }
        }

        private void HandleTimerValueChanged(float elapsedTime)
        {
            if (OnTimerValueChanged != null)
            {
                OnTimerValueChanged(elapsedTime);
            }
        }

        /// <summary>
        /// Empties every place and the undo history, so no undo can reach back into the previous
        /// game.
        /// </summary>
        private void Clear()
        {
            for (int i = 0; i < _deckPlaceControllers.Length; i++)
            {
                _deckPlaceControllers[i].Clear();
            }

            _undo.Clear();
        }

        /// <summary>
        /// The timer is stopped before it is read, so the bonus and the win window use the same
        /// elapsed time. The time bonus is integer division by whole seconds: 130.7 s elapsed is
        /// cast to 130, so a TimeBonus of T yields T / 130 rounded down.
        /// </summary>
        private void OnGameWin()
        {
            _timer.Stop();
            int timerScore = Constants.Solitaire.TimeBonus / (int)_timer.ElapsedTime;

            int maxMoves = 0;
            switch (_suitCountMode)
            {
                case SuitCountMode.OneSuit:
                    maxMoves = Constants.Solitaire.MaxMovesOneSuit;
                    break;
                case SuitCountMode.TwoSuit:
                    maxMoves = Constants.Solitaire.MaxMovesTwoSuits;
                    break;
                case SuitCountMode.FourSuit:
                    maxMoves = Constants.Solitaire.MaxMovesFourSuits;
                    break;
            }
            // The move bonus falls linearly from 10000 at 51 moves to 0 at the mode's move limit
            // (150, 300 or 500). A mode not listed gets a limit of 0.
            Range movesRange = new Range(Constants.Solitaire.MinMoves, maxMoves);
            Range bonusRange = new Range(Constants.Solitaire.MaxMovesBonus, Constants.Solitaire.MinMovesBonus);
            ScoreRanges movesRanges = new ScoreRanges(movesRange, bonusRange);
            // The move count used here includes the moves added by undos.
            int movesScore = movesRanges.CalculateRelation(_moves);

            // Both bonuses pass through the Score setter, which keeps the total at 0 or more.
            Score += timerScore + movesScore;

            // State stays Win during the dialog delay and becomes Idle at the end of
            // ShowWinDialog.
            State = GameState.Win;

            if (OnWin != null)
            {
                OnWin();
            }

            // The history is cleared so the finished game cannot be undone.
            _undo.Clear();

            SingletonMonoBehaviour<PluginsManager>.Instance.LogAnalyticsEvent(new AnalyticsEvent
            {
                Category = "Game",
                Name = "Game Win",
                Label = ((int)_suitCountMode).ToString()
            });

            SingletonMonoBehaviour<PluginsManager>.Instance.LogUniRateEvent();
            SingletonMonoBehaviour<PluginsManager>.Instance.AdWordsReportConversion(AdWordsReportType.GameWin);
            SingletonMonoBehaviour<PluginsManager>.Instance.AdWordsReportRemarketing(new Dictionary<string, string>()
            {
                {"action", "GameWin" }
            });
            SingletonMonoBehaviour<PluginsManager>.Instance.LogFacebookLevelAchieved((int)_suitCountMode);

            // The interstitial ad is preloaded only when no rating prompt is due.
            if (!SingletonMonoBehaviour<PluginsManager>.Instance.UniRateShouldPromtForRating)
            {
                SingletonMonoBehaviour<PluginsManager>.Instance.PreloadInterstitialAd();
            }

            StartCoroutine(ShowWinDialog());
        }

        /// <summary>
        /// Best values are read before UpdateStatisticsWin runs, so the window compares this game
        /// against the records as they stood before it. CanDeal and State are reset last, after the
        /// statistics update.
        /// </summary>
        private IEnumerator ShowWinDialog()
        {
            yield return new WaitForSeconds(0.25f);
            MasterAudio.PlaySoundAndForget("Victory");

            SuitStatistics stats = GetSuitStatistics(_suitCountMode);

            WinWindow win = SingletonMonoBehaviour<UIManager>.Instance.GetWindow<WinWindow>();
            win.SuitMode = _suitCountMode;
            win.CurrentScore = _score;
            win.BestScore = stats.HighScore;
            win.CurrentTime = _timer.ElapsedTime;
            win.BestTime = stats.BestTime;
            win.CurrentMoves = _moves;
            win.BestMoves = stats.LeastMoves;
            win.Prepare();
            SingletonMonoBehaviour<UIManager>.Instance.OpenWindow(win);

            UpdateStatisticsWin(_score, _timer.ElapsedTime, _moves, _undoCount, _suitCountMode);

            CanDeal = false;
            State = GameState.Idle;
        }

        private void OnNeedShowHintText(HintType hintType, int currMove, int moveCount)
        {
            // A new hint text cancels a pending clear of an earlier message, but not a win dialog
            // still waiting on its delay.
            if (_coClearText != null)
            {
                StopCoroutine(_coClearText);
            }

            if (OnShowHintText != null)
            {
                OnShowHintText(hintType, currMove, moveCount);
            }
        }

        /// <summary>
        /// When nothing listens to OnShowHintText this does nothing at all, not even the sound.
        /// Otherwise it restarts the clear timer, so the message stays for a full HintDuration
        /// after the latest refusal.
        /// </summary>
        private void ShowCantUnrestrictedDealMessage()
        {
            if (OnShowHintText != null)
            {
                MasterAudio.PlaySoundAndForget("WrongMove");
                OnShowHintText(HintType.UnrestrictedDeal, 0, 0);

                if (_coClearText != null)
                {
                    StopCoroutine(_coClearText);
                }
                _coClearText = StartCoroutine(CoWaitAndClearText());
            }
        }

        /// <summary>
        /// Clearing goes through OnNeedShowHintText, so listeners receive HintType.Clear like any
        /// other hint text.
        /// </summary>
        private IEnumerator CoWaitAndClearText()
        {
            yield return new WaitForSeconds(Constants.Animations.HintDuration);
            OnNeedShowHintText(HintType.Clear, 0, 0);
        }
        #endregion

        #region Statistics
        /// <summary>
        /// These methods are thin wrappers over the Statistics object loaded in Awake.
        /// </summary>
        public SuitStatistics GetSuitStatistics(SuitCountMode suitMode)
        {
            return _statistics.GetSuitStatistics(suitMode);
        }

        /// <summary>
        /// Converts whatever value the property holds with ToString.
        /// </summary>
        public string GetStatisticsPropertyValue(string propertyName)
        {
            return _statistics.GetPropertyValue(propertyName).ToString();
        }

        public void UpdateStatisticsLose(SuitCountMode suitMode)
        {
            _statistics.UpdateLose(suitMode);
        }

        public void UpdateStatisticsWin(int score, float elapsedTime, int moves, int undosCount, SuitCountMode suitMode)
        {
            _statistics.UpdateWin(score, elapsedTime, moves, undosCount, suitMode);
        }

        /// <summary>
        /// A reset is saved immediately after it is applied.
        /// </summary>
        public void ResetStatistics()
        {
            _statistics.Reset();
            _statistics.Save();
        }

        public void UpdateShareAchievement()
        {
            _statistics.UpdateAchievement(Constants.Achievements.Share, 1);
        }
        #endregion
    }
}
