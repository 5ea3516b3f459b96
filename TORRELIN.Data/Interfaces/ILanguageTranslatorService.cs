namespace TORRELIN.Data.Interfaces
{
    /// <summary>
    /// Declares string-based language detection and translation plus getAuthToken. Translate takes
    /// the text, a detected language and a target language.
    /// </summary>
    public interface ILanguageTranslatorService
    {
        string DetectLanguage(string text);
        string getAuthToken();
        string Translate(string text, string detectedLanguage, string targetLanguage);
    }
}
