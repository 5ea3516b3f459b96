namespace TORRELIN.Data.Enums
{
    /// <summary>
    /// Three form fields numbered 0 to 2 in order, so default(FormField) is Email.
    /// </summary>
    public enum FormField
    {
        Email,
        Password,
        ConfirmPassword
    }
}
