namespace TORRELIN.Data.Enums
{
    /// <summary>
    /// Two visit kinds; Scheduled is 0 and is therefore the default value.
    /// </summary>
    public enum VisitType
    {
        Scheduled,
        UnScheduled
    }
}
