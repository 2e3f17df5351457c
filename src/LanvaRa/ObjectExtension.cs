namespace LanvaRa
{
    public static class ObjectExtension
    {
        /// <summary>
        /// Reads a dotted property path through reflection, e.g. "TwoSuits.FormattedRate".
        /// </summary>
        public static object GetPropertyValue(this object obj, string path)
        {
            object value = obj;
            foreach (string name in path.Split('.'))
            {
                value = value.GetType().GetProperty(name).GetValue(value, null);
            }
            return value;
        }
    }
}
