/*
 * Selects between two card face styles; Modern is value zero.
 */
using System;

namespace LanvaRa
{
    [Serializable]
    public enum CardFace
    {
        Modern, // default
        Classic
    }
}
