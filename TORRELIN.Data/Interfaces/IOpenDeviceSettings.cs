namespace TORRELIN.Data.Interfaces
{
    /// <summary>
    /// Declares one parameterless method, OpenInputMethodSettings.
    /// </summary>
    public interface IOpenDeviceSettings
    {
        void OpenInputMethodSettings();
    }
}
