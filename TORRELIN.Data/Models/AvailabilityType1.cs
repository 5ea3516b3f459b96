/*
 * Two availability kinds; Regular is 0 and so is the default.
 */
using Newtonsoft.Json;

namespace TORRELIN.Data.Models
{
    public enum AvailabilityType1
    {
        Regular,
        Special
    }
}
