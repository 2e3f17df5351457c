/*
 * Handles pointer input and tween animation for one card's GameObject and reports outcomes back
 * through its CardView. A touch that ends quickly and near its start snaps the card back and
 * counts as a click. Any other release raycasts at the card's current position for a DeckPlaceView
 * and drops the card on that place, or on null if none is found. MoveTo tweens the card to a
 * target local position, which also becomes the rest position that drags offset from and shakes
 * return to. StopMove kills the running tweens, and Rotate flips the card in two half-turns,
 * swapping the shown side at the midpoint.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.Rendering;

namespace LanvaRa.Solitaire.Spider
{
    public class DragCard : MonoBehaviour, ITouchInput
    {
        [SerializeField]
        private CardView     _cardView;
        private float        _clickStartTime;

        [SerializeField]
        private SortingGroup _sortingGroup;
        private DragCard[]   _dragCards;

        private Vector3      _localPosition;
        /// <summary>
        /// True while a MoveTo tween runs. It blocks new moves and touch-down handling until the
        /// tween completes or StopMove clears it.
        /// </summary>
        private bool         _isMoved;

        private Sequence     _animationSequence;
        private Sequence     _rotateSequence;
        private Tween        _moveTween;

        [SerializeField]
        private float _clickTime      = 0.3f;
        [SerializeField]
        private float _sqrClickDistance = 0.2f;

        private void Start()
        {
            // Starting with an empty sequence means Shake and StopMove always have one to query or
            // kill.
            _animationSequence = DOTween.Sequence();
        }

        #region ITouchInput
        public void OnTouchDown(Vector3 pos)
        {
            if (!_isMoved)
            {
                _cardView.Drag();
                _clickStartTime = Time.time;
            }
        }

        public void OnTouchDrag(Vector3 offset)
        {
            // The offset is measured from the press point, so the card keeps its relative position
            // under the pointer instead of jumping to it.
            transform.localPosition = _localPosition + offset;
        }

        public void OnTouchUp(Vector3 pos, Vector3 offset)
        {
            // Both limits must hold. For example, a release after 0.2 s with offset (0.3, 0.3) has
            // a squared length of 0.18 < 0.2 and counts as a click; a slower or farther release is
            // a drop.
            if (Time.time - _clickStartTime < _clickTime && offset.sqrMagnitude < _sqrClickDistance)
            {
                transform.localPosition = _localPosition;
                _cardView.OnClick();
            }
            else
            {
                // Uses the card's dragged world position, not the pointer position.
                var deckPlaceModel = FindDeckPlaceModel(transform.position);
                _cardView.OnDrop(deckPlaceModel);
            }
        }
        #endregion

        public void Shake()
        {
            DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("WrongMove");
            // A shake still running is completed first, snapping it to its end, so punches do not
            // stack.
            if (_animationSequence.IsPlaying())
            {
                _animationSequence.Complete(true);
            }
            _animationSequence = DOTween.Sequence();
            // The punch's OnComplete calls SetPosition, which returns the card to _localPosition.
            _animationSequence.Append(PunchPositionTween(new Vector3(Constants.Animations.WrongMoveValue, 0f, 0f)));
        }

        public void MoveTo(Vector3 pos)
        {
            if (!_isMoved)
            {
                _isMoved       = true;
                // The rest position is updated before the tween starts, so later drags and shakes
                // use the destination.
                _localPosition = pos;
                _cardView.Move();
                _moveTween = MoveTween(pos);
            }
        }

        public void StopMove()
        {
            _isMoved = false;
            _animationSequence.Kill();
            _animationSequence = DOTween.Sequence();
            _moveTween.Kill();
            if (_rotateSequence != null)
            {
                _rotateSequence.Kill();
                // Rotation is squared only if a flip was ever started, which undoes a flip cut off
                // midway.
                transform.eulerAngles = Constants.Vector3Consts.Zero;
            }
        }

        public void SetSortingOrder(int order)
        {
            _sortingGroup.sortingOrder = order;
        }

        public void Rotate(bool isFaceDown)
        {
            _rotateSequence = DOTween.Sequence();
            // At 90 degrees the card is edge-on, which is when CardView.SetSide switches the
            // visible face. The second half-turn goes to 180 for face down or back to 0 for face
            // up.
            _rotateSequence.Append(transform.DORotate(new Vector3(0.0f, 90.0f, 0.0f), Constants.Animations.RotationDuration / 2f).OnComplete(_cardView.SetSide));
            _rotateSequence.Append(transform.DORotate(new Vector3(0.0f, isFaceDown ? 180 : 0, 0.0f), Constants.Animations.RotationDuration / 2f));
        }

        #region Private methods
        private DeckPlaceModel FindDeckPlaceModel(Vector3 pos)
        {
            DeckPlaceView deckPlaceView = null;
            // A zero-direction RaycastAll returns the colliders overlapping the point. The first
            // one carrying a DeckPlaceView wins, and the result is null if none has one.
            RaycastHit2D[] hits = Physics2D.RaycastAll(pos, Vector2.zero);
            for (int i = 0; i < hits.Length; i++)
            {
                deckPlaceView = hits[i].collider.gameObject.GetComponent<DeckPlaceView>();
                if (deckPlaceView != null)
                {
                    break;
                }
            }
            DeckPlaceModel deckPlaceModel = null;
            if (deckPlaceView != null)
            {
                deckPlaceModel = deckPlaceView.GetDeckPlaceModel();
            }
            return deckPlaceModel;
        }

        private void OnMoveComplete()
        {
            _isMoved = false;
            _cardView.MoveComplete();
        }

        private Tween PunchPositionTween(Vector3 punch, float duration = Constants.Animations.WrongMoveDuration)
        {
            return transform.DOPunchPosition(punch, duration).OnComplete(SetPosition);
        }

        private Tween MoveTween(Vector3 endPoint, float duration = Constants.Animations.MoveDuration)
        {
            return transform.DOLocalMove(endPoint, duration).OnComplete(OnMoveComplete);
        }

        private void SetPosition()
        {
            transform.localPosition = _localPosition;
        }
        #endregion
    }
}
