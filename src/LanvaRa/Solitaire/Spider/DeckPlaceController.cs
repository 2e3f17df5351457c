/*
 * Serves as the base for all card places. Awake builds the model bound to this controller, mounts
 * it on the view, and then calls the DoAwake hook. Touches are routed to Click with a null card.
 * Subclasses supply CalcCardStates for the face, active and dimming state of their cards, and
 * MoveComplete applies the visibility rule after cards move.
 */
namespace LanvaRa.Solitaire.Spider
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using UnityEngine;

    [RequireComponent(typeof(DeckPlaceView))]
    public abstract class DeckPlaceController : MonoBehaviour, IDeckPlaceController, ITouchInput
    {
        [SerializeField]
        protected DeckPlaceView _view = null;

        protected DeckPlaceModel _model;

        [SerializeField]
        protected bool _showOnlyUpperCard = false;

        private void Awake()
        {
            // The model must exist before any other call, since every other member reads it.
            this._model = new DeckPlaceModel(this);
            this._view.MountModel(this._model);
            this.DoAwake();
        }

        public void ShowDimChanged(bool isOn)
        {
            this._model.ShowDimChanged(isOn);
        }

        public void RepositionNow()
        {
            this._model.Reposition();
        }

        public Vector3 GetPosition()
        {
            return this.transform.position;
        }

        /// <summary>
        /// Virtual so subclasses can adjust score or flags before the base restore runs.
        /// </summary>
        public virtual void RestoreState(CardMemorizer memorizer)
        {
            this._model.RestoreState(memorizer);
        }

        public ReadOnlyCollection<IDeckCardModel> GetCards()
		{
            return this._model.CardModels;
        }

        /// <summary>
        /// By default a place accepts no cards.
        /// </summary>
        public virtual bool CheckCanAddCards(List<IDeckCardModel> cardModels)
        {
            return false;
        }

        public virtual void Click(IDeckCardModel cardModel)
        {

        }

        /// <summary>
        /// With _showOnlyUpperCard, counts cards from the bottom whose local x and y are both zero,
        /// stopping at the first offset card. hideCnt starts at -1 so the last card of that stacked
        /// run stays visible. Example: positions (0,0), (0,0), (0,0), (0,0.3) give hideCnt 2, so
        /// cards 0 and 1 are hidden and cards 2 and 3 are shown. Without the flag, every card is
        /// shown.
        /// </summary>
        public virtual void MoveComplete(IDeckCardModel element)
        {
            if (this._showOnlyUpperCard)
            {
                int hideCnt = -1;
                for (int i = 0; i < this._model.CardModels.Count; i++)
                {
                    IDeckCardModel cardModel = this._model.CardModels[i];
                    Vector3 localPosition = cardModel.GetTransform().localPosition;
                    if (localPosition.x == 0 && localPosition.y == 0)
                    {
                        hideCnt++;
                    }
                    else
                    {
                        break;
                    }
                }

                for (int i = 0; i < this._model.CardModels.Count; i++)
                {
                    IDeckCardModel cardModel = this._model.CardModels[i];
                    if (i < hideCnt)
                    {
                        cardModel.IsVisible = false;
                    }
                    else
                    {
                        cardModel.IsVisible = true;
                    }
                }
            }
            else
            {
                for (int i = 0; i < this._model.CardModels.Count; i++)
                {
                    IDeckCardModel cardModel = this._model.CardModels[i];
                    cardModel.IsVisible = true;
                }
            }
        }

        public virtual void Clear()
        {
            // The model is cleared first, then running animations are stopped.
            this._model.Clear();
            this.StopAllCoroutines();
        }

        public virtual void SaveStatesForUndo()
        {

        }

        public void OnTouchDown(Vector3 pos)
        {
            // A touch on the place passes null; SpiderDeckPlaceController reads null as a request
            // to change the card offset.
            this.Click(null);
        }

        public void OnTouchDrag(Vector3 offset)
        {
        }

        public void OnTouchUp(Vector3 pos, Vector3 offset)
        {
        }

        public abstract void CalcCardStates(bool cardRevealed = false);

        protected virtual void DoAwake() { }
    }
}
