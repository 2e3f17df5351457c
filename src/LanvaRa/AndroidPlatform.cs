namespace LanvaRa
{
    /// <summary>
    /// The store an Android build is made for.
    /// </summary>
    public enum AndroidPlatform
    {
        GooglePlay,
        Amazon
    }
}
