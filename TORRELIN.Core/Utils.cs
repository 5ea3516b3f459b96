/*
 * Adds a comma and space after a non-empty address part; null or empty gives an empty string.
 */
namespace TORRELIN.Core
{
    public static class Utils
    {
        public static string FormatAddress(string addressParameter)
        {
            if (!string.IsNullOrEmpty(addressParameter))
            {
                return addressParameter + ", ";
            }

            return string.Empty;
        }
    }
}
