/*
 * Declares accessibility hooks: a bool check for whether accessibility is enabled, an announcement
 * that takes a string, and focusing a Xamarin.Forms View.
 */
using Xamarin.Forms;

namespace TORRELIN.Data.Interfaces
{
    public interface IAccessibilityHelper
    {
        bool IsAccessibilityEnabled();
        void Announcement(string announcement);
        void FocusedElement(View view);
    }
}
