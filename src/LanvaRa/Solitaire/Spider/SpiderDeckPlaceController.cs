/*
 * Manages one tableau pile of Spider. CalcCardStates runs after cards change: it turns up the top
 * card, marks the same-suit descending run under it as active, and dims the face-up cards below
 * that run. It then checks whether the cards from the top run from Ace up to King; if they do, it
 * adds score and starts CoMoveWinCards, which moves them one by one to the foundation and
 * recalculates. Click picks a target pile for a tapped card: same suit first, then any suit, then
 * an empty pile. GetUsefulMoves builds hints from the same acceptance test. While the win move
 * runs, _coMoveWinCards is set and CheckCanAddCard refuses every card.
 */
namespace LanvaRa.Solitaire.Spider
{
    using System.Collections;
    using System.Collections.Generic;
    using DarkTonic.MasterAudio;
    using UnityEngine;

    public class SpiderDeckPlaceController : DeckPlaceController
    {
        /// <summary>
        /// Number of cards the opening deal puts on this pile.
        /// </summary>
        [SerializeField]
        private int _startCardCount = 5;

        private IDeckPlaceManager _deckPlaceManager = null;

        /// <summary>
        /// Set while the win-move coroutine runs; a non-null value makes CheckCanAddCard refuse all
        /// cards.
        /// </summary>
        private Coroutine _coMoveWinCards = null;

        /// <summary>
        /// 最初の配置枚数
        /// </summary>
        public int StartCardCount { get { return this._startCardCount; } }

        /// <summary>
        /// 現在の配置枚数
        /// </summary>
        public int CurrCardCount { get { return this._model.CardModels.Count; } }

        /// <summary>
        /// アクティブなカードの枚数
        /// </summary>
        public int ActiveCardCount { get; private set; }

        public void Init(IDeckPlaceManager deckPlaceManager)
        {
            this._deckPlaceManager = deckPlaceManager;
        }

        public void Deal(IDeckCardModel cardModel)
        {
            this._model.AddCard(cardModel);
        }

