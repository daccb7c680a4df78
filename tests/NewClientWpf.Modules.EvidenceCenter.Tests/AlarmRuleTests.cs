using System;
using System.Linq;
using System.Runtime.InteropServices;
using NewClientWpf.Model;
using NewClientWpf.Modules.EvidenceCenter.Behavior;
using NewClientWpf.Modules.EvidenceCenter.Dto;
using NewClientWpf.Modules.EvidenceCenter.Model;
using NewClientWpf.Util.Extensions;
using Xunit;

namespace NewClientWpf.Modules.EvidenceCenter.Tests
{
    public class AlarmRuleTests
    {
        /// <summary>
        /// The export drops an alarm that an overlapping page brings again and keeps the first one
        /// fetched; an alarm of another type with the same process id stays.
        /// </summary>
        [Fact]
        public void RepeatedAlarmsAreExportedOnceInFetchOrder()
        {
            var first = new PeripheralAlarmModel { ProcessId = 11, AlarmId = 5, MainType = 100, AlarmTypeId = 2, DevName = "bus 1" };
            var again = new PeripheralAlarmModel { ProcessId = 11, AlarmId = 5, MainType = 100, AlarmTypeId = 2, DevName = "bus 1" };
            var other = new PeripheralAlarmModel { ProcessId = 11, AlarmId = 5, MainType = 100, AlarmTypeId = 3, DevName = "bus 1" };

            var kept = new[] { first, again, other }.Distinct(new PeripheralAlarmComparer()).ToList();

            Assert.Equal(2, kept.Count);
            Assert.Same(first, kept[0]);
            Assert.Same(other, kept[1]);
        }

        /// <summary>
        /// An alarm brought again with another description and position is still the same alarm
        /// and is exported once.
        /// </summary>
        [Fact]
        public void AnAlarmDifferingOnlyInOtherFieldsIsExportedOnce()
        {
            var first = new PeripheralAlarmModel { ProcessId = 11, AlarmId = 5, MainType = 100, AlarmTypeId = 2, MainTypeDesc = "ADAS", Lat = 22.5 };
            var again = new PeripheralAlarmModel { ProcessId = 11, AlarmId = 5, MainType = 100, AlarmTypeId = 2, MainTypeDesc = "DSM", Lat = 23.1 };

            var kept = new[] { first, again }.Distinct(new PeripheralAlarmComparer()).ToList();

            Assert.Same(first, Assert.Single(kept));
        }

        /// <summary>
        /// A 64-byte record of an alarm's track file, read as the analysis reads it (marshalled to
        /// AlarmTrackData_S), gives the block numbers, position, speed and time in host units; the
        /// map point is signed south and west by the status bits.
        /// </summary>
        [Fact]
        public void TrackFileRecordBecomesTheMapPoint()
        {
            var record = new byte[64];
            PutInt(record, 0, 3);            // blocks
            PutInt(record, 4, 2);            // this block
            PutInt(record, 12, 0x0C);        // status: south and west
            PutInt(record, 16, 22543210);    // latitude
            PutInt(record, 20, 114057868);   // longitude
            record[26] = 0x02; record[27] = 0x8F;   // speed 655 tenths
            record[28] = 0x00; record[29] = 0x5A;   // direction 90
            new byte[] { 0x24, 0x03, 0x05, 0x08, 0x09, 0x07 }.CopyTo(record, 30);

            var ptr = Marshal.AllocHGlobal(record.Length);
            AlarmTrackDataModel model;
            try
            {
                Marshal.Copy(record, 0, ptr, record.Length);
                model = AlarmTrackDataDto.ConvertDto(ptr.IntPtrToStruct<AlarmTrackData_S>());
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            model.DevId = "A1";

            Assert.Equal(3, model.DataBlockNum);
            Assert.Equal(2, model.CurrentBlockIndex);
            Assert.Equal(655, model.GpsSpeed);
            Assert.Equal(90, model.GpsDirection);
            Assert.Equal(new DateTime(2024, 3, 5, 8, 9, 7), model.GpsTime);
            var point = AlarmTrackDataDto.ConvertToJson(model);
            Assert.Equal("-22.543210", point.Latitude);
            Assert.Equal("-114.057868", point.Longitude);
            Assert.False(point.IsAlarm);
            Assert.Equal("A1", point.DevId);
        }

        private static void PutInt(byte[] buffer, int offset, int value)
        {
            var bytes = BitConverter.GetBytes(value);
            Array.Reverse(bytes);
            bytes.CopyTo(buffer, offset);
        }
    }
}
