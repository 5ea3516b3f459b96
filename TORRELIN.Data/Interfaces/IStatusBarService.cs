/*
 * Declares setting the status bar from a System.Drawing.Color and a dark-tint flag, plus
 * parameterless hide and show.
 */
namespace TORRELIN.Data.Interfaces
{
    public interface IStatusBarService
    {
        void SetStatusBarColor(System.Drawing.Color color,bool darkStatusBarTint);
        void HideStatusBar();
        void ShowStatusBar();
    }
}
