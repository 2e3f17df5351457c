/*
 * Hint result kinds, from no useful moves to unrestricted deal.
 */
using System;

namespace LanvaRa
{
    [Serializable]
    public enum HintType
    {
        NoUsefulMoves,
        Move,
        DealCard,
        MoveToEmpty,
        Clear,
        UnrestrictedDeal
    }
}
