namespace TORRELIN.Data.Helpers
{
    /// <summary>
    /// File-name prefixes that tell a clock-in media file from a clock-out one.
    /// </summary>
    public static class Constants
    {
        public const string ClockIn = "ClockIn_";
        public const string ClockOut = "ClockOut_";
    }
}
