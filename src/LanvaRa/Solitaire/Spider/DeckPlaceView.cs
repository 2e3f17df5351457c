/*
 * Lays out the cards of one column, held in a DeckPlaceModel, as a chain of transforms. Each card
 * is parented to the card below it, so a card's position is a local offset from that card. When
 * the model raises OnReposition, the view does four things in order. It reassigns parents and
 * sorting orders. It works out card offsets that keep the column above the bottom of the screen.
 * It places each card and records where a hint card would go. It resizes the collider to cover the
 * whole column. MountModel must be called before the model raises any event, and UnMountModel
 * detaches the view.
 */
using UnityEngine;

namespace LanvaRa.Solitaire.Spider
{
    public class DeckPlaceView : MonoBehaviour
    {
        private DeckPlaceModel _model; 

        /// <summary>
        /// This is the base gap between face-up cards. A negative y makes the column grow downward,
        /// which the fit check in CalcCardOffsets relies on.
        /// </summary>
        [SerializeField] private Vector3 _cardOffset;
        [SerializeField] private Vector3 _faceDownCardOffset = Constants.Vector3Consts.Zero;
        /// <summary>
        /// When the column is compressed, dimmed cards use this gap instead of the stretched one.
        /// </summary>
        [SerializeField] private Vector3 _minCompressedCardOffset = Constants.Vector3Consts.Zero;
        [SerializeField] private int _startSortingOrder = 10;
        /// <summary>
        /// Each card's sorting order is this much higher than the card below it, starting from
        /// _startSortingOrder.
        /// </summary>
        [SerializeField] private int _distSortingOrder = 10;

        [SerializeField] private BoxCollider2D _collider;
        /// <summary>
        /// This is the margin kept between the bottom of the column and the bottom edge of the
        /// camera view.
        /// </summary>
        [SerializeField] private float _downCardDistance = 1.1f;

        /// <summary>
        /// The gap used for undimmed face-up cards. It is recomputed on every reposition and never
        /// spreads wider than _cardOffset.
        /// </summary>
        private Vector3 _normalCardOffset;

        /// <summary>
        /// The collider size recorded in Awake. It is the baseline that SetColliderSize grows from.
        /// </summary>
        private Vector2 _startColliderSize;

        /// <summary>
        /// ChangeCardOffset toggles this flag. CalcCardOffsets clears it again whenever the column
        /// fits without squeezing.
        /// </summary>
        private bool _isCompressed;

        private void Awake()
        {
            if (_collider != null)
            {
                _startColliderSize = _collider.size;
            }
        }

        /// <summary>
        /// This only subscribes to the model's events. No layout happens until the model raises
        /// OnReposition.
        /// </summary>
        public void MountModel(DeckPlaceModel model)
        {
            _model = model;
            _model.OnReposition += OnReposition;
            _model.OnCardStateChanged += OnCardStateChanged;
        }

        public void UnMountModel()
        {
            if (_model != null)
            {
                _model.OnReposition -= OnReposition;
                _model.OnCardStateChanged -= OnCardStateChanged;
                _model = null;
            }
        }

        public DeckPlaceModel GetDeckPlaceModel()
        {
            return _model;
        }

        /// <summary>
        /// This toggles compression and lays the column out again at once. If the column already
        /// fits, CalcCardOffsets resets the flag to false.
        /// </summary>
        public void ChangeCardOffset()
        {
            _isCompressed = !_isCompressed;
            OnReposition();
        }

        private void OnReposition()
        {
            // Sorting comes first because it also parents each card to the one below it, so the
            // local positions set below are relative to that card.
            SetSortingOrders();

            var faceUpCardFound = false;
            var undimmedCardFound = false;

            var cardPos = Constants.Vector3Consts.Zero;

            Vector3 dimCardOffset;
            CalcCardOffsets(out dimCardOffset);

            for (var i = 0; i < _model.CardModels.Count; i++)
            {
                var currCard = _model.CardModels[i];
                // The first card sits at the place's own origin. A z of -1 keeps it in front of
                // the place.
                if (i == 0)
                {
                    currCard.SetLocalPosition(new Vector3(0, 0, -1));
                }
                else if (faceUpCardFound)
                {
                    // The gap above a card depends on the cards below it, because the flags are
                    // updated only after each card is placed. For example, take the sequence
                    // face-down, face-down, face-up dimmed, face-up undimmed, face-up undimmed.
                    // Cards 1 and 2 get the face-down gap, card 3 gets the dim gap because no
                    // undimmed card is below it yet, and card 4 gets the normal gap.
                    if (currCard.IsDimming || !undimmedCardFound)
                    {
                        currCard.SetLocalPosition(dimCardOffset);
                        cardPos += dimCardOffset;
                    }
                    else
                    {
                        currCard.SetLocalPosition(_normalCardOffset);
                        cardPos += _normalCardOffset;
                    }
                }
                else
                {
                    currCard.SetLocalPosition(_faceDownCardOffset);
                    cardPos += _faceDownCardOffset;
                }

                if (!currCard.IsFaceDown)
                {
                    faceUpCardFound = true;

                    if (!currCard.IsDimming)
                    {
                        undimmedCardFound = true;
                    }
                }
            }

            // cardPos sums the gaps above the first card, so the hint position is one normal gap
            // past the top card. HintCardOffset is that gap as a positive distance.
            _model.HintCardPos = cardPos + _normalCardOffset;
            _model.HintCardOffset = -_normalCardOffset.y;

            SetColliderSize(cardPos.y);
        }

