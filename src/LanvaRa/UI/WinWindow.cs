/*
 * WinWindow shows the result of a finished game. The caller sets SuitMode and the six score, time
 * and move properties and then calls Prepare, which copies them into the labels; times go through
 * GetFormattedTime, and the suit mode picks a localized deal label. Closing the window by any
 * button runs one step first: a rating prompt if PluginsManager says one is due, otherwise an
 * interstitial ad. New game closes the window before DeckPlaceManager starts a new deal.
 */
using System;
using I2.Loc;
using LanvaRa.Solitaire.Spider;
using TMPro;
using UnityEngine;

namespace LanvaRa.UI
{
    /// <summary>
    /// Shows this game's score, time and moves beside the best ones of its suit mode.
    /// </summary>
    public class WinWindow : UIWindow
    {
        [SerializeField] private TextMeshProUGUI _dealLabel;
        [SerializeField] private TextMeshProUGUI _currentScoreLabel;
        [SerializeField] private TextMeshProUGUI _bestScoreLabel;
        [SerializeField] private TextMeshProUGUI _currentTimeLabel;
        [SerializeField] private TextMeshProUGUI _bestTimeLabel;
        [SerializeField] private TextMeshProUGUI _currentMovesLabel;
        [SerializeField] private TextMeshProUGUI _bestMovesLabel;
        [SerializeField] private DeckPlaceManager _deckPlaceManager;

        public SuitCountMode SuitMode { get; set; }
        public int CurrentScore { get; set; }
        public int BestScore { get; set; }
        public float CurrentTime { get; set; }
        public float BestTime { get; set; }
        public int CurrentMoves { get; set; }
        public int BestMoves { get; set; }

        /// <summary>
        /// The labels are filled only here, so properties changed after Prepare show nothing until
        /// Prepare is called again.
        /// </summary>
        public void Prepare()
        {
            _dealLabel.text = GetDealLabel(SuitMode);
            _currentScoreLabel.text = CurrentScore.ToString();
            _bestScoreLabel.text = BestScore.ToString();
            _currentTimeLabel.text = CurrentTime.GetFormattedTime();
            _bestTimeLabel.text = BestTime.GetFormattedTime();
            _currentMovesLabel.text = CurrentMoves.ToString();
            _bestMovesLabel.text = BestMoves.ToString();
        }

        public override void Close(Action done)
        {
            // The ad was preloaded on the win only when no rating prompt is due.
            if (PluginsManager.Instance.UniRateShouldPromtForRating)
            {
                PluginsManager.Instance.PromtUniRate();
            }
            else
            {
                PluginsManager.Instance.ShowInterstitialAd();
            }

            base.Close(done);
        }

        public void OnNewGameButtonClicked()
        {
            UIManager.Instance.CloseActiveWindow();
            // The window is closed before Play starts the new deal.
            _deckPlaceManager.Play();
        }

        public void OnShareButtonClicked()
        {
            PluginsManager.Instance.OpenShareDialog(PluginsManager.Instance.LocalizedAppName, ScriptLocalization.SHARE_TEXT);
            // The share achievement is updated as soon as the dialog is opened.
            _deckPlaceManager.UpdateShareAchievement();
        }

        public void OnDoneButtonClicked()
        {
            UIManager.Instance.CloseActiveWindow();
        }

        private string GetDealLabel(SuitCountMode suitMode)
        {
            switch (suitMode)
            {
                case SuitCountMode.TwoSuit:
                    return ScriptLocalization.DEAL_TWO_SUITS_LABEL;
                case SuitCountMode.FourSuit:
                    return ScriptLocalization.DEAL_FOUR_SUITS_LABEL;
                // Any mode other than TwoSuit and FourSuit gets the one-suit label.
                default:
                    return ScriptLocalization.DEAL_ONE_SUIT_LABEL;
            }
        }
    }
}
