/*
 * Declares a bool GPS check and a parameterless OpenSettings method.
 */
namespace TORRELIN.Data.Interfaces
{
    public interface IGpsService
    {
        bool IsGpsTurnedOn();
        void OpenSettings();
    }
}
