/*
 * Declares one parameterless FocusElement method.
 */
namespace TORRELIN.Data.Interfaces
{
    public interface IFocusable
    {
        void FocusElement();
    }
}
