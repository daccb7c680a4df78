using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using NewClientWpf.Modules.TrackSideBar.Model;
using Xunit;

namespace NewClientWpf.Modules.TrackSideBar.Tests
{
    public class NmeaParserTests
    {
        private static List<NMEAGnssData> Parse(ref DateTime min, ref DateTime max, params string[] lines)
        {
            var path = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(path, lines);
                var items = new List<NMEAGnssData>();
                Assert.True(NMEAParser.Parse(path, items, ref min, ref max));
                return items;
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Parse_ReadsFixPositionSpeedCourseTimeAndAntennaFromLog()
        {
            var min = DateTime.MaxValue;
            var max = DateTime.MinValue;
            var items = Parse(ref min, ref max,
                "$GPGGA,134137.000,3958.5000,N,11620.2500,E,1,09,0.9,52.3,M,,,,*47",
                "$GPRMC,134137.000,A,3958.5000,N,11620.2500,E,10.0,359.9,150324,,,A*6C",
                "$GPTXT,01,01,02,ANTSTATUS=OK",
                "$GPGSV,3,1,12,01,40,083,46*7A",
                "$GNRMC,134139.000,V,,,,,,,150324,,,N*53");

            Assert.Equal(3, items.Count);
            Assert.Equal(9, items[0].Satellite);
            Assert.Equal(52.3, items[0].Altitude, 6);

            var fix = items[1];
            Assert.True(fix.GPSValid);
            Assert.Equal(new DateTime(2024, 3, 15, 13, 41, 37), fix.GPSTime);
            Assert.Equal(39.975, fix.Lat, 6);
            Assert.Equal(116.3375, fix.Lng, 6);
            Assert.Equal(18.52, fix.Speed, 6);
            Assert.Equal(359, fix.Angle);
            Assert.Equal("OK", fix.ANTStatus);

            var noFix = items[2];
            Assert.False(noFix.GPSValid);
            Assert.Equal(0.0, noFix.Lat);
            Assert.Equal(0.0, noFix.Speed);
            Assert.Equal(new DateTime(2024, 3, 15, 13, 41, 37), min);
            Assert.Equal(new DateTime(2024, 3, 15, 13, 41, 39), max);
        }

        [Fact]
        public void Parse_SkipsShortSentencesAndReadsSouthWestAndBadNumbersAsZero()
        {
            var min = DateTime.MaxValue;
            var max = DateTime.MinValue;
            var items = Parse(ref min, ref max,
                "$GPGGA,134137.000,3958.5000,N",
                "$GPRMC,010203.000,A,3345.0000,S,07030.0000,W,abc,xyz,010124,,,A",
                "$GNGLL,3345.0000,S,07030.0000,W,010203.000,A,A",
                "$GPRMC,010204.000,A,3345");

            var fix = Assert.Single(items);
            Assert.Equal(-33.75, fix.Lat, 6);
            Assert.Equal(-70.5, fix.Lng, 6);
            Assert.Equal(0.0, fix.Speed);
            Assert.Equal(0, fix.Angle);
            Assert.Equal(" - ", fix.ANTStatus);
            Assert.Equal(new DateTime(2024, 1, 1, 1, 2, 3), max);
            Assert.Equal(DateTime.MinValue, NMEAParser.ParseDateTime("0101", "010203.000"));
            Assert.Equal(DateTime.MinValue, NMEAParser.ParseDateTime("010124", ""));
        }

        [Fact]
        public void Parse_SkipsAShortFirstRmcAndTheTextAfterIt()
        {
            var min = DateTime.MaxValue;
            var max = DateTime.MinValue;
            var items = Parse(ref min, ref max,
                "$GPRMC,010203.000,A,3345",
                "$GPTXT,01,01,02,ANTSTATUS=OK",
                "$GPRMC,010204.000,A,3345.0000,S,07030.0000,W,10.0,90.0,010124,,,A");

            var fix = Assert.Single(items);
            Assert.Null(fix.ANTStatus);
            Assert.Equal(new DateTime(2024, 1, 1, 1, 2, 4), min);
            Assert.Equal(new DateTime(2024, 1, 1, 1, 2, 4), max);
        }

        [Fact]
        public void Parse_ReadsTheTimeOfAnRmcWithoutFraction()
        {
            var min = DateTime.MaxValue;
            var max = DateTime.MinValue;
            Parse(ref min, ref max,
                "$GPRMC,010203,A,3345.0000,S,07030.0000,W,10.0,90.0,010124,,,A");

            Assert.Equal(new DateTime(2024, 1, 1, 1, 2, 3), min);
            Assert.Equal(new DateTime(2024, 1, 1, 1, 2, 3), max);
        }

        [Fact]
        public void Fields_ReadTheSameInACommaDecimalLocale_AndFractionIsPartOfSecond()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal(39.975, NMEAParser.ParseLatLng("3958.5000", true), 6);
                Assert.Equal(12.5, NMEAParser.StrToDoubleDef("12.5"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal(500, NMEAParser.ParseDateTime("150324", "134137.5").Millisecond);
            Assert.Equal(250, NMEAParser.ParseDateTime("150324", "134137.25").Millisecond);
            Assert.Equal(0, NMEAParser.ParseDateTime("150324", "134137.000").Millisecond);
        }
    }
}
