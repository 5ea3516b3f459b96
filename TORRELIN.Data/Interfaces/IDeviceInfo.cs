/*
 * Declares device queries. GetSystemVersion returns a bool while GetOSVersion returns a string, so
 * the two are not interchangeable.
 */
namespace TORRELIN.Data.Interfaces
{
    public interface IDeviceInfo
    {
        bool GetSystemVersion();
        string GetCellPhoneProvider();
        string GetDeviceIdentifier();
        string GetOSVersion();
        string GetDeviceName();
    }
}
