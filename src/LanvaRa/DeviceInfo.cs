/*
 * Reports device and screen facts read from Unity's Screen and SystemInfo. DeviceDisplay gives the
 * screen density relative to 160 dpi. DeviceInfo builds text descriptions and classifies the
 * device as tablet or phone from the physical screen diagonal. It reports the mobile platform as
 * Android on every device.
 */
using UnityEngine;

namespace LanvaRa
{
    public static class DeviceDisplay
    {
        private const int mediumDpi = 160;

        public static float Density
        {
            // Screen.dpi is a float, so this is float division: a 320 dpi screen gives 2 and a 240
            // dpi screen gives 1.5.
            get { return Screen.dpi / mediumDpi; }
        }

        public static float NativeDensity
        {
            // This computes the same value as Density.
            get { return Screen.dpi / mediumDpi; }
        }
    }

    public static class DeviceInfo
    {
        public static string OperatingSystem
        {
            get { return SystemInfo.operatingSystem; }
        }

        public static string Type
        {
            get { return SystemInfo.deviceType.ToString(); }
        }

        public static string Name
        {
            // Only null falls back to "Unknown". Any other string, including an empty one, is
            // returned as it is.
            get { return SystemInfo.deviceName != null ? SystemInfo.deviceName : "Unknown"; }
        }

        public static string Model
        {
            get { return SystemInfo.deviceModel; }
        }

        public static string ScreenResolution
        {
            get { return "Resolution: " + Screen.width + " x " + Screen.height + ", DPI: " + Screen.dpi; }
        }

        public static ScreenType ScreenType
        {
            get { return IsTablet() ? ScreenType.Tablet : ScreenType.Phone; }
        }

        public static MobilePlatform MobilePlatform
        {
            // This is fixed at Android whatever the runtime, and PlatformDependentData.Value looks
            // up its entry with it.
            get { return MobilePlatform.Android; }
        }

        private static bool IsTablet()
        {
            // Pixels are divided by dots per inch to give inches. An int divided by a float dpi is
            // float division, so a dpi of 0 gives Infinity, and the device is then classed as a
            // tablet.
            var widthInches = Screen.width / Screen.dpi;
            var heightInches = Screen.height / Screen.dpi;
            var diagonalInches = Mathf.Sqrt(Mathf.Pow(widthInches, 2) + Mathf.Pow(heightInches, 2));

            // For example, 1080x1920 at 480 dpi gives 2.25 by 4 inches. The diagonal is
            // sqrt(5.0625 + 16), about 4.59, which is below 6, so the device counts as a phone.
            return diagonalInches >= 6;
        }
    }
}
