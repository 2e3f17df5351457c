/*
 * Holds one string value per mobile platform in a serialized list and looks up the entry for a
 * platform. Value uses DeviceInfo.MobilePlatform, which is fixed at Android, while ValueByPlatform
 * takes the platform as an argument. Both throw when no entry matches.
 */
using System;

namespace LanvaRa
{
    [System.Serializable]
    public class PlatformDependentData
    {
        public string Value
        {
            get
            {
                MobilePlatform platform = DeviceInfo.MobilePlatform;
                // List.Find returns the first matching entry, so any later duplicate for the same
                // platform is ignored. It returns null when nothing matches, which leads to the
                // throw below.
                var data = PlatformData.Find(p => p.Platform == platform);
                if (data == null) throw new Exception("There is no data for platform: {0}".Fmt(platform));

                return data.Data;
            }
        }

        public string ValueByPlatform(MobilePlatform platform)
        {
            var data = PlatformData.Find(p => p.Platform == platform);
            if (data == null) throw new Exception("There is no data for platform: {0}".Fmt(platform));

            return data.Data;
        }

        [Serializable]
        public class PlatformDataEntry
        {
            public MobilePlatform Platform;
            public string Data;
        }

        /// <summary>
        /// The list starts empty rather than null, so Find works on a fresh instance and throws
        /// nothing but the missing-platform exception.
        /// </summary>
        public System.Collections.Generic.List<PlatformDataEntry> PlatformData = new System.Collections.Generic.List<PlatformDataEntry>();
    }
}
