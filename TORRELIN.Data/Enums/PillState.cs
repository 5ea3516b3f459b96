namespace TORRELIN.Data.Enums
{
    /// <summary>
    /// Eight display states numbered 0 to 7. default(PillState) is Error, so an unset value of this
    /// type reads as Error.
    /// </summary>
    public enum PillState
    {
        Error,
        Warning,
        Edit,
        Success,
        Busy,
        SuccessEdit,
        Billed,
        BilledInDetails
    }
}
