/*
 * Game-wide manager contract exposing spider, deal-one, deal and win controllers as read-only
 * collections or references, plus the previous deal order, suit mode, deal permission, dimming,
 * state and score. SaveStateForUndo and UndestrictibleEvent are its actions.
 */
using System.Collections.ObjectModel;

namespace LanvaRa.Solitaire.Spider
{
    public interface IDeckPlaceManager
    {
        ReadOnlyCollection<SpiderDeckPlaceController> SpiderDeckPlaceControllers { get; }
        ReadOnlyCollection<DealOneDeckPlaceController> DealOneDeckPlaceControllers { get; }
        
        ReadOnlyCollection<int> PreviousDealCardsOrder { get; }

        DealDeckPlaceController DealDeckPlaceController { get; }
        WinDeckPlaceManager WinDeckPlaceManager { get; }

        SuitCountMode SuitCountMode { get; }
        
        bool CanDeal { get; set; }

        bool IsShowDimming { get; }

        void SaveStateForUndo();
        void UndestrictibleEvent();

        bool CanUnrestrictedDeal();

        GameState State { get; set; }

        int Score { get; set; }
    }
}
