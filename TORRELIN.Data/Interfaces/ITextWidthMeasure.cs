/*
 * Declares calculateTextWidth, which returns a double for a given string.
 */
namespace TORRELIN.Data.Interfaces
{
    public interface ITextWidthMeasure
    {
        double calculateTextWidth(string text);
    }
}
