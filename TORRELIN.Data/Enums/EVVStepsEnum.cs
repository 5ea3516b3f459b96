/*
 * Two steps, with GPS as 0 and SecurityToken as 1, so default(EVVStepsEnum) is GPS.
 */
namespace TORRELIN.Data.Enums
{
    public enum EVVStepsEnum
    {
        GPS,
        SecurityToken,
    }
}
