/*
 * Manages a foundation place that takes completed runs from tableau piles through Deal and keeps
 * its cards face up, inactive and undimmed. On undo, if the place is emptied again, it takes back
 * the FoundationCompleted score and raises OnRestoreWinDeckPlace.
 */
namespace LanvaRa.Solitaire.Spider
{
    using System;

    public class WinDeckPlaceController : DeckPlaceController
    {
        private IDeckPlaceManager _deckPlaceManager;

        public int CurrCardCount { get { return this._model.CardModels.Count; } }

        public event Action OnRestoreWinDeckPlace;

        public void Init(IDeckPlaceManager deckPlaceManager)
        {
            this._deckPlaceManager = deckPlaceManager;
        }

        public void Deal(IDeckCardModel cardModel)
        {
            this._model.AddCard(cardModel);
        }

        public override void RestoreState(CardMemorizer memorizer)
        {
            // A saved empty state while the place now holds cards means the run's move is being
            // undone.
            if (memorizer.CardParams.Count == 0 && this.CurrCardCount > 0)
            {
                this._deckPlaceManager.Score -= Constants.Solitaire.FoundationCompleted;
                if (OnRestoreWinDeckPlace != null) OnRestoreWinDeckPlace.Invoke();
            }
            base.RestoreState(memorizer);
        }

        public override void CalcCardStates(bool cardRevealed)
        {
            for (int i = 0; i < this._model.CardModels.Count; i++)
            {
                this._model.CardModels[i].IsActive = false;
                this._model.CardModels[i].IsFaceDown = false;
                this._model.CardModels[i].IsDimming = false;
            }

            // The base MoveComplete ignores its argument, so null is passed.
            this.MoveComplete(null);
        }
    }
}
