namespace TORRELIN.Data.Interfaces
{
    /// <summary>
    /// Declares one parameterless bool check, IsRootedDevice.
    /// </summary>
    public interface ISecurityService
    {
        bool IsRootedDevice();
    }
}
