/*
 * View-side card contract: the view subscribes to change events for face, activity, dimming,
 * visibility, sorting order, position and parent, and answers OnGetTransform with its Transform.
 * Every property is read-only except State; Drop and Click pass user input back.
 */
using System;

using LanvaRa.Solitaire.Spider;

using UnityEngine;

namespace LanvaRa.Solitaire.Spider
{
    public interface IViewCardModel
    {
        event Action OnFaceDownChanged;
        event Action OnActiveChanged;
        event Action OnDimmingChanged;
        event Action OnVisibleChanged;
        event Action<Vector3> OnSetLocalPosition;
        event Action OnSortingOrderChanged;
        event Action<Transform> OnSetParent;
        event CardModel.GetTransformHandle OnGetTransform;
        event Action OnClear;
        event Action OnShake;
        event Action OnStopMove;
        
        CardSuit Suit { get; }
        CardRank Rank { get; }
        CardColor Color { get; }
        bool IsFaceDown { get; }
        bool IsActive { get; }
        bool IsDimming { get; }
        bool IsShowDimming { get; }
        bool IsVisible { get;}
		bool IsRotateFast { get; }
        int SortingOrder { get; }
        CardModel.CardState State { get; set; }

		void Drop(DeckPlaceModel deckPlaceModel);
		void Click();
    }
}
