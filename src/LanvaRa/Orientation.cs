/*
 * Screen orientation values, with Unknown for when neither applies.
 */
namespace LanvaRa
{
    public enum Orientation
    {
        Landscape,
        Portrait,
        Unknown
    }
}
