/*
 * Mobile platform values, with Other for anything not listed.
 */
namespace LanvaRa
{
    public enum MobilePlatform
    {
        iOS,
        Android,
        Amazon,
        Other
    }
}
