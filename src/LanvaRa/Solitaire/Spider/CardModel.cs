/*
 * Holds the state of one playing card: suit, rank, face-down, active, dimming, visibility, sorting
 * order and drag/move state. It exposes that state to views through events, and each setter raises
 * its event only when the value actually changes. Commands such as Drop, Click, Shake, SetParent
 * and SetLocalPosition carry no logic here; they forward to whatever subscriber is attached, so a
 * view does the actual work. Restore resets a card to saved parameters, and IsRotateFast is true
 * only while the face-down change is applied.
 */
using System;
using UnityEngine;

namespace LanvaRa.Solitaire.Spider
{
    public class CardModel : IViewCardModel, IDeckCardModel
    {
        /// <summary>
        /// Stay is idle, Drag is held by the pointer, and Move is animating. Leaving Move triggers
        /// OnMoveComplete in the State setter.
        /// </summary>
        public enum CardState
        {
            Stay,
            Drag,
            Move
        }

        /// <summary>
        /// Delegate type for OnGetTransform, which lets a subscriber supply the Transform that the
        /// model does not hold itself.
        /// </summary>
        public delegate Transform GetTransformHandle();

        public CardSuit Suit      { get; private set; }
        public CardRank Rank      { get; private set; }
        /// <summary>
        /// True only inside Restore while IsFaceDown is being assigned, so a face-down handler can
        /// read it to choose a fast flip.
        /// </summary>
        public bool     IsRotateFast { get; private set; }

        private bool      _isFaceDown;
        private bool      _isActive;
        private bool      _isDimming;
        /// <summary>
        /// Defaults to true, and the suit/rank constructor never changes it.
        /// </summary>
        private bool      _isShowDimming = true;
        private bool      _isVisible = true;
        private int       _sortingOrder;
        private CardState _state;

        public event Action OnFaceDownChanged;
        public event Action OnActiveChanged;
        public event Action OnDimmingChanged;
        public event Action OnVisibleChanged;
        public event Action<Vector3> OnSetLocalPosition;
        public event Action OnSortingOrderChanged;
        public event Action<Transform> OnSetParent;
        /// <summary>
        /// If several subscribers are attached, only the last one's returned Transform is seen, as
        /// with any multicast delegate.
        /// </summary>
        public event GetTransformHandle OnGetTransform;
        public event Action OnClear;
        public event Action OnShake;
        public event Action OnStopMove;
        public event Action<DeckPlaceModel, IDeckCardModel> OnDrop;
        public event Action<IDeckCardModel> OnClick;
        public event Action<IDeckCardModel> OnMoveComplete;
        public event Action OnCardStateChanged;

        public CardModel(int index, bool isFaceDown, bool isShowDimming)
        {
            // The index packs suit and rank as suit*13+rank. For example, index 27 gives
            // (CardSuit)2 and (CardRank)1.
            Suit = (CardSuit)(index / 13);
            Rank = (CardRank)(index % 13);
            _isFaceDown   = isFaceDown;
            _isActive     = IsFaceDown;
            _isShowDimming = isShowDimming;
            IsRotateFast = false;
        }

        public CardModel(CardSuit suit, CardRank rank, bool isFaceDown)
        {
            Suit = suit;
            Rank = rank;
            _isFaceDown = isFaceDown;
            _isActive   = IsFaceDown;
        }

        public CardState State
        {
            get
            {
                return _state;
            }
            set
            {
                // Assigning the current state does nothing. When the card leaves Move,
                // OnMoveComplete fires before _state changes, so handlers still see Move. That
                // event is invoked without a null check, so a subscriber must be attached before
                // any card leaves Move.
                if (_state != value)
                {
                    if (_state == CardState.Move)
                    {
                        OnMoveComplete(this);
                    }
                    _state = value;
                    if (OnCardStateChanged != null)
                    {
                        OnCardStateChanged();
                    }
                }
            }
        }

        public bool IsFaceDown
        {
            get
            {
                return _isFaceDown;
            }
            set
            {
                if (_isFaceDown != value)
                {
                    _isFaceDown = value;
                    if (OnFaceDownChanged != null)
                    {
                        OnFaceDownChanged();
                    }
                }
            }
        }

        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    if (OnActiveChanged != null)
                    {
                        OnActiveChanged();
                    }
                }
            }
        }

        public bool IsDimming
        {
            get
            {
                return _isDimming;
            }
            set
            {
                if (_isDimming != value)
                {
                    _isDimming = value;
                    if (OnDimmingChanged != null)
                    {
                        OnDimmingChanged();
                    }
                }
            }
        }

        public bool IsShowDimming
        {
            get
            {
                return _isShowDimming;
            }
            set
            {
                if (_isShowDimming != value)
                {
                    _isShowDimming = value;
                    // Raises the same event as IsDimming, so one handler covers changes to either
                    // flag.
                    if (OnDimmingChanged != null)
                    {
                        OnDimmingChanged();
                    }
                }
            }
        }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                if (_isVisible != value)
                {
                    _isVisible = value;
                    if (OnVisibleChanged != null)
                    {
                        OnVisibleChanged();
                    }
                }
            }
        }

        public int SortingOrder
        {
            get
            {
                return _sortingOrder;
            }
            set
            {
                if (_sortingOrder != value)
                {
                    _sortingOrder = value;
                    if (OnSortingOrderChanged != null)
                    {
                        OnSortingOrderChanged();
                    }
                }
            }
        }

        #region Functions

        public CardColor Color
        {
            get
            {
                // Spades and Clubs are black; every other suit value is red.
                return (Suit == CardSuit.Spades || Suit == CardSuit.Clubs) ? CardColor.Black : CardColor.Red;
            }
        }

        public int Index
        {
            get
            {
                // Inverse of the index constructor. For example, (CardSuit)2 and (CardRank)1 give
                // 2*13+1 = 27.
                return (int)Suit * 13 + (int)Rank;
            }
        }

        public void Drop(DeckPlaceModel deckPlaceModel)
        {
            if (OnDrop != null)
            {
                OnDrop(deckPlaceModel, this);
            }
        }

        public void Click()
        {
            if (OnClick != null)
            {
                OnClick(this);
            }
        }

        public void SetLocalPosition(Vector3 pos)
        {
            if (OnSetLocalPosition != null)
                OnSetLocalPosition(pos);
        }

        public void SetParent(Transform parent)
        {
            if (OnSetParent != null)
            {
                OnSetParent(parent);
            }
        }

        public Transform GetTransform()
        {
            // Stays null when no subscriber supplies a transform.
            Transform transform = null;
            if (OnGetTransform != null)
            {
                transform = OnGetTransform();
            }
            return transform;
        }

        public void Clear()
        {
            if (OnClear != null)
            {
                OnClear();
            }
        }

        public void Shake()
        {
            if (OnShake != null)
            {
                OnShake();
            }
        }

        public void Restore(CardParams cardParams)
        {
            // Writes _state directly rather than through State, so an interrupted move raises
            // neither OnMoveComplete nor OnCardStateChanged. OnStopMove then lets the view halt
            // its animations. Visibility is forced back on whatever the parameters say.
            _state = CardState.Stay;
            if (OnStopMove != null)
            {
                OnStopMove();
            }
            IsRotateFast = true;
            IsFaceDown   = cardParams.IsFaceDown;
            IsRotateFast = false;
            IsDimming    = cardParams.IsDimming;
            IsVisible    = true;
        }
        #endregion
    }
}
