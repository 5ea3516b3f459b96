/*
 * Declares one parameterless bool check, IsThirdPartyKeyboardUsed.
 */
namespace TORRELIN.Data.Interfaces
{
    public interface IKeyboardService
    {
        bool IsThirdPartyKeyboardUsed();
    }
}
