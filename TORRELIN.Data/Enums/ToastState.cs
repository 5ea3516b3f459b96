namespace TORRELIN.Data.Enums
{
    /// <summary>
    /// Four toast states numbered 0 to 3, so default(ToastState) is Error.
    /// </summary>
    public enum ToastState
    {
        Error,
        Warning,
        Info,
        Success
    }
}
