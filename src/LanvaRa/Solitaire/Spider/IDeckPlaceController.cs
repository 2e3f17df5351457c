/*
 * Pile controller contract: checks whether a card list may be added, handles clicks and finished
 * moves, recalculates card states, saves undo state.
 */
using System.Collections.Generic;

using LanvaRa.Solitaire.Spider;

using UnityEngine;

namespace LanvaRa.Solitaire.Spider
{
	public interface IDeckPlaceController
	{
		bool CheckCanAddCards(List<IDeckCardModel> cardModels);
		void Click(IDeckCardModel element);
		void MoveComplete(IDeckCardModel element);
		void CalcCardStates(bool cardRevealed = false);
		void SaveStatesForUndo ();

		Vector3 GetPosition();
	}
}
