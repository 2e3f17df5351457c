// Stand-in for Google Mobile Ads and Chartboost: the ad types PluginsManager names (it shows no ads).
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(0);
        public static readonly AdSize Banner = new AdSize(320);
        public static readonly AdSize Leaderboard = new AdSize(728);

        /// <summary>
        /// This stub's private constructor keeps only a width, unlike the plugin's AdSize, whose
        /// public constructor takes a width and a height.
        /// </summary>
        private AdSize(int width)
        {
            Width = width;
        }

        public int Width { get; }
    }

    public class AdRequest
    {
        private readonly List<string> _testDevices;

        private AdRequest(List<string> testDevices)
        {
            _testDevices = testDevices;
        }

        public class Builder
        {
            private readonly List<string> _testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                _testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(new List<string>(_testDevices));
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }
}

namespace ChartboostSDK
{
    public class CBLocation { }

    public enum CBImpressionError { }
}
