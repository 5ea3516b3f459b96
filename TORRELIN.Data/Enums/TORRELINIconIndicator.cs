namespace TORRELIN.Data.Enums
{
    /// <summary>
    /// Four indicator kinds numbered 0 to 3, so default(TORRELINIconIndicator) is Success.
    /// </summary>
    public enum TORRELINIconIndicator
    {
        Success,
        Warning,
        Error,
        Billing
    }
}
