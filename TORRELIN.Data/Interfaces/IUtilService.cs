/*
 * Declares one parameterless method, SetThemeMethod.
 */
namespace TORRELIN.Data.Interfaces
{
    public interface IUtilService
    {
        void SetThemeMethod();
    }
}
