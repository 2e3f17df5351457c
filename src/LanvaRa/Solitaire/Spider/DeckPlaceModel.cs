/*
 * Holds the ordered cards of one place and relays between the card models and that place's
 * controller. Adding a card subscribes to its drop, click, move-complete and state events, and
 * removing one unsubscribes. A drop onto another place takes the dropped card and every card after
 * it, asks the target whether it accepts them, and on success saves undo state, moves them and
 * recalculates card states on both places. Layout is left to OnReposition listeners, which are
 * raised after each change.
 */
namespace LanvaRa.Solitaire.Spider
{
    using DarkTonic.MasterAudio;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using UnityEngine;

    public class DeckPlaceModel
    {
        private IDeckPlaceController _controller;
        private List<IDeckCardModel> _cardModels = new List<IDeckCardModel>();
        private Vector3 _hintCardPos;

        public DeckPlaceModel(IDeckPlaceController controller)
        {
            _controller = controller;
        }

        public event Action OnReposition;

        public event Action OnCardStateChanged;

        public ReadOnlyCollection<IDeckCardModel> CardModels
        {
            get
            {
                return _cardModels.AsReadOnly();
            }
        }

        /// <summary>
        /// Stored relative to the controller and returned in world terms by adding the controller's
        /// position.
        /// </summary>
        public Vector3 HintCardPos
        {
            get
            {
                return _controller.GetPosition() + _hintCardPos;
            }
            set
            {
                _hintCardPos = value;
            }
        }
        public float HintCardOffset
        {
            get;
            set;
        }

        public bool CheckCanAddCards(List<IDeckCardModel> cardModels)
        {
            return _controller.CheckCanAddCards(cardModels);
        }

        /// <summary>
        /// Subscribes all the cards before a single reposition, then recalculates states passing
        /// false, whereas OnDrop passes true for the place the cards left.
        /// </summary>
        public void AddCards(List<IDeckCardModel> cardModels)
        {
            for (int i = 0; i < cardModels.Count; i++)
            {
                AddCardModel(cardModels[i]);
            }

            Reposition();
            _controller.CalcCardStates(false);
        }

        public void AddCard(IDeckCardModel cardModel)
        {
            AddCardModel(cardModel);

            Reposition();
        }

        public void RemoveCard(IDeckCardModel cardModel, bool needReposition = true)
        {
            RemoveCardModel(cardModel);

            if (needReposition)
            {
                Reposition();
            }
        }

        /// <summary>
        /// Each card's Clear is called before the list itself is emptied.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < _cardModels.Count; i++)
            {
                _cardModels[i].Clear();
            }

            _cardModels.Clear();
        }

        public void Shake(IDeckCardModel cardModel)
        {
            cardModel.Shake();
        }

        public void TapToMove(DeckPlaceModel deckPlaceModel, IDeckCardModel cardModel)
        {
            OnDrop(deckPlaceModel, cardModel);
        }
        /// <summary>
        /// Removes every current card, then re-adds the memorised ones in their saved order,
        /// restoring each card's own parameters first.
        /// </summary>
        public void RestoreState(CardMemorizer memorizer)
        {
            RemoveCards(_cardModels);

            for (int i = 0; i < memorizer.CardParams.Count; i++)
            {
                CardParams cardParams = memorizer.CardParams[i];
                cardParams.CardModel.Restore(cardParams);
                AddCardModel(cardParams.CardModel);
            }
            _controller.CalcCardStates(false);

            Reposition();
        }

        public void Reposition()
        {
            if (OnReposition != null)
            {
                OnReposition();
            }
        }

        public void ShowDimChanged(bool isOn)
        {
            for (int i = 0; i < _cardModels.Count; i++)
            {
                _cardModels[i].IsShowDimming = isOn;
            }
        }

        /// <summary>
        /// Walks backwards because each removal shrinks the list. RestoreState passes the model's
        /// own list, and a forward walk would skip every other card.
        /// </summary>
        private void RemoveCards(List<IDeckCardModel> cardModels)
        {
            for (int i = cardModels.Count - 1; i >= 0; i--)
            {
                RemoveCardModel(cardModels[i]);
            }
        }

        private void AddCardModel(IDeckCardModel cardModel)
        {
            cardModel.OnDrop += OnDrop;
            cardModel.OnClick += OnClick;
            cardModel.OnMoveComplete += OnMoveComplete;
            cardModel.OnCardStateChanged += CardStateChanged;
            _cardModels.Add(cardModel);
        }

        private void RemoveCardModel(IDeckCardModel cardModel)
        {
            cardModel.OnDrop -= OnDrop;
            cardModel.OnClick -= OnClick;
            cardModel.OnMoveComplete -= OnMoveComplete;
            cardModel.OnCardStateChanged -= CardStateChanged;
            _cardModels.Remove(cardModel);
        }

        /// <summary>
        /// A refused drop still plays the move sound, recalculates this place's states and
        /// repositions, which snaps the cards back.
        /// </summary>
        private void OnDrop(DeckPlaceModel deckPlaceModel, IDeckCardModel cardModel)
        {
            if (deckPlaceModel == null || deckPlaceModel == this)
            {
                Reposition();
                return;
            }

            MasterAudio.PlaySoundAndForget("CardMove");

            List<IDeckCardModel> cardModels = GetListFrom(cardModel);

            if (deckPlaceModel.CheckCanAddCards(cardModels))
            {
                // Only a legal drop creates an undo entry and counts a move.
                _controller.SaveStatesForUndo();
                RemoveCards(cardModels);
                deckPlaceModel.AddCards(cardModels);
            }

            _controller.CalcCardStates(true);
            Reposition();
        }


        private void OnClick(IDeckCardModel cardModel)
        {
            _controller.Click(cardModel);
        }

        private void OnMoveComplete(IDeckCardModel cardModel)
        {
            _controller.MoveComplete(cardModel);
        }

        /// <summary>
        /// Returns the card and every card after it in list order. For a list A, B, C, D and card B
        /// this is B, C, D, and a card not in the list gives an empty list.
        /// </summary>
        private List<IDeckCardModel> GetListFrom(IDeckCardModel cardModel)
        {
            List<IDeckCardModel> cardModels = new List<IDeckCardModel>();

            bool isFound = false;

            for (int i = 0; i < _cardModels.Count; i++)
            {
                if (_cardModels[i] == cardModel)
                {
                    isFound = true;
                }

                if (isFound)
                {
                    cardModels.Add(_cardModels[i]);
                }
            }

            return cardModels;
        }

        private void CardStateChanged()
        {
            if (OnCardStateChanged != null)
            {
                OnCardStateChanged();
            }
        }
    }
}
