/*
 * Singleton MonoBehaviour that starts the third-party services and exposes project configuration
 * to the rest of the game. Awake sets the frame rate, starts DOTween, applies the saved sound
 * setting to MasterAudio, runs the Init methods in a fixed sequence and then tries a Google Play
 * Games sign-in if no user is authenticated. Most read-only properties forward straight to the
 * serialized ProjectProfile, so that asset must be assigned before Awake or any of those
 * properties run. Banner geometry is derived from screen size, density and UIManager scaling and
 * is cached per orientation, while analytics events fan out through LogAnalyticsEvent to both
 * Facebook and AppsFlyer.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;
using GoogleMobileAds.Api;
using System;
using DarkTonic.MasterAudio;
using GooglePlayGames;
using ChartboostSDK;
using EasyEditor;
using Facebook.Unity;
using DG.Tweening;
using LanvaRa.UI;

namespace LanvaRa
{
    [Prefab("PluginsManager")]
    public class PluginsManager : SingletonMonoBehaviour<PluginsManager>
    {
        #region Serialize fields
        [SerializeField] private ProjectProfile _profile;

        [SerializeField] private AndroidPlatform _androidPlatform;
        [SerializeField] private int _eventsToPushRegistration;
        /// <summary>
        /// Switches AppsFlyer into debug mode and raises OneSignal logging to INFO.
        /// </summary>
        [SerializeField] private bool _debugMode;
        /// <summary>
        /// When set, CreateNewRequest registers every id in _testDevicesIds as an AdMob test
        /// device; otherwise the list is ignored.
        /// </summary>
        [SerializeField] private bool _useTestDevices;
        /// <summary>
        /// InitOneAudience clones this prefab at startup, so it must be assigned or Instantiate
        /// throws.
        /// </summary>
        [SerializeField] private OneAudienceUnity _oneAudiencePrefab;
        [SerializeField] private List<string> _testDevicesIds;

        /// <summary>
        /// Applied to Application.targetFrameRate once, in Awake.
        /// </summary>
        [Inspector(group = "General")]
        [SerializeField]
        int _targetFps = 30;

        /// <summary>
        /// Thresholds in dp, meaning screen pixels divided by DeviceDisplay.Density. In
        /// CalculateBannerHeight, a value below the small threshold picks the small banner, a value
        /// up to and including the medium threshold picks the medium banner, and anything larger
        /// picks the big banner.
        /// </summary>
        [Inspector(group = "Screen heights (in points)")]
        [SerializeField] private float _screenHeightSmall;
        [SerializeField] private float _screenHeightMedium;

        /// <summary>
        /// Heights in points; CalculateBannerHeight multiplies the chosen one by NativeDensity and
        /// divides it by the UI scale factor.
        /// </summary>
        [Inspector(group = "Banner heights (in points)")]
        [SerializeField] private float _bannerHeightSmall;
        [SerializeField] private float _bannerHeightMedium;
        [SerializeField] private float _bannerHeightBig;

        #endregion


        #region Properties

        public string Version
        {
            get { return _profile.Version; }
        }

        public int Build
        {
            get { return _profile.Build; }
        }

        public Monetization Monetization
        {
            get { return _profile.Monetization; }
        }

        /// <summary>
        /// Looked up through I2 localization on every read, so it follows the current language.
        /// </summary>
        public string LocalizedAppName
        {
            get { return ScriptLocalization.Get(_profile.LocalizedNameKey); }
        }

        public bool DefaultIsRightHandOn
        {
            get { return _profile.IsRightHandOn; }
        }

        public List<Achievement> Achievements
        {
            get { return _profile.Achievements; }
        }

        public List<Leaderboard> Leaderboards
        {
            get { return _profile.Leaderboards; }
        }

        public string ShareLink
        {
            get
            {
                return _profile.ShareLink;
            }
        }

        public string RemoveAdsUrl
        {
            get
            {
                return _profile.RemoveAdsLink;
            }
        }

        public string PrivacyPolicyLink
        {
            get
            {
                return _profile.PrivacyPolicyLink;
            }
        }

        public string TwitterLink
        {
            get
            {
                return _profile.TwitterLink;
            }
        }

        public string FbPageLink
        {
            get
            {
                return _profile.FbPageLink;
            }
        }

        public string SupportEmail
        {
            get
            {
                return _profile.SupportEmail;
            }
        }

        public string PublisherPageUrl
        {
            get
            {
                return _profile.PublisherPageLink.Value;
            }
        }

        /// <summary>
        /// Width is the UIManager screen width; height comes from CalculateBannerHeight for the
        /// current orientation. Each orientation's result is cached in its own field, with Vector2
        /// zero meaning not yet computed, so it is calculated on first access and reused afterwards
        /// even if the screen changes.
        /// </summary>
        public Vector2 BannerSize
        {
            get
            {
                if (UIManager.Instance.CurrentOrientation == Orientation.Portrait)
                {
                    if (_portraitBannerSize == Constants.Vector2Consts.Zero)
                    {
                        _portraitBannerSize = new Vector2(UIManager.Instance.ScreenSize.x, CalculateBannerHeight(false));
                    }
                    return _portraitBannerSize;
                }
                else
                {
                    if (_landscapeBannerSize == Constants.Vector2Consts.Zero)
                    {
                        _landscapeBannerSize = new Vector2(UIManager.Instance.ScreenSize.x, CalculateBannerHeight(true));
                    }
                    return _landscapeBannerSize;
                }
            }
        }

        /// <summary>
        /// Banner height plus the fixed separator gap from Constants.UI.
        /// </summary>
        public float BannerHeightWithSeparator
        {
            get
            {
                return BannerSize.y + Constants.UI.BannerSeparator;
            }
        }

        /// <summary>
        /// Returns a fraction of the screen height, not a 0–100 value: ScaleFactor converts UI
        /// units back to pixels, which are then divided by Screen.height. A 60-unit banner plus
        /// separator at scale factor 2 on a 1200-pixel-high screen gives 120 / 1200 = 0.1.
        /// </summary>
        public float BannerOffsetPercentage
        {
            get
            {
                return BannerHeightWithSeparator * UIManager.Instance.ScaleFactor / Screen.height;
            }
        }

        #endregion


        #region Unity methods

        protected override void Awake()
        {
            base.Awake();
            Application.targetFrameRate = _targetFps;
            
            DOTween.Init();
            // Volume is either full or muted, depending on GameSettings.IsSoundOn.
            MasterAudio.MasterVolumeLevel = GameSettings.IsSoundOn ? 1f : 0f;
            // The SDK initializers run in this order. InitAdWords reads AwReports[0] and
            // InitOneAudience needs its prefab, so a missing profile entry or prefab throws here
            // and the later steps of Awake never run.
            InitBanner();
            InitInterstitial();
            InitUniRate();
            InitFacebook();
            InitAppsFlyer();
            InitAdWords();
            InitOneAudience();
            InitOneSignal();

            // Sign-in is attempted only when no user is signed in yet; the empty callback discards
            // the result, and callers check HasAuthentificatedAtSocial instead.
            if (!HasAuthentificatedAtSocial) {
                AuthentificateAtSocial((bool success) => { }); // auto login
            }
        }

        /// <summary>
        /// Picks the screen dimension that is vertical in the requested orientation, converts it to
        /// dp and buckets it with the inspector thresholds. It then returns the matching banner
        /// height, converted from points into UI units.
        /// </summary>
        private float CalculateBannerHeight(bool isLandscape)
        {
            float density = DeviceDisplay.Density;
            float height = Screen.height;
            // && binds tighter than ||, so the width is used when landscape is requested while the
            // screen is taller than wide, or when portrait is requested while it is wider than
            // tall. This lets either orientation be computed however the device is currently held.
            if (isLandscape && Screen.height > Screen.width || !isLandscape && Screen.width > Screen.height)
            {
                height = Screen.width;
            }
            // A 1920-pixel dimension at density 3 gives 640 dp; with thresholds of 480 and 720
            // that falls in the medium bucket.
            float screenHeightDp = height / density;

            float bannerSizePt;
            if (screenHeightDp < _screenHeightSmall)
            {
                bannerSizePt = _bannerHeightSmall;
            }
            else if (screenHeightDp <= _screenHeightMedium)
            {
                bannerSizePt = _bannerHeightMedium;
            }
            else
            {
                bannerSizePt = _bannerHeightBig;
            }

            // Points times NativeDensity gives physical pixels, and dividing by the UI ScaleFactor
            // gives scaled UI units; BannerOffsetPercentage multiplies by ScaleFactor again to get
            // back to pixels.
            float bannerSizePx = (bannerSizePt) * DeviceDisplay.NativeDensity / UIManager.Instance.ScaleFactor;
            return bannerSizePx;
        }

        #endregion


        #region Screen orientation

        /// <summary>
        /// Landscape locks to LandscapeLeft only; Auto and any unrecognized value allow
        /// auto-rotation.
        /// </summary>
        public void SetRotationMode(RotationMode behaviour)
        {
            switch (behaviour)
            {
                case RotationMode.Auto:
                    Screen.orientation = ScreenOrientation.AutoRotation;
                    break;
                case RotationMode.Portrait:
                    Screen.orientation = ScreenOrientation.Portrait;
                    break;
                case RotationMode.Landscape:
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                    break;
                default:
                    Screen.orientation = ScreenOrientation.AutoRotation;
                    break;
            }
        }

        #endregion


        #region Localization

        /// <summary>
        /// Index into the same list GetLanguageByIndex reads, so the two match each other; the
        /// result is -1 if the current language is not in that list.
        /// </summary>
        public int CurrentLanguageIndex
        {
            get
            {
                return LocalizationManager.GetAllLanguages(true).IndexOf(LocalizationManager.CurrentLanguage);
            }
        }

        public string CurrentLanguage
        {
            get
            {
                return LocalizationManager.CurrentLanguage;
            }

            set
            {
                LocalizationManager.CurrentLanguage = value;
            }
        }

        /// <summary>
        /// index must lie within the language list, otherwise the indexer throws.
        /// </summary>
        public string GetLanguageByIndex(int index)
        {
            return LocalizationManager.GetAllLanguages(true)[index];
        }

        #endregion


        #region Utilities

        /// <summary>
        /// Opens url in the plugin's in-app browser, with a localized Done back button on a black
        /// bar.
        /// </summary>
        public void OpenInAppBrowser(string url)
        {
            var options = new InAppBrowser.DisplayOptions
            {
                backButtonText = ScriptLocalization.DONE_BUTTON,
                barBackgroundColor = "#000000"
            };
            InAppBrowser.OpenURL(url, options);
        }

        /// <summary>
        /// Builds a mailto URI whose subject is the localized app name plus support text. Its body
        /// lists platform, app version, device name, model, type, resolution and OS version, so
        /// each support mail carries device details.
        /// </summary>
        public void OpenCustomerSupport()
        {
            // Subject and body are URL-escaped because spaces, commas and ampersands would
            // otherwise break the query string; the address is inserted unescaped.
            string subject = StringExtension.EscapeUrl(string.Format("{0} {1}", LocalizedAppName, ScriptLocalization.SUPPORT_TEXT));
            string platform = DeviceInfo.MobilePlatform.ToString();
            string pugLibVersion = Version;
            string deviceProperties = string.Format("{0}, {1}, {2}, {3}", DeviceInfo.Name, DeviceInfo.Model, DeviceInfo.Type, DeviceInfo.ScreenResolution);
            string osVersion = DeviceInfo.OperatingSystem;
            string body = StringExtension.EscapeUrl(string.Format("{0}, {1}, {2}, {3}", platform, pugLibVersion, deviceProperties, osVersion));
            string email = string.Format("mailto:{0}?subject={1}&body={2}", SupportEmail, subject, body);
            Application.OpenURL(email);
        }

        /// <summary>
        /// Android only. Uses JNI to build an ACTION_SEND intent of type text/plain with subject
        /// and message as extras, wraps it in a system chooser titled with the subject, and starts
        /// it from Unity's current activity.
        /// </summary>
        public void OpenShareDialog(string subject, string message)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            // Each builder call changes intentObject in place; the Intent it returns is discarded.
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
            currentActivity.Call("startActivity", chooser);
        }

        #endregion


        #region Google Play Leaderboars & Achievements

        /// <summary>
        /// Activate makes Google Play Games the active Social platform before Authenticate, so
        /// every Social call in this class goes to Play Games; done receives the sign-in result
        /// from the Social callback.
        /// </summary>
        public void AuthentificateAtSocial(Action<bool /* success */> done)
        {
            PlayGamesPlatform.Activate();

            Social.localUser.Authenticate((bool success) =>
            {
                done(success);
            });
        }

        public bool HasAuthentificatedAtSocial
        {
            get
            {
                return Social.localUser.authenticated;
            }
        }

        public void ShowLeaderboards()
        {
            Social.ShowLeaderboardUI();
        }

        public void ShowAchievements()
        {
            Social.ShowAchievementsUI();
        }

        /// <summary>
        /// Reports only when a user is signed in; otherwise the update is dropped, not queued.
        /// Social.ReportProgress uses a 0–100 scale on which 100 completes the achievement, the
        /// same scale as Achievement.Progress. The result callback is ignored.
        /// </summary>
        public void UpdateAchievementAtSocial(string id, float progress)
        {
            if (HasAuthentificatedAtSocial)
            {
                Social.ReportProgress(id, progress, (bool success) => { });
            }
        }

        /// <summary>
        /// Uses the same signed-in check as achievements; the int score is widened to the long that
        /// Social.ReportScore takes, and the result is ignored.
        /// </summary>
        public void UpdateLeaderboardAtSocial(string id, int score)
        {
            if (HasAuthentificatedAtSocial)
            {
                Social.ReportScore(score, id, (bool success) => { });
            }
        }

        #endregion


        #region AdMob Banner
        
        private void InitBanner()
        {

        }

        /// <summary>
        /// Landscape uses the landscape id; any other orientation value falls back to the portrait
        /// id.
        /// </summary>
        private string BannerId
        {
            get
            {
                if (UIManager.Instance.CurrentOrientation == Orientation.Landscape)
                {
                    return _bannerLandscapeId;
                }
                else
                {
                    return _bannerPortraitId;
                }
            }
        }

        /// <summary>
        /// Landscape always gets a smart banner. In portrait, phones get the standard fixed banner,
        /// while other screen types get the 728-dp-wide Leaderboard size only when the screen is at
        /// least that wide in dp, and a smart banner otherwise.
        /// </summary>
        private AdSize SmartBannerSize
        {
            get
            {
                if (UIManager.Instance.CurrentOrientation == Orientation.Landscape)
                {
                    return AdSize.SmartBanner;
                }
                else if (DeviceInfo.ScreenType == ScreenType.Phone)
                {
                    return AdSize.Banner;
                }
                else
                {
                    if (CalculateScreenWidthInDp() >= AdSize.Leaderboard.Width)
                    {
                        return AdSize.Leaderboard;
                    }
                    else
                    {
                        return AdSize.SmartBanner;
                    }
                }
            }
        }

        /// <summary>
        /// A new request is built on each call, and test device ids are added only when
        /// _useTestDevices is on.
        /// </summary>
        private AdRequest CreateNewRequest()
        {
            var requestBuilder = new AdRequest.Builder();
            if (_useTestDevices)
            {
                for (int i = 0; i < _testDevicesIds.Count; i++)
                {
                    var id = _testDevicesIds[i];
                    requestBuilder.AddTestDevice(id);
                }
            }
            return requestBuilder.Build();
        }

        #endregion


        #region Methods

        public void CreateBanner()
        {

        }

        public void DestroyBanner()
        {

        }

        private void OnBannerAdClicked(object sender, EventArgs args)
        {

        }

        private void OnBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
        }

        public bool BannerVisible
        {
            get
            {
                return _bannerVisible;
            }
            
            set
            {
                _bannerVisible = value;
            }
        }

        /// <summary>
        /// The int cast truncates to whole dp: 1080 px at density 2.625 is 411.43 and returns 411.
        /// SmartBannerSize compares this value with the Leaderboard width.
        /// </summary>
        private int CalculateScreenWidthInDp()
        {
            float density = DeviceDisplay.Density;
            int screenWidthDp = (int)(Screen.width / density);
            return screenWidthDp;
        }

        #endregion


        #region AdMob Interstitial
        
        private void InitInterstitial()
        {

        }

        private string InterstitialId
        {
            get
            {
                if (UIManager.Instance.CurrentOrientation == Orientation.Landscape)
                {
                    return _interstitialLandscapeId;
                }
                else
                {
                    return _interstitialPortraitId;
                }
            }
        }
        
        #endregion


        #region Methods

        public void PreloadInterstitialAd()
        {

        }

        public void ShowInterstitialAd()
        {

        }

        private void OnInterstitialClosed(object sender, EventArgs args)
        {

        }

        private void OnInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {

        }

        private void OnInterstitialClicked(object sender, EventArgs args)
        {
            
        }

        #endregion


        #region Chartboost
        
        /// <summary>
        /// Public flag that other code can read and reset; ShowChartboostInterstitial sets it to
        /// true.
        /// </summary>
        public bool DidChartboostFinished
        {
            get { return _didChartboostFinished; }
            set { _didChartboostFinished = value; }
        }
        
        public void ShowChartboostInterstitial()
        {
            _didChartboostFinished = true;
        }
        
        void OnChartboostInterstitialCached(CBLocation location)
        {
        }

        void OnChartboostFailToLoadInterstitial(CBLocation location, CBImpressionError error)
        {
        }
        
        void OnChartboostDidDimissedInterstitial(CBLocation location)
        {
        }

        void OnChartboostDidClickedInterstitial(CBLocation location)
        {
        }
        
        #endregion


        #region UniRateMe

        private void InitUniRate()
        {
            // Maps UniRate's three user choices to RateMe analytics events in category App, with
            // the labels Rate, Cancel and Remind.
            UniRate.Instance.OnUserAttemptToRate += OnUserAttemptToRate;
            UniRate.Instance.OnUserDeclinedToRate += OnUserDeclinedToRate;
            UniRate.Instance.OnUserWantReminderToRate += OnUserWantReminderToRate;
        }

        public void LogUniRateEvent()
        {
            UniRate.Instance.LogEvent(false);
        }

        public void PromtUniRate()
        {
            UniRate.Instance.PromptIfNetworkAvailable();
        }

        public void RateUniRate()
        {
            UniRate.Instance.RateIfNetworkAvailable();
        }

        public bool UniRateShouldPromtForRating
        {
            get
            {
                return UniRate.Instance.ShouldPromptForRating();
            }
        }

        private void OnUserAttemptToRate()
        {
            LogAnalyticsEvent(new AnalyticsEvent() { Category = "App", Name = "RateMe", Label = "Rate" } );
        }

        private void OnUserDeclinedToRate()
        {
            LogAnalyticsEvent(new AnalyticsEvent() { Category = "App", Name = "RateMe", Label = "Cancel" } );
        }

        private void OnUserWantReminderToRate()
        {
            LogAnalyticsEvent(new AnalyticsEvent() { Category = "App", Name = "RateMe", Label = "Remind" } );
        }

        #endregion


        #region Facebook

        /// <summary>
        /// If the Facebook SDK is already initialized, only ActivateApp is needed; otherwise Init
        /// runs first and ActivateApp follows in OnFacebookInitComplete.
        /// </summary>
        private void InitFacebook()
        {
            // Initialize the Facebook SDK
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                FB.Init(OnFacebookInitComplete, OnFacebookHideUnity);
            }
        }

        /// <summary>
        /// Category is always sent, while Label and Parameter are added only when non-null, so no
        /// null-valued keys are sent. Parameter goes under the key Value as its original object,
        /// unlike the AppsFlyer version, which turns it into a string.
        /// </summary>
        private void SendFacebookEvent(AnalyticsEvent gameEvent)
        {
            Dictionary<string, object> gameEventParameters = new Dictionary<string, object>();

            gameEventParameters.Add("Category", gameEvent.Category);
            if (gameEvent.Label != null)
            {
                gameEventParameters.Add("Label", gameEvent.Label);
            }
            if (gameEvent.Parameter != null)
            {
                gameEventParameters.Add("Value", gameEvent.Parameter);
            }

            FB.LogAppEvent(gameEvent.Name, parameters: gameEventParameters);
        }

        private void OnFacebookInitComplete()
        {
            FB.ActivateApp();
        }

        private void OnFacebookHideUnity(bool isGameShown)
        {

        }

        /// <summary>
        /// Uses the Facebook SDK's standard level-achieved event name and fb_level parameter key,
        /// so the event is treated as the built-in type rather than a custom one.
        /// </summary>
        public void LogFacebookLevelAchieved(int level)
        {
            var parameters = new Dictionary<string, object>();

            parameters.Add("fb_level", level);

            FB.LogAppEvent("fb_mobile_level_achieved", parameters: parameters);
        }

        #endregion


        #region AppsFlyer

        /// <summary>
        /// On resume, activates the Facebook app again, but only once the SDK has finished
        /// initializing; pausing does nothing.
        /// </summary>
        private void OnApplicationPause(bool pause)
        {
            if (!pause && FB.IsInitialized)
            {
                FB.ActivateApp();
            }
        } 

        private void InitAppsFlyer()
        {
            // The dev key and bundle id both come from the profile, and the debug flag follows
            // _debugMode.
            AppsFlyer.setAppsFlyerKey(_profile.AfDevKey);
            // set to false for production
            AppsFlyer.setIsDebug(_debugMode);
            AppsFlyer.setAppID(_profile.BundleId);
        }

        /// <summary>
        /// Same as SendFacebookEvent, except AppsFlyer takes string values, so Parameter is
        /// converted with ToString.
        /// </summary>
        private void AppsFlyerTrackEvent(AnalyticsEvent gameEvent)
        {
            Dictionary<string, string> gameEventParameters = new Dictionary<string, string>();

            gameEventParameters.Add("Category", gameEvent.Category);
            if (gameEvent.Label != null)
            {
                gameEventParameters.Add("Label", gameEvent.Label);
            }
            if (gameEvent.Parameter != null)
            {
                gameEventParameters.Add("Value", gameEvent.Parameter.ToString());
            }

            AppsFlyer.trackRichEvent(gameEvent.Name, gameEventParameters);
        }

        public void DidReceiveConversionData(string conversionData)
        {
        }

        public void DidReceiveConversionDataWithError(string error)
        {
        }

        public void DidFinishValidateReceipt(string validateResult)
        {
        }

        public void DidFinishValidateReceiptWithError(string error)
        {
        }

        public void OnAppOpenAttribution(string validateResult)
        {
        }

        public void OnAppOpenAttributionFailure(string error)
        {
        }

        public void OnInAppBillingSuccess()
        {
        }

        public void OnInAppBillingFailure(string error)
        {
        }
        
        #endregion


        #region Adwords
        
        /// <summary>
        /// AwReports[0] is the report passed to Init, with its Id in both id arguments, so the list
        /// needs at least one entry or this throws.
        /// </summary>
        private void InitAdWords()
        {
            AdWordsReport backgroundReport = _profile.AwReports[0];
            AdWordsConversionReporter.Init(backgroundReport.Id, true, backgroundReport.Id, backgroundReport.Label.Value, backgroundReport.Value);
        }


        /// <summary>
        /// Indexes AwReports by the enum's integer value, so the list order must match the values
        /// of AdWordsReportType; entry 0 is also the one InitAdWords uses.
        /// </summary>
        public void AdWordsReportConversion(AdWordsReportType type)
        {
            AdWordsReport report = _profile.AwReports[(int)type];
            AdWordsConversionReporter.reportConversion(report.Label.Value, report.Value, report.IsRepeatable);
        }

        public void AdWordsReportRemarketing(Dictionary<string, string> dims)
        {
            AdWordsConversionReporter.reportRemarketing(dims);
        }

        /// <summary>
        /// Single entry point for analytics: each event goes to Facebook first, then AppsFlyer, so
        /// an exception in the Facebook call keeps it from reaching AppsFlyer.
        /// </summary>
        public void LogAnalyticsEvent(AnalyticsEvent gameEvent)
        {
            SendFacebookEvent(gameEvent);
            AppsFlyerTrackEvent(gameEvent);
        }
        
        #endregion


        #region OneAudience

        /// <summary>
        /// init is called on a scene copy of the prefab, not on the prefab asset itself.
        /// </summary>
        private void InitOneAudience()
        {
            OneAudienceUnity oneAudience = Instantiate(_oneAudiencePrefab);
            oneAudience.init();
        }

        #endregion


        #region OneSignal

        private void InitOneSignal()
        {
            // Raises both the log level and the visual log level to INFO.
            if (_debugMode)
            {
                OneSignal.SetLogLevel(OneSignal.LOG_LEVEL.INFO, OneSignal.LOG_LEVEL.INFO);
            }

            // StartInit takes the OneSignal app id and the Google project number; opened
            // notifications go to HandleNotification, and InFocusDisplaying None keeps
            // notifications from being displayed while the app is in the foreground.
            OneSignal.UnityBuilder builder = OneSignal.StartInit(_profile.OsAppId, _profile.GoogleProjectNumber)
                                                      .HandleNotificationOpened(HandleNotification)
                                                      .InFocusDisplaying(OneSignal.OSInFocusDisplayOption.None);
            // iOS options: the automatic permission prompt at launch is turned off and
            // notification URLs open inside the app; they must be given to Settings before
            // EndInit.
            Dictionary<string, bool> iOsSettings = new Dictionary<string, bool>()
                                                    {
                                                        {"kOSSettingsAutoPrompt", false},
                                                        {"kOSSettingsInAppLaunchURL", true}
                                                    };
            builder.Settings(iOsSettings);
                                                                      
            // EndInit finishes the builder and starts OneSignal, so it has to come after every
            // other builder call.
            builder.EndInit();
        }

        // Called when a notification is opened.
        static void HandleNotification(OSNotificationOpenedResult result)
        {
            OSNotificationPayload payload = result.notification.payload;
        }

        public bool ShouldPromptForPushRegistration
        {
            get
            {
                return false;
            }
        }

        public void PromptForPushRegistration()
        {
        }

        #endregion


        #region Fields

        private string _bannerLandscapeId = string.Empty;

        private string _bannerPortraitId = string.Empty;

        private string _interstitialLandscapeId = string.Empty;

        private string _interstitialPortraitId = string.Empty;

        /// <summary>
        /// Vector2 zero here means not yet computed; BannerSize fills each field on first use in
        /// its orientation.
        /// </summary>
        private Vector2 _portraitBannerSize;
        private Vector2 _landscapeBannerSize;

        private bool _bannerVisible = false;

        private bool _didChartboostFinished = false;

        private static Action<bool> _onAuth;

        private static OneSignal.NotificationOpened _notificationDelegate;

        #endregion
    }
}
