/*
 * Declares one parameterless method named ReplaceRichTextToPlainText.
 */
namespace TORRELIN.Data.Interfaces
{
    public interface IClipboardService
    {
        void ReplaceRichTextToPlainText();
    }
}
