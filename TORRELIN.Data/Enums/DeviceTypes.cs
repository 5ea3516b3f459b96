/*
 * Four device kinds, two for each platform, numbered 0 to 3; default(DeviceTypes) is iOS_iPhone.
 */
namespace TORRELIN.Data.Enums
{
    public enum DeviceTypes
    {
        iOS_iPhone,
        iOS_iPad,
        Android_Phone,
        Android_Tablet
    }
}
