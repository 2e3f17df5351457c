/*
 * Lists the two card colors, Red and Black, marked serializable.
 */
using System;

namespace LanvaRa
{
    [Serializable]
    public enum CardColor
    {
        Red,
        Black
    }
}
