/*
 * Possible game states; Default is value zero, so new fields start there.
 */
using System;

namespace LanvaRa
{
    [Serializable]
    public enum GameState
    {
        Default,
        Dealing,
        Playing,
        Win,
        Idle
    }
}
