/*
 * Suit modes whose values equal their suit counts: one, two, four.
 */
using System;

namespace LanvaRa
{
    [Serializable]
    public enum SuitCountMode
    {
        OneSuit = 1,
        TwoSuit = 2,
        FourSuit = 4
    }
}
