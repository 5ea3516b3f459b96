namespace TORRELIN.Data.Interfaces
{
    /// <summary>
    /// Declares three parameterless calls: SetPrivacyContent, StartInit and
    /// DidProvidePrivacyConsent.
    /// </summary>
    public interface IPushNotification
    {
        void SetPrivacyContent();
        void StartInit();
        void DidProvidePrivacyConsent();
    }
}
