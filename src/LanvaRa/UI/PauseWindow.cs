/*
 * Pauses the deck manager while the window is open and unpauses it on close. At open time it picks
 * which buttons to show from the game state. Deal buttons start a new random deal or replay the
 * current one, then close the window.
 */
using System;
using LanvaRa.Solitaire.Spider;
using UnityEngine;
using UnityEngine.UI.Extensions;

namespace LanvaRa.UI
{
    public class PauseWindow : UIWindow
    {
        [SerializeField] private GameObject _resumeButton;
        [SerializeField] private GameObject _cancelButton;
        [SerializeField] private GameObject _replayButton;
        [SerializeField] private DeckPlaceManager _deckPlaceManager;

        public override void Open(Action done)
        {
            // Pausing comes before base.Open, so the game is already halted when the window
            // appears.
            _deckPlaceManager.Pause(true);

            base.Open(done);

            var deckState = _deckPlaceManager.State;
            // Playing or Dealing shows resume and replay and hides cancel. Idle shows cancel and
            // replay. Default and Win show only cancel.
            var playingState = deckState == GameState.Playing || deckState == GameState.Dealing;
            var showReplay = deckState == GameState.Idle || playingState;

            _resumeButton.SetActive(playingState);
            _cancelButton.SetActive(!playingState);
            _replayButton.SetActive(showReplay);
        }

        public override void Close(Action done)
        {
            _deckPlaceManager.Pause(false);

            base.Close(done);
        }

        /// <summary>
        /// EnumAction lets the inspector pick a DealType. The int is cast back here, and any other
        /// value only closes the window.
        /// </summary>
        [EnumAction(typeof(DealType))]
        public void OnDealButtonClicked(int dealType)
        {
            switch ((DealType)dealType)
            {
                case DealType.Random:
                    _deckPlaceManager.Play();
                    break;
                case DealType.Restart:
                    _deckPlaceManager.Replay();
                    break;
            }

            // Closing runs Close, which unpauses the manager after the new deal or replay has been
            // requested.
            UIManager.Instance.CloseActiveWindow();
        }

        public void OnResumeButtonClicked()
        {
            UIManager.Instance.CloseActiveWindow();
        }
    }
}
