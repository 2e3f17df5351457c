/*
 * Serializable deal kinds: Random, Winning and Restart; Random is zero.
 */
using System;

namespace LanvaRa
{
    [Serializable]
    public enum DealType
    {
        Random,
        Winning,
        Restart
    }
}
