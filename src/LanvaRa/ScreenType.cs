/*
 * Screen class, Phone or Tablet; Phone is value zero.
 */
namespace LanvaRa
{
    public enum ScreenType
    {
        Phone,
        Tablet
    }
}
