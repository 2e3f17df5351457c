/*
 * Builds the stock for a new Spider game and animates the opening deal. LoadCards turns the
 * manager's stored card order into card models on the given views and stacks them at this place.
 * Deal then starts the Execute coroutine, which fills every tableau pile up to its start count,
 * turns up the top cards, splits the remaining cards into the deal-one packets, and finally
 * enables those packets and sets the game to Playing. Cards are always taken from the end of this
 * place's model list, so the last entry of PreviousDealCardsOrder is dealt first.
 */
namespace LanvaRa.Solitaire.Spider
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using DarkTonic.MasterAudio;
    using UnityEngine;

    public class DealDeckPlaceController : DeckPlaceController
    {
        /// <summary>
        /// Pause in seconds after the packets are disabled and before the first card leaves the
        /// stock.
        /// </summary>
        [SerializeField]
        private float _timeForWaitDistribution = 1.0f;
        /// <summary>
        /// Delay after each single card moves, both while filling the piles and while filling the
        /// packets.
        /// </summary>
        [SerializeField]
        private float _timeBetweenDistribution = 0.02f;
        /// <summary>
        /// Used in two halves: one before the top cards are turned, one before the packets are
        /// filled.
        /// </summary>
        [SerializeField]
        private float _timeWaitAfterDistribution = 0.8f;
        /// <summary>
        /// Pause after each packet is filled and before its cards are set face down.
        /// </summary>
        [SerializeField]
        private float _timeWaitBetweenDealOne = 0.3f;

        /// <summary>
        /// Expects at least one entry in PreviousDealCardsOrder, because the last built model is
        /// read at the end. It also needs at least as many views in allCards as there are entries;
        /// views are used in order, one per entry, and each starts at this place's position.
        /// </summary>
        public void LoadCards(IDeckPlaceManager deckPlaceManager, ReadOnlyCollection<CardView> allCards)
        {
            List<IDeckCardModel> cards = new List<IDeckCardModel>();
            int currAllCardIndex = 0;
            for (int i = 0; i < deckPlaceManager.PreviousDealCardsOrder.Count; i++)
            {
                int cardIndex = deckPlaceManager.PreviousDealCardsOrder[i];
                // The index is remapped before the model is built, so with fewer suits the same
                // order yields only the suits that mode allows.
                ChangeIndexWithSuitCount(deckPlaceManager, ref cardIndex);
                var cardModel = new CardModel(cardIndex, true, deckPlaceManager.IsShowDimming);
                var cardView = allCards[currAllCardIndex];
                currAllCardIndex++;
                cardView.transform.position = this.transform.position;
                cardView.MountModel(cardModel);
                cards.Add(cardModel);
            }

            this._model.AddCards(cards);
            // Applies the base visibility rule to the newly stacked cards.
            this.MoveComplete(cards[cards.Count - 1]);
        }

        public void Deal(IDeckPlaceManager deckPlaceManager)
        {
            // Restarting stops any deal still running, so two deals never take cards from the
            // stock at once.
            StopAllCoroutines();
            this.StartCoroutine(this.Execute(deckPlaceManager));
        }

        /// <summary>
        /// The index encodes suit * 13 + rank. OneSuit keeps the rank and forces suit number 3: for
        /// 20, 20 - 13 = 7, then 7 + 39 = 46. TwoSuit folds Diamonds into Hearts and Clubs into
        /// Spades and keeps the rank. FourSuit leaves the index unchanged.
        /// </summary>
        private void ChangeIndexWithSuitCount(IDeckPlaceManager deckPlaceManager, ref int index)
        {
            switch (deckPlaceManager.SuitCountMode)
            {
                case SuitCountMode.OneSuit:
                    index = index - (index / 13) * 13;
                    index = index + 13 * 3;
                    break;

                case SuitCountMode.TwoSuit:
                    var suit = (CardSuit)(index / 13);
                    var rank = (CardRank)(index % 13);
                    if (suit == CardSuit.Diamonds) suit = CardSuit.Hearts;
                    if (suit == CardSuit.Clubs) suit = CardSuit.Spades;

                    index = (int)suit * 13 + (int)rank;
                    break;

                case SuitCountMode.FourSuit:
                    break;
            }
        }

        private IEnumerator Execute(IDeckPlaceManager deckPlaceManager)
        {
            // 1. deal one deck place control setting
            for (int j = deckPlaceManager.DealOneDeckPlaceControllers.Count - 1; j >= 0; j--)
            {
                // DealStarted turns off each packet's collider, so no packet can be clicked during
                // the deal.
                deckPlaceManager.DealOneDeckPlaceControllers[j].DealStarted();
            }

            yield return new WaitForSeconds(this._timeForWaitDistribution);

            // 2. cards deal
            bool havePlaces = true;
            // Each pass gives at most one card to every pile still below its StartCardCount. The
            // loop ends after a pass in which no pile took a card, so piles with larger start
            // counts keep receiving cards in later passes.
            while (havePlaces)
            {
                havePlaces = false;
                for (int i = 0; i < deckPlaceManager.SpiderDeckPlaceControllers.Count; i++)
                {
                    SpiderDeckPlaceController controller = deckPlaceManager.SpiderDeckPlaceControllers[i];
                    if (controller.CurrCardCount < controller.StartCardCount)
                    {
                        // Sound plays only for piles at index 0, 4, 8 and so on.
                        if(i % 4 == 0) MasterAudio.PlaySoundAndForget("DealCard");
                        havePlaces = true;

                        IDeckCardModel card = this._model.CardModels[this._model.CardModels.Count - 1];
                        this._model.RemoveCard(card, true);
                        controller.Deal(card);
                        // After a card leaves, the stock's new top card gets the visibility
                        // update.
                        this.MoveComplete(this._model.CardModels[this._model.CardModels.Count - 1]);
                        yield return new WaitForSeconds(this._timeBetweenDistribution);
                    }

                    // Ends the pass once the stock is empty.
                    if (this._model.CardModels.Count == 0) break;
                }
            }

            // 3. cards elements turn
            yield return new WaitForSeconds(this._timeWaitAfterDistribution / 2f);
            MasterAudio.PlaySoundAndForget("CardOpen");
            for (int i = 0; i < deckPlaceManager.SpiderDeckPlaceControllers.Count; i++)
            {
                // CalcCardStates turns each pile's top card face up and works out its active run.
                deckPlaceManager.SpiderDeckPlaceControllers[i].CalcCardStates();
            }

            // 4. cards element deal
            yield return new WaitForSeconds(this._timeWaitAfterDistribution / 2f);
            // Packets are filled from last to first, and each gets one card per tableau pile; with
            // 10 piles, for example, each packet gets 10 cards.
            for (int j = deckPlaceManager.DealOneDeckPlaceControllers.Count - 1; j >= 0; j--)
            {
                MasterAudio.PlaySoundAndForget("FillDeck");

                for (int i = 0; i < deckPlaceManager.SpiderDeckPlaceControllers.Count; i++)
                {
                    IDeckCardModel card = this._model.CardModels[this._model.CardModels.Count - 1];
                    this._model.RemoveCard(card, true);
                    deckPlaceManager.DealOneDeckPlaceControllers[j].Deal(card);
                    // The break comes before MoveComplete, so the top of an empty stock is never
                    // read.
                    if (this._model.CardModels.Count == 0) break;

                    this.MoveComplete(this._model.CardModels[this._model.CardModels.Count - 1]);
                    yield return new WaitForSeconds(this._timeBetweenDistribution);
                }

                yield return new WaitForSeconds(this._timeWaitBetweenDealOne);
                // Sets the packet's cards face down and inactive, then updates their visibility.
                deckPlaceManager.DealOneDeckPlaceControllers[j].CalcCardStates();
                if (this._model.CardModels.Count == 0) break;
            }

            // 5. cards element setting
            for (int j = deckPlaceManager.DealOneDeckPlaceControllers.Count - 1; j >= 0; j--)
            {
                // DealFinished turns each packet's collider back on so it can be clicked.
                deckPlaceManager.DealOneDeckPlaceControllers[j].DealFinished();
            }

            // Dealing from the packets and play begin only after the whole sequence has finished.
            deckPlaceManager.CanDeal = true;
            deckPlaceManager.State = GameState.Playing;
        }

        public override void CalcCardStates(bool cardRevealed = false)
        {
            // Stock cards are always kept inactive and face down.
            for (int i = 0; i < this._model.CardModels.Count; i++)
            {
                this._model.CardModels[i].IsActive = false;
                this._model.CardModels[i].IsFaceDown = true;
            }
        }
    }
}
