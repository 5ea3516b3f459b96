/*
 * Declares one parameterless method; implementers must match its lowercase name, closeApplication.
 */
namespace TORRELIN.Data.Interfaces
{
    public interface ICloseApplication
    {
        void closeApplication();
    }
}
