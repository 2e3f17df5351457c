namespace LanvaRa
{
    public static class FloatExtension
    {
        /// <summary>
        /// Whole seconds as minutes:seconds, e.g. 125.7 gives "02:05".
        /// </summary>
        public static string GetFormattedTime(this float seconds)
        {
            int totalSeconds = (int)seconds;
            return string.Format("{0:00}:{1:00}", totalSeconds / 60, totalSeconds % 60);
        }
    }
}
