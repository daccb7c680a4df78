using System;
using System.IO;
using System.Linq;
using NewClientWpf.Model;
using NewClientWpf.Modules.TrackSideBar.Model;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Xunit;

namespace NewClientWpf.Modules.TrackSideBar.Tests
{
    public class TrackHistoryTests
    {
        [Fact]
        public void CacheFile_GivesBackThePointsItWasWrittenWith()
        {
            var point = new TrackModel
            {
                DevId = "10001", RowIndex = 3, GpsTime = new DateTime(2024, 3, 15, 8, 0, 1),
                Latitude = "39.975000", Longitude = "116.337500", LatitudeOrigin = 39.975, LongitudeOrigin = 116.3375,
                IsGpsValid = true, Speed = 42.5, MileageSum = 12.5, Desc = "Speed 42.5", VehicleStatus = 3, IsbBatch = true,
                AlarmInfo = "Overspeed", TempSensors = new short[] { 1, 2, 3, 4 }, AddrRequestId = 77,
            };
            point.Location = "39.975000,116.337500";

            // As the side bar writes a search to GpsDataCache and reads it back to play it again.
            var cached = new TrackCacheModel();
            cached.DiffMemberClone(point);
            var path = Path.GetTempFileName();
            try
            {
                SerializeHelper.Serialize(path, new[] { cached });
                var read = SerializeHelper.Deserialize<TrackCacheModel>(path).Select(t =>
                {
                    var model = new TrackModel();
                    model.DiffMemberClone(t);
                    return model;
                }).Single();

                Assert.Equal(point.DevId, read.DevId);
                Assert.Equal(point.RowIndex, read.RowIndex);
                Assert.Equal(point.GpsTime, read.GpsTime);
                Assert.Equal(point.Latitude, read.Latitude);
                Assert.Equal(point.Longitude, read.Longitude);
                Assert.Equal(point.LatitudeOrigin, read.LatitudeOrigin);
                Assert.True(read.IsGpsValid);
                Assert.Equal(point.Speed, read.Speed);
                Assert.Equal(point.MileageSum, read.MileageSum);
                Assert.Equal(point.Desc, read.Desc);
                Assert.Equal(3, read.VehicleStatus);
                Assert.True(read.IsbBatch);
                Assert.Equal(point.AlarmInfo, read.AlarmInfo);
                Assert.Equal(point.TempSensors, read.TempSensors);
                Assert.Equal(point.Location, read.Location);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
