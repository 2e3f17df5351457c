/*
 * A ScriptableObject asset that holds per-app settings. These include bundle id and version, the
 * monetization mode, ad unit values for each device form and orientation, game-service
 * achievements and leaderboards, SDK keys and outbound links. Every value lives in a private
 * serialized field that is edited on the asset and exposed through a getter-only property, so game
 * code can read the profile but not change it. The same file defines small data types used by the
 * profile and by analytics: AdWordsReport, AnalyticsEvent and AndroidAsset.
 */
using EasyEditor;
using System.Collections.Generic;
using UnityEngine;

namespace LanvaRa
{
    /// <summary>
    /// CreateAssetMenu adds a "Project Profile/Empty" entry to Unity's asset creation menu, so
    /// profiles are created as assets and not built in code.
    /// </summary>
    [CreateAssetMenu(menuName = "Project Profile/Empty")]
    public class ProjectProfile : ScriptableObject
    {
        public string BundleId
        {
            get { return _bundleId; }
        }

        public string Version
        {
            get { return _version; }
        }

        public int Build
        {
            get { return _build; }
        }

        public Monetization Monetization
        {
            get { return _monetization; }
        }

        public string LocalizedNameKey
        {
            get { return _localizedNameKey; }
        }

        public bool IsRightHandOn
        {
            get { return _isRightHandOn; }
        }

        /// <summary>
        /// The banner and interstitial properties return the whole PlatformDependentData. Callers
        /// still need Value or ValueByPlatform, and those throw if the asset has no entry for the
        /// requested platform.
        /// </summary>
        public PlatformDependentData PhonePortraitBanner
        {
            get { return _phonePortraitBanner; }
        }

        public PlatformDependentData PhoneLandscapeBanner
        {
            get { return _phoneLandscapeBanner; }
        }

        public PlatformDependentData TabletPortraitBanner
        {
            get { return _tabletPortraitBanner; }
        }

        public PlatformDependentData TabletLandscapeBanner
        {
            get { return _tabletLandscapeBanner; }
        }

        public PlatformDependentData PhonePortraitInterstitial
        {
            get { return _phonePortraitInterstitial; }
        }

        public PlatformDependentData PhoneLandscapeInterstitial
        {
            get { return _phoneLandscapeInterstitial; }
        }

        public PlatformDependentData TabletPortraitInterstitial
        {
            get { return _tabletPortraitInterstitial; }
        }

        public PlatformDependentData TabletLandscapeInterstitial
        {
            get { return _tabletLandscapeInterstitial; }
        }

        /// <summary>
        /// This returns the serialized list itself, not a copy, so changes a caller makes to it
        /// alter the loaded asset in memory.
        /// </summary>
        public List<Achievement> Achievements
        {
            get { return _achievements; }
        }

        public List<Leaderboard> Leaderboards
        {
            get { return _leaderboards; }
        }

        public string FbPermissions
        {
            get { return _fbPermissions; }
        }

        public string AfDevKey
        {
            get { return _afDevKey; }
        }

        public string OsAppId
        {
            get { return _osAppId; }
        }

        /// <summary>
        /// These are the AdWordsReport entries configured on the asset. Each one carries its own
        /// platform-dependent label.
        /// </summary>
        public List<AdWordsReport> AwReports
        {
            get { return _awReports; }
        }

        public string ShareLink
        {
            get { return _shareLink; }
        }

        /// <summary>
        /// Unlike the other links, which are plain strings, this one varies by platform.
        /// </summary>
        public PlatformDependentData PublisherPageLink
        {
            get { return _publisherPageLink; }
        }

        public string RemoveAdsLink
        {
            get { return _removeAdsLink; }
        }

        public string PrivacyPolicyLink
        {
            get { return _privacyPolicyLink; }
        }

        public string TwitterLink
        {
            get { return _twitterLink; }
        }

        public string FbPageLink
        {
            get { return _fbPageLink; }
        }

        public string SupportEmail
        {
            get { return _supportEmail; }
        }

        public string ItunesRateLink
        {
            get { return _itunesRateLink; }
        }

        public string AppleId
        {
            get { return _appleId; }
        }

        public string GoogleProjectNumber
        {
            get { return _googleProjectNumber; }
        }

        /// <summary>
        /// The Unity serializer fills these fields from the asset. The properties above are their
        /// only public access.
        /// </summary>
        [SerializeField]
        private string _bundleId;
        [SerializeField]
        private string _version;
        [SerializeField]
        private int _build;
        [SerializeField]
        private Monetization _monetization;
        [SerializeField]
        private string _localizedNameKey;
        /// <summary>
        /// The Inspector attribute from EasyEditor gives this field the group name "Game". The
        /// later Inspector attributes name the other groups such as Banners, Links and Platform
        /// Specific.
        /// </summary>
        [Inspector(group = "Game")]
        [SerializeField]
        private bool _isRightHandOn;

