/*
 * Numbers four suits zero to three; Count equals four.
 */
using System;

namespace LanvaRa
{
    [Serializable]
    public enum CardSuit
    {
        Hearts = 0,
        Diamonds,
        Clubs,
        Spades,
        [NonSerialized] Count
    }
}
