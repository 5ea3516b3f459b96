/*
 * Declares a single parameterless Get method that returns a string.
 */
namespace TORRELIN.Data.Interfaces
{
    public interface IBaseUrl { string Get(); }
}
