/*
 * Tests services that need no server: LogService writing buffered text to a named file, MapService
 * generating points around a centre, Utils.FormatAddress, and Rule's change notifications. Each
 * test uses a singleton or a new object directly and checks the results in memory or in the stored
 * file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TORRELIN.Core;
using TORRELIN.Data.Models;
using Xunit;

namespace TORRELIN.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void LogServiceAppendsBufferedTextReadsItBackAndClearsIt()
        {
            string fileName = "log-" + Guid.NewGuid() + ".txt";
            var log = LogService.Instance;
            // LogToFile writes the text buffered in logBuilder and empties the builder, as the
            // later check for an empty builder shows.
            log.logBuilder.Append("first line\n");

            log.LogToFile(fileName);
            log.LogTextToFile("second line", fileName);

            string stored = log.GetStoredText(fileName);
            Assert.StartsWith("first line\n", stored);
            // Text passed to LogTextToFile is expected to end the file after a space, with a
            // newline added.
            Assert.EndsWith(" second line\n", stored);
            Assert.Equal("", log.logBuilder.ToString());
            log.ClearData(fileName);
            Assert.Null(log.GetStoredText(fileName));
        }

        [Fact]
        public void MapServiceMakesCountPointsWithinTheRadius()
        {
            double x0 = -73.98, y0 = 40.75;
            int radius = 500;

            var points = MapService.Instance.GetLocation(new List<LatLong>(), x0, y0, radius, 5);

            Assert.Equal(5, points.Count);
            foreach (var point in points)
            {
                // Converts degree offsets to metres at about 111000 m per degree and shrinks
                // longitude by the cosine of the latitude; at 40.75° that factor is about 0.758.
                // The 0.001 tolerance absorbs rounding.
                double north = (point.Lat - y0) * 111000;
                double east = (point.Long - x0) * 111000 * Math.Cos(y0 * Math.PI / 180);
                Assert.True(Math.Sqrt(north * north + east * east) <= radius + 0.001);
            }
        }

        [Fact]
        public void MapServiceReturnsANonEmptyListUnchanged()
        {
            var given = new List<LatLong> { new LatLong { Lat = 1, Long = 2 } };

            var points = MapService.Instance.GetLocation(given, 10, 20, 500);

            Assert.Same(given, points);
            Assert.Single(points);
        }

        [Fact]
        public void FormatAddressJoinsAPartAndDropsAnEmptyOne()
        {
            // A non-empty part comes back followed by a comma and a space, while empty and null
            // both give an empty string.
            Assert.Equal("12 Main St, ", Utils.FormatAddress("12 Main St"));
            Assert.Equal("", Utils.FormatAddress(""));
            Assert.Equal("", Utils.FormatAddress(null));
        }

        [Fact]
        public void RuleRaisesPropertyChangedForRuleStateOnly()
        {
            var rule = new Rule();
            var changed = new List<string>();
            rule.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            rule.RuleState = RuleState.Valid;
            rule.RuleText = "Required";

            Assert.Equal(new[] { "RuleState" }, changed);
        }
    }
}
