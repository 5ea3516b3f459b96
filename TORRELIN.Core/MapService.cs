/*
 * Produces random map points around a centre. When the given list is empty, it is filled with
 * count points spread evenly over a circle of radius metres around longitude x0 and latitude y0. A
 * non-empty list is returned unchanged, and errors are reported to LoggerService instead of
 * thrown.
 */
using System;
using System.Collections.Generic;
using TORRELIN.Data.Interfaces;
using TORRELIN.Data.Models;

namespace TORRELIN.Core
{
    public class MapService : IMapService
    {
        public static MapService Instance { get; } = new MapService();

        public List<LatLong> GetLocation(List<LatLong> Latlongs, double x0, double y0, int radius, int count = 3)
        {
            try
            {

                if (Latlongs.Count == 0)
                {
                    Random random = new Random();
                    // Generate S Point Near C Point
                    for (Int32 i = 0; i < count; i++)
                    {
                        // Convert Radius From Meters To Degrees
                        double rd = radius / 111000f;

                        double u = random.NextDouble();
                        double v = random.NextDouble();

                        // Taking the square root of u spreads the points evenly over the disc's
                        // area instead of bunching them near the centre.
                        double w = rd * Math.Sqrt(u);
                        double t = 2 * Math.PI * v;
                        double x = w * Math.Cos(t);
                        double y = w * Math.Sin(t);

                        // A degree of longitude shrinks by cos(latitude), so the east-west offset
                        // is widened; at latitude 60 it is doubled.
                        double xc = x / Math.Cos(y0 * Math.PI / 180);

                        LatLong ln = new LatLong()
                        {
                            Lat = y + y0,
                            Long = xc + x0
                        };
                        Latlongs.Add(ln);
                    }
                }
            }
            catch (Exception ex)
            {

                LoggerService.Instance.TrackError(ex);
            }
            return Latlongs;
        }
    }
}
