/*
 * Hint collects the useful moves of every spider pile into a new list on each ShowHint and shows
 * one move per call. A clone of the base card's GameObject slides toward the target pile, and the
 * hint clears itself after HintDuration. While the board offers the same moves, repeated calls go
 * through them in turn and wrap around; a changed list starts again from the first move.
 * OnShowHintText reports the hint type, a 1-based move number and the move count, or zeros when
 * there is no move and when the hint is cleared. Hide runs before each new hint and stops its
 * coroutine, tween and clone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

namespace LanvaRa.Solitaire.Spider
{
    /// <summary>
    /// Finds the useful moves and shows them one at a time: a copy of the moving cards slides to
    /// the target pile. Without moves it only reports what the player can do.
    /// </summary>
    public class Hint : MonoBehaviour
    {
        /// <summary>
        /// The copy is moved this far toward negative z from the base card, and the slide stays at
        /// that depth.
        /// </summary>
        [SerializeField] private float _hintCardsZOffset = 10f;
        /// <summary>
        /// Added to every SortingGroup order inside the copy.
        /// </summary>
        [SerializeField] private int _hintSortingOrderOffset = 2000;

        private List<HintUsefulMove> _moves = new List<HintUsefulMove>();
        /// <summary>
        /// Index of the move the next ShowHint will show.
        /// </summary>
        private int _nextMove;
        /// <summary>
        /// Lets Clear raise the Clear text only once for each hint that was shown.
        /// </summary>
        private bool _isShown;
        private Coroutine _coHint;
        private GameObject _hintCards;
        private Tween _moveTween;

        public event Action<HintType, int, int> OnShowHintText;

        public void ShowHint(IDeckPlaceManager deckPlaceManager)
        {
            Hide();

            var moves = new List<HintUsefulMove>();
            for (int i = 0; i < deckPlaceManager.SpiderDeckPlaceControllers.Count; i++)
            {
                deckPlaceManager.SpiderDeckPlaceControllers[i].GetUsefulMoves(ref moves);
            }

            // The new list is compared with the previous one before it replaces it.
            if (!IsSameMoves(moves))
            {
                _nextMove = 0;
            }
            _moves = moves;

            _isShown = true;
            if (_moves.Count > 0)
            {
                HintUsefulMove move = _moves[_nextMove];
                RaiseShowHintText(HintType.Move, _nextMove + 1, _moves.Count);
                // With 3 moves, successive calls show 1/3, 2/3 and 3/3; then _nextMove wraps to 0
                // and the next call shows 1/3 again.
                _nextMove = (_nextMove + 1) % _moves.Count;
                _coHint = StartCoroutine(CoShowMove(move));
            }
            else
            {
                RaiseShowHintText(GetNoMovesHintType(deckPlaceManager), 0, 0);
                _coHint = StartCoroutine(CoWaitAndClear());
            }
        }

        public void AutoShow(IDeckPlaceManager deckPlaceManager)
        {
            ShowHint(deckPlaceManager);
        }

        public void Clear()
        {
            // Clearing when no hint is shown raises no text.
            if (_isShown)
            {
                Hide();
                RaiseShowHintText(HintType.Clear, 0, 0);
            }
        }

        public void ChangeScreenMode()
        {
            Clear();
        }

        /// <summary>
        /// An empty spider pile is checked first, so it wins over a full deal pile; NoUsefulMoves
        /// is returned only when neither is found.
        /// </summary>
        private HintType GetNoMovesHintType(IDeckPlaceManager deckPlaceManager)
        {
            for (int i = 0; i < deckPlaceManager.SpiderDeckPlaceControllers.Count; i++)
            {
                if (deckPlaceManager.SpiderDeckPlaceControllers[i].CurrCardCount == 0)
                {
                    return HintType.MoveToEmpty;
                }
            }

            for (int i = 0; i < deckPlaceManager.DealOneDeckPlaceControllers.Count; i++)
            {
                if (deckPlaceManager.DealOneDeckPlaceControllers[i].IsFull)
                {
                    return HintType.DealCard;
                }
            }

            return HintType.NoUsefulMoves;
        }

        /// <summary>
        /// The numbering goes on while the board offers the same moves: the same cards to the same
        /// piles, in the same order.
        /// </summary>
        private bool IsSameMoves(List<HintUsefulMove> moves)
        {
            if (moves.Count != _moves.Count)
            {
                return false;
            }

            for (int i = 0; i < moves.Count; i++)
            {
                if (moves[i].Target != _moves[i].Target || moves[i].Cards.Count != _moves[i].Cards.Count)
                {
                    return false;
                }

                for (int j = 0; j < moves[i].Cards.Count; j++)
                {
                    if (moves[i].Cards[j] != _moves[i].Cards[j])
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The base card's children chain holds the cards above it, so one copy of it carries the
        /// whole run. The copy takes no touches and draws above the board.
        /// </summary>
        private IEnumerator CoShowMove(HintUsefulMove move)
        {
            Transform baseCard = move.Cards[0].GetTransform();
            Vector3 startPos = baseCard.position;
            startPos.z -= _hintCardsZOffset;

            _hintCards = Instantiate(baseCard.gameObject, transform);
            _hintCards.name = "HintCards";
            _hintCards.transform.position = startPos;

            // Passing true also finds components on inactive children.
            BoxCollider2D[] colliders = _hintCards.GetComponentsInChildren<BoxCollider2D>(true);
            for (int i = 0; i < colliders.Length; i++)
            {
                colliders[i].enabled = false;
            }

            SortingGroup[] sortingGroups = _hintCards.GetComponentsInChildren<SortingGroup>(true);
            for (int i = 0; i < sortingGroups.Length; i++)
            {
                sortingGroups[i].sortingOrder += _hintSortingOrderOffset;
            }

            // Each card below the base is parented to the card beneath it, so giving every
            // non-root CardView a local y of -HintCardOffset spaces the copy as it is spaced in
            // the source pile; an offset of 0.3 puts each card 0.3 below its parent.
            CardView[] cardViews = _hintCards.GetComponentsInChildren<CardView>(true);
            for (int i = 0; i < cardViews.Length; i++)
            {
                Transform card = cardViews[i].transform;
                if (card != _hintCards.transform)
                {
                    Vector3 localPos = card.localPosition;
                    localPos.y = -move.HintCardOffset;
                    card.localPosition = localPos;
                }
            }

            Vector3 targetPos = move.Target.HintCardPos;
            targetPos.z = startPos.z;
            // The copy sits under Hint's transform, so the target's world position is turned into
            // a local one by subtracting Hint's position.
            _moveTween = _hintCards.transform.DOLocalMove(targetPos - transform.position, Constants.Animations.HintMoveCardsTime);

            // The wait starts together with the slide and does not wait for the slide to finish.
            yield return new WaitForSeconds(Constants.Animations.HintDuration);

            // Cleared first so that Hide does not try to stop the coroutine that is calling it.
            _coHint = null;
            Clear();
        }

        private IEnumerator CoWaitAndClear()
        {
            yield return new WaitForSeconds(Constants.Animations.HintDuration);

            _coHint = null;
            Clear();
        }

        private void Hide()
        {
            if (_coHint != null)
            {
                StopCoroutine(_coHint);
                _coHint = null;
            }

            if (_moveTween != null)
            {
                _moveTween.Kill();
                _moveTween = null;
            }

            if (_hintCards != null)
            {
                Destroy(_hintCards);
                _hintCards = null;
            }

            _isShown = false;
        }

        private void RaiseShowHintText(HintType hintType, int currMove, int moveCount)
        {
            if (OnShowHintText != null)
            {
                OnShowHintText(hintType, currMove, moveCount);
            }
        }
    }
}
