namespace TORRELIN.Data.Enums
{
    /// <summary>
    /// Three authentication kinds numbered 0 to 2, so default(MFATypes) is FaceId.
    /// </summary>
    public enum MFATypes
    {
        FaceId,
        TouchId,
        Fingerprint
    }
}
