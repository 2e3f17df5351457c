/*
 * Card contract as deck places use it: events report drops, clicks, finished moves and state
 * changes, while settable flags, sorting order and positioning methods let the owner drive the
 * card's appearance. Restore reapplies a CardParams snapshot.
 */
using System;

using UnityEngine;

namespace LanvaRa.Solitaire.Spider
{
    public interface IDeckCardModel
    {
		/// <summary>
		/// Passes the target place and the dropped card.
		/// </summary>
		event Action<DeckPlaceModel, IDeckCardModel> OnDrop;
		event Action<IDeckCardModel> OnClick;
		event Action<IDeckCardModel> OnMoveComplete;
        event Action OnCardStateChanged;
        
        CardSuit Suit { get; }
        CardRank Rank { get; }
        CardColor Color { get; }
		bool IsFaceDown { get; set; }
        bool IsActive { get; set; }
        bool IsDimming { get; set; }
        bool IsShowDimming { get; set; }
        bool IsVisible { get; set; }
		int SortingOrder { get; set; }
        CardModel.CardState State { get; }
        int Index { get; }

        void SetLocalPosition(Vector3 pos);
        void SetParent(Transform parent);
        Transform GetTransform();
        void Clear();
        void Shake();
        void Restore(CardParams cardParams);
    }
}
