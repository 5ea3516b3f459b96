namespace TORRELIN.Data.Interfaces
{
    /// <summary>
    /// Declares two parameterless methods, Landscape and Portrait.
    /// </summary>
    public interface IOrientationService
    {
        void Landscape();
        void Portrait();
    }
}
