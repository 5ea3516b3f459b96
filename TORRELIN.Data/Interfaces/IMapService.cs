using System.Collections.Generic;
using TORRELIN.Data.Models;

namespace TORRELIN.Data.Interfaces
{
    /// <summary>
    /// Declares GetLocation, which takes LatLong points, x0, y0, an int radius and a count that
    /// defaults to 3, and returns a list of LatLong.
    /// </summary>
    public interface IMapService
    {
        List<LatLong> GetLocation(List<LatLong> Latlongs, double x0, double y0, int radius, int count = 3);
    }
}
