/*
 * Binds the settings controls to GameSettings. Start copies each stored value into its control and
 * only then attaches listeners. Each listener writes the new value back and logs an analytics
 * event. The window pauses the deck manager while open. Its other buttons open info windows,
 * external pages, a share dialog, the rate prompt or customer support, and log an event for each.
 */
using System;
using DarkTonic.MasterAudio;
using I2.Loc;
using LanvaRa.Solitaire.Spider;
using UnityEngine;
using UnityEngine.UI;

namespace LanvaRa.UI
{
    public class SettingsWindow : UIWindow
    {
        [SerializeField] private UISegmentControl _suitsNumber;

        [SerializeField] private Toggle _unrestrictedDealToggle;
        [SerializeField] private Toggle _unrestrictedUndoToggle;

        [SerializeField] private Toggle _autoHintsToggle;

        [SerializeField] private Toggle _soundsToggle;

        [SerializeField] private Toggle _bigCardsToggle;
        [SerializeField] private Toggle _highlightCardsToggle;

        [SerializeField] private Toggle _timeMovesToggle;

        [SerializeField] private LocalizationParamsManager _versionLabel;

        [SerializeField] private UIButton _removeAdsButton;

        [SerializeField] private DeckPlaceManager _deckPlaceManager;

        public override void Open(Action done)
        {
            // Pausing before base.Open and unpausing before base.Close keeps the game halted for
            // exactly the time the window is shown.
            _deckPlaceManager.Pause(true);
            base.Open(done);
        }

        public override void Close(Action done)
        {
            _deckPlaceManager.Pause(false);
            base.Close(done);
        }

        protected override void Start()
        {
            base.Start();

            // Controls are filled before any listener is attached. Setting Toggle.isOn raises
            // onValueChanged when the value changes, so attaching listeners first would rewrite
            // every setting and log spurious events at startup.
            _suitsNumber.Setup(GameSettings.SuitsNumber);

            _unrestrictedDealToggle.isOn = GameSettings.IsUnrestrictedDealOn;

            _unrestrictedUndoToggle.isOn = GameSettings.IsUnrestrictedUndoOn;

            _autoHintsToggle.isOn = GameSettings.IsAutoHintOn;

            _soundsToggle.isOn = GameSettings.IsSoundOn;

            _bigCardsToggle.isOn = GameSettings.IsBigCardsOn;
            _highlightCardsToggle.isOn = GameSettings.IsHighlightCardsOn;

            _timeMovesToggle.isOn = GameSettings.IsTimeMovesOn;

            _suitsNumber.onValueChanged.AddListener(OnSuitsNumberValueChanged);

            _unrestrictedDealToggle.onValueChanged.AddListener(OnUnrestrictedDealValueChanged);

            _unrestrictedUndoToggle.onValueChanged.AddListener(OnUnrestrictedUndoValueChanged);

            _autoHintsToggle.onValueChanged.AddListener(OnAutoHintsValueChanged);

            _soundsToggle.onValueChanged.AddListener(OnSoundsValueChanged);

            _bigCardsToggle.onValueChanged.AddListener(OnBigCardsValueChanged);
            _highlightCardsToggle.onValueChanged.AddListener(OnHighlightCardsValueChanged);

            _timeMovesToggle.onValueChanged.AddListener(OnTimeMovesValueChanged);

            // Passing false on the first call defers the label refresh. The BUILD call uses the
            // default and refreshes once with both parameters set.
            _versionLabel.SetParameterValue("VERSION", PluginsManager.Instance.Version, false);
            _versionLabel.SetParameterValue("BUILD", PluginsManager.Instance.Build.ToString());

            // The remove-ads button appears only when monetization is Free.
            _removeAdsButton.Active = (PluginsManager.Instance.Monetization == Monetization.Free);
        }