        /// <summary>
        /// Only this pile's movable run is offered. Its first card is matched against the top of
        /// every other non-empty pile, with suit ignored, so empty piles never produce a hint.
        /// </summary>
        public void GetUsefulMoves(ref List<HintUsefulMove> usefulMoves)
        {
            if (CurrCardCount > 0)
            {
                List<IDeckCardModel> movableCards = GetMovableCards();
                for (int i = 0; i < _deckPlaceManager.SpiderDeckPlaceControllers.Count; i++)
                {
                    if (this._deckPlaceManager.SpiderDeckPlaceControllers[i] != this && this._deckPlaceManager.SpiderDeckPlaceControllers[i].CurrCardCount != 0)
                    {
                        if (this._deckPlaceManager.SpiderDeckPlaceControllers[i].CheckCanAddCard(movableCards[0]))
                        {
                            // Each hint holds the whole run, the target pile's model and this
                            // pile's hint offset.
                            var move = new HintUsefulMove(movableCards.AsReadOnly(), this._deckPlaceManager.SpiderDeckPlaceControllers[i]._model, this._model.HintCardOffset);
                            usefulMoves.Add(move);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 이전 상태로 돌리기위해 카드배치 상태를 복원합니다.
        /// Restore the state of card placement to return to the previous state.
        /// </summary>
        /// <param name="memorizer">cards</param>
        public override void RestoreState(CardMemorizer memorizer)
        {
            // Restoring resets the win-move state, so a restore during that animation leaves
            // dealing and adding unblocked.
            this.StopAllCoroutines();
            this._deckPlaceManager.CanDeal = true;
            this._coMoveWinCards = null;

            for (int i = 0; i < memorizer.CardParams.Count; i++)
            {
                CardParams param = memorizer.CardParams[i];
                // A card that was face down in the saved state but is face up now was revealed
                // after the save, so its reveal score is taken back.
                if (param.IsFaceDown && !param.CardModel.IsFaceDown)
                {
                    this._deckPlaceManager.Score -= Constants.Solitaire.CardRevealed;
                }
            }

            base.RestoreState(memorizer);
        }

        public override void Click(IDeckCardModel cardModel)
        {
            // Null comes from a touch on the place itself, not on a card.
            if (cardModel == null)
            {
                // change card direction
                this._view.ChangeCardOffset();
            }
            else
            {
                SpiderDeckPlaceController placeController = null;

                // if can add card then card move
                placeController = FindNearestController(cardModel, true);

                // if can't add card and there is not empty place controller
                if (placeController == null)
                {
                    // With no same-suit target, any pile whose top is one rank higher is tried,
                    // and after that an empty pile.
                    placeController = this.FindNearestController(cardModel, false);

                    if (placeController == null)
                    {
                        placeController = this.FindNearestEmptyController(cardModel);
                    }
                }

                // success tap to move
                if (placeController != null)
                {
                    TapToMove(cardModel, placeController);
                }
                // fail tap to move
                else
                {
                    // Shake signals that no pile accepts the card.
                    this._model.Shake(cardModel);
                }
            }
        }

        public override bool CheckCanAddCards(List<IDeckCardModel> cardModels)
        {
            // Only the first card of the list is tested, and suit is not required.
            return this.CheckCanAddCard(cardModels[0], false);
        }

        /// <summary>
        /// Collects the run from the top card downward. Each next card must be face up, not dimmed,
        /// of the top card's suit and one rank higher. Example: 9♠, 8♠, 7♠ with 7♠ on top gives
        /// [9♠, 8♠, 7♠] after inversion. The top card is read, so the pile must not be empty.
        /// </summary>
        private List<IDeckCardModel> GetMovableCards()
        {
            var cardModels = new List<IDeckCardModel>();
            cardModels.Add(this._model.CardModels[this._model.CardModels.Count - 1]);
            CardRank preRank = cardModels[0].Rank;
            CardSuit preSuit = cardModels[0].Suit;

            if (this._model.CardModels.Count > 1)
            {
                for (int i = this._model.CardModels.Count - 2; i >= 0; i--)
                {
                    IDeckCardModel cardModel = this._model.CardModels[i];
                    preRank = (CardRank)((int)preRank + 1);
                    if (cardModel.IsDimming || cardModel.IsFaceDown || cardModel.Rank != preRank || cardModel.Suit != preSuit) break;
                    cardModels.Add(cardModel);
                }
            }

            // Inverted so the list runs from the deepest card to the top card, matching pile
            // order.
            cardModels = this.InvertList(cardModels);

            return cardModels;
        }

        /// <summary>
        /// Returns null for a null or empty list; otherwise returns a reversed copy.
        /// </summary>
        private List<T> InvertList<T>(List<T> list)
        {
            List<T> invertList = null;
            if (list != null && list.Count > 0)
            {
                invertList = new List<T>(list.Count);
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    invertList.Add(list[i]);
                }
            }

            return invertList;
        }

        /// <summary>
        /// Among the other non-empty piles that accept the card, picks the one with the most active
        /// cards; equal counts go to the pile nearest by index. Example: from pile 3, candidates at
        /// 1 and 6 with 2 active each give pile 1, since distance 2 beats 3; a candidate at 7 with
        /// 4 active would win over both. Returns null when no pile accepts.
        /// </summary>
        SpiderDeckPlaceController FindNearestController(IDeckCardModel cardModel, bool checkSuit = false)
        {
            SpiderDeckPlaceController result = null;

            int resultActiveCardCount = 0;
            int resultControllerDeltaIndex = int.MaxValue;

            int currIndex = this._deckPlaceManager.SpiderDeckPlaceControllers.IndexOf(this);
            for (int i = 0; i < this._deckPlaceManager.SpiderDeckPlaceControllers.Count; i++)
            {
                if (this._deckPlaceManager.SpiderDeckPlaceControllers[i] != this && this._deckPlaceManager.SpiderDeckPlaceControllers[i].CurrCardCount != 0)
                {
                    if (this._deckPlaceManager.SpiderDeckPlaceControllers[i].CheckCanAddCard(cardModel, checkSuit))
                    {
                        // Because the count starts at 0, a candidate with 0 active cards can only
                        // be taken through the tie branch.
                        if (resultActiveCardCount < this._deckPlaceManager.SpiderDeckPlaceControllers[i].ActiveCardCount)
                        {
                            resultControllerDeltaIndex = Mathf.Abs(currIndex - i);
                            resultActiveCardCount = this._deckPlaceManager.SpiderDeckPlaceControllers[i].ActiveCardCount;
                            result = this._deckPlaceManager.SpiderDeckPlaceControllers[i];
                        }
                        else if (this._deckPlaceManager.SpiderDeckPlaceControllers[i].CurrCardCount != 0 && resultActiveCardCount == this._deckPlaceManager.SpiderDeckPlaceControllers[i].ActiveCardCount && Mathf.Abs(currIndex - i) < resultControllerDeltaIndex)
                        {
                            resultControllerDeltaIndex = Mathf.Abs(currIndex - i);
                            resultActiveCardCount = this._deckPlaceManager.SpiderDeckPlaceControllers[i].ActiveCardCount;
                            result = this._deckPlaceManager.SpiderDeckPlaceControllers[i];
                        }
                    }
                }
            }

            return result;
        }

        SpiderDeckPlaceController FindNearestEmptyController(IDeckCardModel cardModel)
        {
            SpiderDeckPlaceController result = null;

            int resultControllerDeltaIndex = int.MaxValue;

            int currIndex = this._deckPlaceManager.SpiderDeckPlaceControllers.IndexOf(this);
            int cardIndex = this._model.CardModels.IndexOf(cardModel);
            for (int i = 0; i < this._deckPlaceManager.SpiderDeckPlaceControllers.Count; i++)
            {
                // cardIndex != 0 keeps a run that already starts at the bottom of this pile from
                // moving to another empty pile. Among empty piles, the one nearest by index wins.
                if (this._deckPlaceManager.SpiderDeckPlaceControllers[i] != this && this._deckPlaceManager.SpiderDeckPlaceControllers[i].CheckCanAddCard(cardModel) &&
                    cardIndex != 0 && this._deckPlaceManager.SpiderDeckPlaceControllers[i].CurrCardCount == 0 && Mathf.Abs(currIndex - i) < resultControllerDeltaIndex)
                {
                    resultControllerDeltaIndex = Mathf.Abs(currIndex - i);
                    result = this._deckPlaceManager.SpiderDeckPlaceControllers[i];
                }
            }

            return result;
        }

        /// <summary>
        /// When the pile is empty, rank defaults to CardRank.Count and suit to Clubs;
        /// CalcCardStates treats Count as "no card above" in its rank test.
        /// </summary>
        private void SetLastCard(out CardRank rank, out CardSuit suit, bool cardRevealed)
        {
            rank = CardRank.Count;
            suit = CardSuit.Clubs;

            if (this._model.CardModels.Count > 0)
            {
                IDeckCardModel lastModel = this._model.CardModels[this._model.CardModels.Count - 1];
                lastModel.IsActive = true;
                lastModel.IsDimming = false;

                // Reveal score is given only when requested and only if the card really was face
                // down.
                if (cardRevealed && lastModel.IsFaceDown)
				{
                    this._deckPlaceManager.Score += Constants.Solitaire.CardRevealed;
                }

                lastModel.IsFaceDown = false;
                rank = lastModel.Rank;
                suit = lastModel.Suit;
            }
        }

        public override void CalcCardStates(bool cardRevealed = false)
        {
            CardRank preRank;
            CardSuit suit;

            this.SetLastCard(out preRank, out suit, cardRevealed);

            this.ActiveCardCount = 0;
            if (this._model.CardModels.Count > 0)
            {
                this.ActiveCardCount = 1;
                bool hideFirstCard = false;
                // Walks from the card below the top down to the bottom. A face-up card stays
                // active while no break has been seen, its rank is one above the card above it,
                // and its suit matches the top card. The first failure dims that card and every
                // face-up card below it, while face-down cards are inactive and not dimmed.
                // Example, bottom to top: face-down, 5♥, 9♠, 8♠, 7♠ gives three active cards and a
                // dimmed 5♥.
                for (int i = this._model.CardModels.Count - 2; i >= 0; i--)
                {
                    IDeckCardModel cardModel = this._model.CardModels[i];
                    if (!cardModel.IsFaceDown)
                    {
                        if (!hideFirstCard && (preRank == CardRank.Count || (int)cardModel.Rank - 1 == (int)preRank) && cardModel.Suit == suit)
                        {
                            cardModel.IsDimming = false;
                            cardModel.IsActive = true;
                            this.ActiveCardCount++;
                        }
                        else
                        {
                            cardModel.IsDimming = true;
                            cardModel.IsActive = false;
                            hideFirstCard = true;
                        }
                    }
                    else
                    {
                        cardModel.IsActive = false;
                        cardModel.IsDimming = false;
                    }
                    // preRank follows every card, face-down ones included.
                    preRank = cardModel.Rank;
                }
            }

            // win check, should be last code in this method
            List<IDeckCardModel> winCards;
            // Kept last because the coroutine it starts removes cards and calls this method again.
            if (this.CheckWinCards(out winCards))
            {
                this._deckPlaceManager.Score += Constants.Solitaire.FoundationCompleted;
                this._coMoveWinCards = this.StartCoroutine(this.CoMoveWinCards(winCards));
            }
        }

        IEnumerator CoMoveWinCards(List<IDeckCardModel> winCardsList)
        {
            this._deckPlaceManager.UndestrictibleEvent();

            // Dealing stays blocked until the cards have left and the pile has been recalculated.
            this._deckPlaceManager.CanDeal = false;
            yield return new WaitForSeconds(0.25f);
            for (int i = 0; i < winCardsList.Count; i++)
            {
                winCardsList[i].IsActive = false;
            }

            WinDeckPlaceController controller = null;
            for (int i = 0; i < winCardsList.Count; i++)
            {
                MasterAudio.PlaySoundAndForget("MoveFoundation");
                IDeckCardModel cardModel = winCardsList[i];

                // Only the last removal repositions the pile, so the remaining cards do not shift
                // between single moves.
                bool isNeedReposition = i == winCardsList.Count - 1;
                this._model.RemoveCard(cardModel, isNeedReposition);

                // The controller returned for the previous card is passed back in for the next
                // one.
                controller = this._deckPlaceManager.WinDeckPlaceManager.Deal(cardModel, controller);
                yield return new WaitForSeconds(Constants.Animations.WinMovePause);
            }

            // Passing true awards the reveal score if the new top card was face down; this may
            // start another win move.
            this.CalcCardStates(true);

            // After the final run is complete, dealing stays off.
            if (!this._deckPlaceManager.WinDeckPlaceManager.IsWin)
            {
                this._deckPlaceManager.CanDeal = true;
            }

            _coMoveWinCards = null;
        }

        public override void Clear()
        {
            base.Clear();

            // base.Clear already stops all coroutines; this resets the handle so cards are not
            // refused afterwards.
            if (this._coMoveWinCards != null)
            {
                this.StopCoroutine(this._coMoveWinCards);
                this._coMoveWinCards = null;
            }
        }

        public override void SaveStatesForUndo()
        {
            this._deckPlaceManager.SaveStateForUndo();
        }

        /// <summary>
        /// An empty pile accepts any card. Otherwise the top card must be exactly one rank higher,
        /// and with checkSuit it must also be the same suit. Example: a top 8♠ accepts 7♥ without
        /// checkSuit but only 7♠ with it. Every card is refused while the win move runs.
        /// </summary>
        bool CheckCanAddCard(IDeckCardModel cardModel, bool checkSuit = false)
        {
            IDeckCardModel lastCardModel = null;

            if (this._model.CardModels.Count > 0)
            {
                lastCardModel = this._model.CardModels[this._model.CardModels.Count - 1];
            }

            bool result = false;
            // if anim playing block add card
            if (this._coMoveWinCards == null)
            {
                if (lastCardModel == null || ((int)lastCardModel.Rank - 1 == (int)cardModel.Rank) && (!checkSuit || (checkSuit && lastCardModel.Suit == cardModel.Suit)))
                {
                    result = true;
                }
            }
            return result;
        }

        void TapToMove(IDeckCardModel cardModel, SpiderDeckPlaceController spiderDeckPlaceController)
        {
            this._model.TapToMove(spiderDeckPlaceController._model, cardModel);
        }

        /// <summary>
        /// Reads from the top down, expecting an Ace and then each next rank up; the result becomes
        /// true once a King completes the run. The list is filled top first, Ace first, and may
        /// hold a partial run when the result is false.
        /// </summary>
        bool CheckWinCards(out List<IDeckCardModel> winCardsList)
        {
            CardRank preRank = CardRank.Ace;
            bool result = false;
            winCardsList = new List<IDeckCardModel>();
            for (int i = this._model.CardModels.Count - 1; i >= 0; i--)
            {
                IDeckCardModel cardModel = this._model.CardModels[i];
                if (cardModel.IsDimming || cardModel.IsFaceDown || cardModel.Rank != preRank)
                    break;

                winCardsList.Add(cardModel);
                if (preRank == CardRank.King)
                {
                    result = true;
                }
                preRank = (CardRank)((int)preRank + 1);
            }

            return result;
        }
    }
}