        private void CalcCardOffsets(out Vector3 dimCardOffset)
        {
            dimCardOffset = _cardOffset;
            _normalCardOffset = _cardOffset;

            // This is the room from the place down to the bottom of the view, less the margin. It
            // equals the real room only when the main camera is centered at world y 0, because
            // orthographicSize is half the view's height.
            var height = Camera.main.orthographicSize + transform.position.y - _downCardDistance;

            int faceUpCardCount;
            // The first pass uses the base gap for both dimmed and normal cards, to measure the
            // column's natural length.
            var offset = CalcOffset(dimCardOffset, out faceUpCardCount);

            // Overflow means the column's bottom lies below -height. For example, height 5 with
            // offset.y -6 overflows by 1.
            if (-height > offset.y)
            {
                if (_isCompressed)
                {
                    dimCardOffset = _minCompressedCardOffset;
                    offset = CalcOffset(dimCardOffset, out faceUpCardCount);
                }
                else
                {
                    // The overflow is spread over the gaps between face-up cards. With a base y of
                    // -0.5, an overflow of 1 and 5 face-up cards, this gives -0.5 + 1/4 = -0.25.
                    dimCardOffset.y = _cardOffset.y + ((-offset.y - height) / (faceUpCardCount - 1));
                }

                // When compressed, this uses the length measured again with the minimal dim gap.
                // The clamp stops the normal gap from ever becoming wider than the base. For
                // example, a result of -0.75 against a base of -0.5 is set back to -0.5.
                _normalCardOffset.y = _cardOffset.y + ((-offset.y - height) / (faceUpCardCount - 1));
                if (_normalCardOffset.y < _cardOffset.y)
                {
                    _normalCardOffset.y = _cardOffset.y;
                }
            }
            else
            {
                _isCompressed = false;
            }
        }

        /// <summary>
        /// This repeats the placement rules of OnReposition without moving anything. The two loops
        /// must stay in step, or the fitting will measure a column that differs from the one drawn.
        /// </summary>
        private Vector3 CalcOffset(Vector3 dimCardOffset, out int faceUpCardCount)
        {
            var faceUpCardFound = false;
            var undimmedCardFound = false;

            var offset = Constants.Vector3Consts.Zero;
            faceUpCardCount = 0;

            for (var i = 0; i < _model.CardModels.Count; i++)
            {
                var currCard = _model.CardModels[i];
                if (i == 0)
                {
                }
                else if (faceUpCardFound)
                {
                    if (currCard.IsDimming || !undimmedCardFound)
                    {
                        offset += dimCardOffset;
                    }
                    else
                    {
                        offset += _normalCardOffset;
                    }
                }
                else
                {
                    offset += _faceDownCardOffset;
                }

                if (!currCard.IsFaceDown)
                {
                    // Every face-up card is counted, including card 0.
                    faceUpCardCount++;
                    faceUpCardFound = true;

                    if (!currCard.IsDimming)
                    {
                        undimmedCardFound = true;
                    }
                }
            }

            return offset;
        }

        /// <summary>
        /// A change of card state only needs new sorting orders, for example to raise a dragged
        /// card, and no new positions.
        /// </summary>
        private void OnCardStateChanged()
        {
            SetSortingOrders();
        }

        /// <summary>
        /// Sorting orders add up as they go, so a dragged or moving card lifts itself and every
        /// card above it. With a start of 10 and a step of 10, and the third card dragged, the
        /// orders are 10, 20, 1030, 1040.
        /// </summary>
        private void SetSortingOrders()
        {
            var t = transform;
            var sortingOrder = _startSortingOrder;

            for (var i = 0; i < _model.CardModels.Count; i++)
            {
                var currCard = _model.CardModels[i];
                currCard.SetParent(t);

                if (currCard.State == CardModel.CardState.Drag || currCard.State == CardModel.CardState.Move)
                {
                    sortingOrder += 1000;
                }

                currCard.SortingOrder = sortingOrder;
                t = currCard.GetTransform();
                sortingOrder += _distSortingOrder;
            }
        }

        private void SetColliderSize(float offset)
        {
            if (_collider != null)
            {
                // A length of 0 leaves the collider at its start size and centered. Otherwise two
                // more normal gaps are added, so the collider also covers the top card and the
                // hint spot.
                if (offset != 0)
                {
                    offset += _normalCardOffset.y * 2;
                }

                _collider.offset = new Vector2(0, offset / 2);
                // offset is negative, so subtracting it makes the collider taller, and half of it
                // moves the center down. For example, a start height of 2 with offset -3 and a
                // normal gap of -0.5 gives -4, a center at y -2 and a height of 6.
                _collider.size = new Vector2(_startColliderSize.x, _startColliderSize.y - offset);
            }
        }
    }
}