        public void OnSuitsNumberValueChanged()
        {
            // Stores the selected segment's value, and the same int becomes the analytics
            // parameter.
            GameSettings.SuitsNumber = _suitsNumber.SelectedElement.Value;

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Settings",
                Name = "Set",
                Label = "SuitsNumber",
                Parameter = GameSettings.SuitsNumber
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnUnrestrictedDealValueChanged(bool value)
        {
            GameSettings.IsUnrestrictedDealOn = value;

            // Convert.ToInt64 maps true to 1 and false to 0, so each toggle event carries a
            // numeric parameter. The toggle handlers below follow the same pattern.
            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Settings",
                Name = "Set",
                Label = "UnrestrictedDeal",
                Parameter = Convert.ToInt64(value)
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnUnrestrictedUndoValueChanged(bool value)
        {
            GameSettings.IsUnrestrictedUndoOn = value;

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Settings",
                Name = "Set",
                Label = "UnrestrictedUndo",
                Parameter = Convert.ToInt64(value)
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnAutoHintsValueChanged(bool value)
        {
            GameSettings.IsAutoHintOn = value;

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Settings",
                Name = "Set",
                Label = "AutoHints",
                Parameter = Convert.ToInt64(value)
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnSoundsValueChanged(bool value)
        {
            GameSettings.IsSoundOn = value;

            // Besides storing the flag, this applies it at once: volume 1 when sounds are on and
            // 0, muted, when off.
            MasterAudio.MasterVolumeLevel = value ? 1 : 0;

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Settings",
                Name = "Set",
                Label = "Sounds",
                Parameter = Convert.ToInt64(value)
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnBigCardsValueChanged(bool value)
        {
            GameSettings.IsBigCardsOn = value;

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Settings",
                Name = "Set",
                Label = "BigCards",
                Parameter = Convert.ToInt64(value)
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        /// <summary>
        /// Unlike the other toggle handlers, this one also pushes the change to the deck manager
        /// right away via SetShowDim.
        /// </summary>
        private void OnHighlightCardsValueChanged(bool value)
        {
            GameSettings.IsHighlightCardsOn = value;
            _deckPlaceManager.SetShowDim(GameSettings.IsHighlightCardsOn);

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Settings",
                Name = "Set",
                Label = "HighlightCards",
                Parameter = Convert.ToInt64(value)
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnTimeMovesValueChanged(bool value)
        {
            // HudWindow reads this flag when it handles GameSettings.OnTimeMovesChanged to show or
            // hide its labels panel.
            GameSettings.IsTimeMovesOn = value;

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Settings",
                Name = "Set",
                Label = "TimeMoves",
                Parameter = Convert.ToInt64(value)
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnTutorialButtonClicked()
        {
            // A tutorial opened from here does not go through HudWindow's first-load path, so
            // closing it does not call Play.
            UIManager.Instance.OpenWindow(UIManager.Instance.GetWindow<TutorialWindow>());

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Info",
                Name = "Tutorial"
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnScoringButtonClicked()
        {
            UIManager.Instance.OpenWindow(UIManager.Instance.GetWindow<ScoringWindow>());

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Info",
                Name = "Scoring"
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnLikeButtonClicked()
        {
            PluginsManager.Instance.OpenInAppBrowser(PluginsManager.Instance.FbPageLink);

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Info",
                Name = "Social",
                Label = "FB"
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnFollowButtonClicked()
        {
            PluginsManager.Instance.OpenInAppBrowser(PluginsManager.Instance.TwitterLink);

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Info",
                Name = "Social",
                Label = "Twitter"
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnInviteButtonClicked()
        {
            // The localized invite template is filled with the app name as its first argument and
            // the share link as its second.
            var text = string.Format(ScriptLocalization.INVITE_TEXT, PluginsManager.Instance.LocalizedAppName, PluginsManager.Instance.ShareLink);
            PluginsManager.Instance.OpenShareDialog(PluginsManager.Instance.LocalizedAppName, text);

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Info",
                Name = "Invite"
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnRateButtonClicked()
        {
            PluginsManager.Instance.RateUniRate();

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Info",
                Name = "Rate"
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnCustomerSupportButtonClicked()
        {
            PluginsManager.Instance.OpenCustomerSupport();

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Info",
                Name = "Customer Support"
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnPrivacyPolicyButtonClicked()
        {
            PluginsManager.Instance.OpenInAppBrowser(PluginsManager.Instance.PrivacyPolicyLink);

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Info",
                Name = "Privacy Policy"
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnRemoveAdsButtonClicked()
        {
            // Application.OpenURL hands the address to the system rather than the in-app browser
            // used for the other links.
            Application.OpenURL(PluginsManager.Instance.RemoveAdsUrl);

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Info",
                Name = "Remove Ads"
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnMoreGamesButtonClicked()
        {
            Application.OpenURL(PluginsManager.Instance.PublisherPageUrl);

            var analyticsEvent = new AnalyticsEvent
            {
                Category = "Info",
                Name = "More Games"
            };
            PluginsManager.Instance.LogAnalyticsEvent(analyticsEvent);
        }

        public void OnDoneButtonClicked()
        {
            // Closing runs Close, which unpauses the deck manager.
            UIManager.Instance.CloseActiveWindow();
        }
    }
}
