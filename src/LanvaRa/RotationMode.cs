/*
 * Rotation setting choices Auto, Portrait and Landscape; Auto is zero.
 */
using System;

namespace LanvaRa
{
    [Serializable]
    public enum RotationMode
    {
        Auto,
        Portrait,
        Landscape
    }
}
