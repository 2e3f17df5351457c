/*
 * Two serializable move kinds, Single and Draw; Single is zero.
 */
using System;

namespace LanvaRa
{
    [Serializable]
    public enum MoveType
    {
        Single,
        Draw
    }
}
