/*
 * Coordinates the child WinDeckPlaceController piles that receive finished cards, keeping an index
 * of the pile currently in use. Deal passes cards to a given pile, or opens the next pile when
 * none is passed. It declares a win once the piles hold all 104 cards, raising OnWinGame a single
 * time. When a controller reports that its pile was restored, the index steps back, so the next
 * opened pile reuses that slot. UpdatePos spreads the piles in a row for portrait or a column
 * otherwise, centered, and sizes the background sprite to match.
 */
using System;
using UnityEngine;

namespace LanvaRa.Solitaire.Spider
{
    public class WinDeckPlaceManager : MonoBehaviour
    {
        /// <summary>
        /// This is raised only when IsWin changes from false to true.
        /// </summary>
        public event Action OnWinGame;

        public Vector2 PlaceSize
        {
            // Any orientation other than Portrait uses the landscape size.
            get { return _screenMode == Orientation.Portrait ? _portraitPlaceSize : _landscapePlaceSize; }
        }

        public bool IsWin
        {
            get { return _isWin; }
            set
            {
                // The guard stops repeated assignments from raising the event again. Reset writes
                // the field directly, so clearing the win raises nothing.
                if (_isWin != value)
                {
                    _isWin = value;

                    if (_isWin && OnWinGame != null)
                    {
                        OnWinGame();
                    }
                }
            }
        }

        public bool CanUnrestrictedDealByWinCardCount
        {
            // 91 is 104 minus 13, so this is true once at most 13 cards remain outside the piles.
            get { return CalcWinCardCount() >= 91; }
        }

        private bool _isWin;

        private WinDeckPlaceController[] _winDeckPlaceControllers;
        /// <summary>
        /// -1 means no pile has been opened yet. Deal increments the index before using it, so the
        /// first pile opened is index 0.
        /// </summary>
        private int _currControllerIndex = -1;

        [SerializeField] private Orientation _screenMode;
        [SerializeField] private float _landscapeDistance;
        [SerializeField] private float _portraitDistance;
        [SerializeField] private SpriteRenderer _place;
        [SerializeField] private Vector2 _landscapePlaceSize;
        [SerializeField] private Vector2 _portraitPlaceSize;

        private void Awake()
        {
            // GetComponentsInChildren gathers the controllers once, in hierarchy order, and by
            // default skips inactive children. That order decides which pile Deal opens next.
            _winDeckPlaceControllers = GetComponentsInChildren<WinDeckPlaceController>();
            for (int i = 0; i < _winDeckPlaceControllers.Length; i++)
            {
                _winDeckPlaceControllers[i].OnRestoreWinDeckPlace += OnRestoreWinDeckPlace;
            }
        }

        private void OnDestroy()
        {
            if (_winDeckPlaceControllers != null)
            {
                for (int i = 0; i < _winDeckPlaceControllers.Length; i++)
                {
                    if (_winDeckPlaceControllers[i] != null)
                    {
                        _winDeckPlaceControllers[i].OnRestoreWinDeckPlace -= OnRestoreWinDeckPlace;
                    }
                }
            }
        }

        /// <summary>
        /// This resets only the index and the win flag. The card counts held by the controllers are
        /// left unchanged.
        /// </summary>
        public void Reset()
        {
            _currControllerIndex = -1;
            _isWin = false;
        }

        public WinDeckPlaceController Deal(IDeckCardModel cardModel, WinDeckPlaceController controller)
        {
            // A null controller asks for the next pile. The returned controller is meant to be
            // passed back for further cards of the same pile. Opening more piles than exist throws
            // IndexOutOfRangeException.
            if (controller == null)
            {
                _currControllerIndex++;
                controller = _winDeckPlaceControllers[_currControllerIndex];
            }

            controller.Deal(cardModel);

            // The total is checked after every card, and the IsWin setter ensures OnWinGame fires
            // only once per game.
            if (CalcWinCardCount() == 104)
            {
                IsWin = true;
            }

            return controller;
        }

        public void SetScreenMode(Orientation screenMode)
        {
            _screenMode = screenMode;
            UpdatePos();
        }

        private void OnRestoreWinDeckPlace()
        {
            // This undoes the increment in Deal, so the next Deal without a controller opens the
            // restored pile's slot again.
            _currControllerIndex--;
        }

        private int CalcWinCardCount()
        {
            var winCardCount = 0;
            for (int i = 0; i < _winDeckPlaceControllers.Length; i++)
            {
                winCardCount += _winDeckPlaceControllers[i].CurrCardCount;
            }

            return winCardCount;
        }

        [ContextMenu("Set pos")]
        public void UpdatePos()
        {
            // The children are queried again rather than using the cached array, so this also
            // works from the context menu in edit mode, before Awake has run.
            var winDeckPlaceControllers = GetComponentsInChildren<WinDeckPlaceController>();
            // Half of the total span is used to center the piles. For example, 8 piles with a
            // distance of 1 give 3.5, so the piles sit at -3.5 through 3.5.
            var landscapeDistance = (winDeckPlaceControllers.Length - 1) * (_landscapeDistance / 2);
            var portraitDistance = (winDeckPlaceControllers.Length - 1) * (_portraitDistance / 2);

            for (int i = 0; i < winDeckPlaceControllers.Length; i++)
            {
                if (_screenMode == Orientation.Portrait)
                {
                    // In portrait the piles are spread along x, and otherwise along y. Each pile
                    // keeps its existing z so the layering is unchanged.
                    winDeckPlaceControllers[i].transform.localPosition = new Vector3(_portraitDistance * i - portraitDistance, 0, winDeckPlaceControllers[i].transform.localPosition.z);
                }
                else
                {
                    winDeckPlaceControllers[i].transform.localPosition = new Vector3(0, _landscapeDistance * i - landscapeDistance, winDeckPlaceControllers[i].transform.localPosition.z);
                }

            }

            _place.size = _screenMode == Orientation.Portrait ? _portraitPlaceSize : _landscapePlaceSize;
        }
    }
}
