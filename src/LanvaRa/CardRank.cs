/*
 * Numbers card ranks from Ace at zero through King at twelve.
 */
using System;

namespace LanvaRa
{
    [Serializable]
    public enum CardRank
    {
        Ace = 0,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Ten,
        Jack,
        Queen,
        King,
        /// <summary>
        /// Sentinel equal to the rank total, thirteen.
        /// </summary>
        [NonSerialized] Count
    }
}
