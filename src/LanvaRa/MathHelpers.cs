using System;

namespace LanvaRa
{
    public static class MathHelpers
    {
        /// <summary>
        /// Cuts the value to the given number of decimals, e.g. 1.2399 with 2 gives 1.23.
        /// </summary>
        public static float RoundDown(float value, int digits)
        {
            decimal factor = (decimal)Math.Pow(10, digits);
            return (float)(Math.Floor((decimal)value * factor) / factor);
        }
    }
}
