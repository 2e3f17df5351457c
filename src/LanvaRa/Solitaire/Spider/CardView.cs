/*
 * CardView drives one card's look from one card model at a time. MountModel drops any earlier
 * model, subscribes to the model's eleven events, and then ShowModel builds the front and applies
 * side, dimming, collider and sorting order. Sprites and fronts must be set first, with
 * SetCardSprites and SetCardFronts or with ChangeCardSprites, because ShowModel reads both.
 * Touches reported by DragCard become model state changes, clicks and drops, and they are ignored
 * while no model is mounted. HandleClear and OnDestroy both unsubscribe, after which the view no
 * longer reacts to that model.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvaRa.Solitaire.Spider
{
    /// <summary>
    /// View of one card: follows its model's events, shows the back or the front for the model's
    /// suit and rank, and passes touches from DragCard back to the model.
    /// </summary>
    public class CardView : MonoBehaviour
    {
        [SerializeField] private DragCard _dragCard;
        [SerializeField] private SpriteRenderer _back;
        [SerializeField] private BoxCollider2D _collider;

        private IViewCardModel _model;
        private CardSprites _sprites;
        private List<FrontView> _fronts;
        private FrontView _front;
        /// <summary>
        /// The side actually drawn. During a slow flip it lags _model.IsFaceDown until SetSide
        /// copies the model's value.
        /// </summary>
        private bool _isFaceDownShown;

        private void OnDestroy()
        {
            ReleaseModel();
        }

        public void SetCardSprites(CardSprites sprites)
        {
            _sprites = sprites;
        }

        public void SetCardFronts(List<FrontView> fronts)
        {
            _fronts = fronts;
        }

        /// <summary>
        /// The front is rebuilt at once only when a model is mounted; otherwise the new sprites and
        /// fronts take effect on the next MountModel.
        /// </summary>
        public void ChangeCardSprites(CardSprites sprites, List<FrontView> fronts)
        {
            _sprites = sprites;
            _fronts = fronts;

            if (_model != null)
            {
                ShowModel();
            }
        }

        public void MountModel(IViewCardModel model)
        {
            // Releasing first means a view reused for another card stops getting the old card's
            // events, and no handler is ever subscribed twice.
            ReleaseModel();

            _model = model;
            _model.OnFaceDownChanged += HandleFaceDownChanged;
            _model.OnActiveChanged += HandleActiveChanged;
            _model.OnDimmingChanged += HandleDimmingChanged;
            _model.OnVisibleChanged += HandleVisibleChanged;
            _model.OnSetLocalPosition += HandleSetLocalPosition;
            _model.OnSortingOrderChanged += HandleSortingOrderChanged;
            _model.OnSetParent += HandleSetParent;
            _model.OnGetTransform += HandleGetTransform;
            _model.OnClear += HandleClear;
            _model.OnShake += HandleShake;
            _model.OnStopMove += HandleStopMove;

            // Runs after subscribing, so the view shows the model's current state at once instead
            // of waiting for its next events.
            ShowModel();
        }

        /// <summary>
        /// Called mid-flip, while the card is edge-on, so the new side appears as it turns.
        /// </summary>
        public void SetSide()
        {
            if (_model == null)
            {
                return;
            }

            // Copying the model's side here ends the lag that a slow flip leaves in
            // _isFaceDownShown.
            _isFaceDownShown = _model.IsFaceDown;
            ShowSide();
        }

        #region DragCard
        public void Drag()
        {
            if (_model != null)
            {
                _model.State = CardModel.CardState.Drag;
            }
        }

        public void Move()
        {
            if (_model != null)
            {
                _model.State = CardModel.CardState.Move;
            }
        }

        public void MoveComplete()
        {
            if (_model != null)
            {
                _model.State = CardModel.CardState.Stay;
            }
        }

        public void OnClick()
        {
            if (_model != null)
            {
                _model.State = CardModel.CardState.Stay;
                _model.Click();
            }
        }

        public void OnDrop(DeckPlaceModel deckPlaceModel)
        {
            if (_model != null)
            {
                _model.Drop(deckPlaceModel);
            }
        }
        #endregion

        /// <summary>
        /// The front is destroyed and instantiated again on every call. _fronts is indexed by the
        /// rank's enum value, so it needs one prefab per rank in enum order; a rank with value 3
        /// uses _fronts[3]. The back always uses the Spider back sprite.
        /// </summary>
        private void ShowModel()
        {
            if (_front != null)
            {
                Destroy(_front.gameObject);
            }

            _front = Instantiate(_fronts[(int)_model.Rank], transform);
            _front.LocalPosition = Vector3.zero;
            _front.SetUp(_model.Suit, _model.Color, _model.Rank, _sprites);
            _back.sprite = _sprites.GetSprite(CardBack.Spider);

            // The side is set directly here, with no flip animation, and the handlers are called
            // once to apply the model's current dimming, collider and sorting order.
            SetSide();
            HandleDimmingChanged();
            HandleActiveChanged();
            HandleSortingOrderChanged();
        }

        /// <summary>
        /// Only the card's own renderers are hidden; its GameObject stays active because the cards
        /// above it are its children.
        /// </summary>
        private void ShowSide()
        {
            // A visible face-down card shows only its back, a visible face-up card only its front,
            // and an invisible card shows neither.
            _back.enabled = _model.IsVisible && _isFaceDownShown;
            _front.SetActive(_model.IsVisible && !_isFaceDownShown);
        }

        private void ReleaseModel()
        {
            if (_model != null)
            {
                _model.OnFaceDownChanged -= HandleFaceDownChanged;
                _model.OnActiveChanged -= HandleActiveChanged;
                _model.OnDimmingChanged -= HandleDimmingChanged;
                _model.OnVisibleChanged -= HandleVisibleChanged;
                _model.OnSetLocalPosition -= HandleSetLocalPosition;
                _model.OnSortingOrderChanged -= HandleSortingOrderChanged;
                _model.OnSetParent -= HandleSetParent;
                _model.OnGetTransform -= HandleGetTransform;
                _model.OnClear -= HandleClear;
                _model.OnShake -= HandleShake;
                _model.OnStopMove -= HandleStopMove;
                _model = null;
            }
        }

        #region Model events
        private void HandleFaceDownChanged()
        {
            // A fast rotation switches the side at once; otherwise DragCard animates the flip, and
            // the side changes only when SetSide is called during it.
            if (_model.IsRotateFast)
            {
                SetSide();
            }
            else
            {
                _dragCard.Rotate(_model.IsFaceDown);
            }
        }

        private void HandleActiveChanged()
        {
            // Only an active card takes touches, so a touch on any other card reaches its pile.
            _collider.enabled = _model.IsActive;
        }

        private void HandleDimmingChanged()
        {
            // The overlay is shown only when the card is dimmed and the model also allows dimming
            // to be shown.
            _front.SetOverlayActive(_model.IsDimming && _model.IsShowDimming);
        }

        private void HandleVisibleChanged()
        {
            ShowSide();
        }

        private void HandleSetLocalPosition(Vector3 pos)
        {
            _dragCard.MoveTo(pos);
        }

        private void HandleSortingOrderChanged()
        {
            _dragCard.SetSortingOrder(_model.SortingOrder);
        }

        /// <summary>
        /// A card handed to another pile leaves the move it had in the old one, so that the new
        /// pile's position is taken.
        /// </summary>
        private void HandleSetParent(Transform parent)
        {
            // Setting the same parent again leaves any running move alone. SetSide shows the
            // model's current side at once, before the card is moved to the new parent.
            if (transform.parent != parent)
            {
                _dragCard.StopMove();
                SetSide();
                // Assigning Transform.parent keeps the card's world position, so the card stays
                // where it was until it is given a new local position.
                transform.parent = parent;
            }
        }

        private Transform HandleGetTransform()
        {
            // Answers the model's transform request with this card's own transform.
            return transform;
        }

        private void HandleClear()
        {
            // The move is stopped before the model is released; after that, touches are ignored
            // and model events no longer reach this view.
            _dragCard.StopMove();
            ReleaseModel();
        }

        private void HandleShake()
        {
            _dragCard.Shake();
        }

        private void HandleStopMove()
        {
            _dragCard.StopMove();
        }
        #endregion
    }
}
