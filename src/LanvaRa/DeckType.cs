/*
 * Classifies card piles as tableau, stock or waste; serializable.
 */
using System;

namespace LanvaRa
{
    [Serializable]
    public enum DeckType
    {
        Tableau,
        Stock,
        Waste
    }
}
