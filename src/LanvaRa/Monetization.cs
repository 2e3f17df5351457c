/*
 * Two monetization modes, Free at value zero and Paid.
 */
namespace LanvaRa
{
    public enum Monetization
    {
        Free,
        Paid
    }
}
