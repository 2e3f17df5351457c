namespace LanvaRa
{
    /// <summary>
    /// Index into the profile's AwReports; Launch, at 0, is the start-up report.
    /// </summary>
    public enum AdWordsReportType
    {
        Launch,
        GameWin
    }
}
