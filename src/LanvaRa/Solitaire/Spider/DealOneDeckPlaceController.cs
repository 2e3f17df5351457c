/*
 * Holds a stock packet that is filled by the opening deal. Clicking it, when the manager allows,
 * saves an undo state, deals one card from its top onto each tableau pile, and then turns up each
 * pile's top card. The collider is what makes the packet clickable: it is off after Init, during
 * the opening deal and after a click. It is turned on again by DealFinished, by Clear, or by an
 * undo that puts cards back. The manager's CanDeal is cleared while the animation runs and set
 * again when it ends.
 */
namespace LanvaRa.Solitaire.Spider
{
    using System.Collections;
    using System.Collections.Generic;
    using DarkTonic.MasterAudio;
    using UnityEngine;

    public class DealOneDeckPlaceController : DeckPlaceController
    {
        [SerializeField]
        BoxCollider2D _collider = null;

        IDeckPlaceManager _deckPlaceManager = null; 

        /// <summary>
        /// True while at least one card remains, not only when the packet is complete.
        /// </summary>
        public bool IsFull { get { return this._model.CardModels.Count > 0; } }

        public void Init(IDeckPlaceManager deckPlaceManager)
        {
            this._collider.enabled = false;
            this._deckPlaceManager = deckPlaceManager;
        }

        public void Deal(IDeckCardModel cardModel)
        {
            this._model.AddCard(cardModel);
        }

        public void DealStarted()
        {
            this._collider.enabled = false;
        }

        public void DealFinished()
        {
            this._collider.enabled = true;
        }

        protected override void DoAwake()
        {

        }

        /// <summary>
        /// 이전 상태로 돌리기위해 카드배치 상태를 복원합니다.
        /// Restore the state of card placement to return to the previous state.
        /// </summary>
        /// <param name="memorizer">cards</param>
        public override void RestoreState(CardMemorizer memorizer)
        {
            // Only restores that put cards back into this packet take this branch.
            if (memorizer.CardParams.Count > 0)
            {
                // An empty packet getting its cards back means a deal from it is being undone,
                // which costs UndoFromStockPenalty.
                if (!this.IsFull)
                {
                    this._deckPlaceManager.Score -= Constants.Solitaire.UndoFromStockPenalty;
                }
                this._collider.enabled = true;
                // Stops a deal still animating, so it cannot keep removing cards after the
                // restore.
                this.StopAllCoroutines();
                this._deckPlaceManager.CanDeal = true;
            }

            base.RestoreState(memorizer);
        }

        public override void CalcCardStates(bool cardRevealed = false)
        {
            for (int i = 0; i < this._model.CardModels.Count; i++)
            {
                this._model.CardModels[i].IsActive = false;
                this._model.CardModels[i].IsFaceDown = true;
            }

            // The base MoveComplete ignores its argument, so null is passed.
            this.MoveComplete(null);
        }

        public override void Click(IDeckCardModel cardModel)
        {
            // SaveStateForUndo runs before any card moves, so undo gets the piles as they were
            // before the deal.
            if (this._deckPlaceManager.CanDeal && this._deckPlaceManager.CanUnrestrictedDeal())
            {
                this._deckPlaceManager.SaveStateForUndo();
                this._deckPlaceManager.UndestrictibleEvent();
                this.StartCoroutine(this.Execute());
            }
        }

        public override void Clear()
        {
            base.Clear();
            this._collider.enabled = true;
        }

        IEnumerator Execute()
        {
            MasterAudio.PlaySoundAndForget("DealDeck");

            this._deckPlaceManager.CanDeal = false;
            // Dealing and clicks are blocked while cards move; the collider is not turned back on
            // in this coroutine.
            this._collider.enabled = false;
            for (int i = 0; i < this._deckPlaceManager.SpiderDeckPlaceControllers.Count; i++)
            {
                SpiderDeckPlaceController controller = this._deckPlaceManager.SpiderDeckPlaceControllers[i];

                IDeckCardModel cardModel = this._model.CardModels[this._model.CardModels.Count - 1];
                this._model.RemoveCard(cardModel, true);
                controller.Deal(cardModel);
                // The break comes before MoveComplete so an empty packet's top is never read; the
                // last card to leave skips the pause.
                if (this._model.CardModels.Count == 0) break;
                this.MoveComplete(this._model.CardModels[this._model.CardModels.Count - 1]);
                yield return new WaitForSeconds(Constants.Animations.DealOnePause);
            }

            yield return new WaitForSeconds(0.25f);
            MasterAudio.PlaySoundAndForget("CardOpen");
            for (int i = 0; i < this._deckPlaceManager.SpiderDeckPlaceControllers.Count; i++)
            {
                // Turns up each pile's new top card, then lays its cards out at once.
                this._deckPlaceManager.SpiderDeckPlaceControllers[i].CalcCardStates();
                this._deckPlaceManager.SpiderDeckPlaceControllers[i].RepositionNow();
            }

            yield return new WaitForSeconds(0.25f);
            this._deckPlaceManager.CanDeal = true;
        }
    }
}