        /// <summary>
        /// The Visibility attribute refers to the monetization field by the string "_monetization"
        /// and the value Monetization.Free. Renaming that field without updating the string breaks
        /// the link on all eight ad fields and on the remove-ads link.
        /// </summary>
        [Visibility("_monetization", Monetization.Free)]
        [Inspector(group = "Banners", rendererType = "InlineClassRenderer")]
        [SerializeField]
        private PlatformDependentData _phonePortraitBanner;
        [Visibility("_monetization", Monetization.Free)]
        [Inspector(group = "Banners", rendererType = "InlineClassRenderer")]
        [SerializeField]
        private PlatformDependentData _phoneLandscapeBanner;
        [Visibility("_monetization", Monetization.Free)]
        [Inspector(group = "Banners", rendererType = "InlineClassRenderer")]
        [SerializeField]
        private PlatformDependentData _tabletPortraitBanner;
        [Visibility("_monetization", Monetization.Free)]
        [Inspector(group = "Banners", rendererType = "InlineClassRenderer")]
        [SerializeField]
        private PlatformDependentData _tabletLandscapeBanner;

        [Visibility("_monetization", Monetization.Free)]
        [Inspector(group = "Interstitials", rendererType = "InlineClassRenderer")]
        [SerializeField]
        private PlatformDependentData _phonePortraitInterstitial;

        [Visibility("_monetization", Monetization.Free)]
        [Inspector(group = "Interstitials", rendererType = "InlineClassRenderer")]
        [SerializeField]
        private PlatformDependentData _phoneLandscapeInterstitial;

        [Visibility("_monetization", Monetization.Free)]
        [Inspector(group = "Interstitials", rendererType = "InlineClassRenderer")]
        [SerializeField]
        private PlatformDependentData _tabletPortraitInterstitial;

        [Visibility("_monetization", Monetization.Free)]
        [Inspector(group = "Interstitials", rendererType = "InlineClassRenderer")]
        [SerializeField]
        private PlatformDependentData _tabletLandscapeInterstitial;

        /// <summary>
        /// The achievements and leaderboards are serialized lists of the project's own Achievement
        /// and Leaderboard types.
        /// </summary>
        [Inspector(group = "Game Services")]
        [SerializeField]
        private List<Achievement> _achievements;
        [SerializeField]
        private List<Leaderboard> _leaderboards;
        [SerializeField]
        private string _fbPermissions;
                
        [Inspector(group = "Apps Flyer")]
        [SerializeField]
        private string _afDevKey;

        [Inspector(group = "One Signal")]
        [SerializeField]
        private string _osAppId;

        [Inspector(group = "AdWords CT")]
        [SerializeField]
        private List<AdWordsReport> _awReports;

        [Inspector(group = "Links")]
        [SerializeField]
        private string _shareLink;
        [SerializeField]
        private PlatformDependentData _publisherPageLink;
        /// <summary>
        /// This is the only link field that carries the same Monetization.Free visibility condition
        /// as the ad fields.
        /// </summary>
        [Visibility("_monetization", Monetization.Free)]
        [SerializeField]
        private string _removeAdsLink;
        [SerializeField]
        private string _privacyPolicyLink;
        [SerializeField]
        private string _twitterLink;
        [SerializeField]
        private string _fbPageLink;
        [SerializeField]
        private string _supportEmail;
        [SerializeField]
        private string _itunesRateLink;

        [Inspector(group = "Platform Specific")]
        [SerializeField]
        private string _appleId;
        [SerializeField]
        private string _googleProjectNumber;
    }

    /// <summary>
    /// A serializable report entry that is edited in the profile's report list and exposed
    /// read-only. Its label is a PlatformDependentData, so the label can differ by platform while
    /// the id and value cannot.
    /// </summary>
    [System.Serializable]
    public class AdWordsReport
    {
        public string Id
        {
            get { return _id; }
        }

        public PlatformDependentData Label
        {
            get { return _label; }
        }

        public string Value
        {
            get { return _value; }
        }

        /// <summary>
        /// This only carries the repeatable flag from the asset. Nothing in this class acts on it.
        /// </summary>
        public bool IsRepeatable
        {
            get { return _isRepeatable; }
        }

        [SerializeField]
        private string _id;
        [SerializeField]
        private PlatformDependentData _label;
        [SerializeField]
        private string _value;
        [SerializeField]
        private bool _isRepeatable;
    }

    /// <summary>
    /// A plain, mutable holder for one analytics event. It is not marked serializable. Parameter is
    /// a nullable long, so an event with no parameter can be told apart from one whose parameter is
    /// 0.
    /// </summary>
    public class AnalyticsEvent
    {
        public string Category
        {
            set { _category = value; }
            get { return _category; }
        }

        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        public string Label
        {
            set { _label = value; }
            get { return _label; }
        }

        public long? Parameter
        {
            set { _parameter = value; }
            get { return _parameter; }
        }

        private string _category;
        private string _name;
        private string _label;
        private long? _parameter;
    }
    
    /// <summary>
    /// A serializable pairing of a path with an AndroidPlatform value, read through getter-only
    /// properties after Unity fills the fields.
    /// </summary>
    [System.Serializable]
    public class AndroidAsset
    {
        public string Path
        {
            get { return _path; }
        }

        public AndroidPlatform Platform
        {
            get { return _platform; }
        }

        [SerializeField]
        private string _name;
        [SerializeField]
        private string _path;
        [SerializeField]
        private AndroidPlatform _platform;
    }
}
