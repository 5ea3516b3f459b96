/*
 * Declares one parameterless ClearCache method with no return value.
 */
namespace TORRELIN.Data.Interfaces
{
    public interface ICacheService
    {
        void ClearCache();
    }
}
