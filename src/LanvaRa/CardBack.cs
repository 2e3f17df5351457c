/*
 * Lists card back designs; Spider is the only one defined.
 */
using System;

#pragma warning disable 1591

namespace LanvaRa
{
    [Serializable]
    public enum CardBack
    {
        Spider
    }
}
