namespace TORRELIN.Data.Interfaces
{
    /// <summary>
    /// Declares one method, OpenAppOrStore, that takes a package name string.
    /// </summary>
    public interface IOpenCMA
    {
        void OpenAppOrStore(string packageName);
    }
}
