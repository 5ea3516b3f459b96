/*
 * One position as two doubles, latitude then longitude, with no range check.
 */
namespace TORRELIN.Data.Models
{
    public class LatLong
    {
        public double Lat { get; set; }
        public double Long { get; set; }
    }
}
