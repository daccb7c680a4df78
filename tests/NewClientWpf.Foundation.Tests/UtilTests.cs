using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using NewClientWpf.Data;
using NewClientWpf.Model;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace NewClientWpf.Foundation.Tests
{
    public class UtilTests
    {
        [Fact]
        public void ExcelExportIsReadBackByNpoi()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            var dt = new DataTable("Alarms");
            dt.Columns.Add("Vehicle");
            dt.Columns.Add("Speed");
            dt.Rows.Add("粤B12345", "60.5");
            dt.Rows.Add("V2", DBNull.Value);
            try
            {
                Assert.True(ExcelHelper.ExportExcel(dt, file));
                var read = ExcelHelper.ImportExcelFile(file);
                Assert.Equal(new[] { "A", "B" }, new[] { read.Columns[0].ColumnName, read.Columns[1].ColumnName });
                Assert.Equal(3, read.Rows.Count);
                Assert.Equal("Vehicle", read.Rows[0][0]);
                Assert.Equal("粤B12345", read.Rows[1][0]);
                Assert.Equal("60.5", read.Rows[1][1]);
                Assert.Equal("", read.Rows[2][1]);
                Assert.False(ExcelHelper.ExportExcel(dt.Clone(), file + "2"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ExcelExportOfTwoTablesWithTheSameNameKeepsBoth()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            var first = new DataTable("JT driving data collect data type 22");
            first.Columns.Add("Plate");
            first.Rows.Add("粤B12345");
            var second = first.Clone();
            second.Rows.Add("粤B67890");
            try
            {
                Assert.True(ExcelHelper.ExportExcel(new List<DataTable> { first, second }, file));
                using (var fs = File.OpenRead(file))
                {
                    var book = new HSSFWorkbook(fs);
                    Assert.Equal(2, book.NumberOfSheets);
                    Assert.Equal("粤B67890", book.GetSheetAt(1).GetRow(1).GetCell(0).StringCellValue);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ExcelRowWithEmptyLeadingCellsKeepsItsColumns()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            var book = new XSSFWorkbook();
            var sheet = book.CreateSheet("Devices");
            var header = sheet.CreateRow(0);
            for (int i = 0; i < 3; i++) header.CreateCell(i).SetCellValue("H" + i);
            sheet.CreateRow(1).CreateCell(2).SetCellValue("10086");
            using (var fs = File.Create(file)) book.Write(fs);
            try
            {
                var read = ExcelHelper.ImportExcelFile(file);
                Assert.True(read.Rows[1].IsNull("A"));
                Assert.Equal("10086", read.Rows[1]["C"]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void UnreachableDownloadCallsFailedCallback()
        {
            var failed = false;
            FileDownloadHelper.DownloadFile("http://127.0.0.1:1/a.bin", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin"), 10, null, null, () => failed = true);
            Assert.True(failed);
        }

        [Fact]
        public void BcdTimesDecode()
        {
            // Each group is a BCD byte written in decimal: 18 is 0x12, 89 is 0x59.
            Assert.Equal("12:59:07", "0:18,1:89,2:7".BcdStrToHHmmss());
            Assert.Equal("00:00:00", "0:18".BcdStrToHHmmss());
            Assert.Equal(new DateTime(2021, 3, 15, 12, 30, 45), new byte[] { 0x21, 0x03, 0x15, 0x12, 0x30, 0x45 }.BcdToDateTime());
            Assert.Equal("2021-03-15", new byte[] { 0x20, 0x21, 0x03, 0x15 }.BcdToDateTimeString());
            Assert.Equal(default(DateTime), new byte[] { 0x21, 0x13, 0x45, 0, 0, 0 }.BcdToDateTime());
        }

        [Fact]
        public void AlarmRemindBitsAboveThirtyOneMapOnlyAccAlarms()
        {
            var actions = AlarmActionHelper.Instance;
            actions.AlarmRemindSound = BitHelper.BitSet(33, 0L) | (long)BitHelper.BitSet(2, 0);
            Assert.True(actions.CanAlarmRemindSound(239));
            Assert.True(actions.CanAlarmRemindSound(2));
            Assert.False(actions.CanAlarmRemindSound(238));
            Assert.False(actions.CanAlarmRemindSound(3));
        }

        [Fact]
        public void OldClientActionFileKeepsItsEnableFlags()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            // One DevArmAction_S record of device 7 whose urgency button action has video on.
            var record = new byte[Marshal.SizeOf(typeof(DevArmAction_S))];
            record[0] = 7;
            record[(int)Marshal.OffsetOf(typeof(DevArmAction_S), "UrgencyButton") + (int)Marshal.OffsetOf(typeof(AlarmAction_S), "V_Video")] = 1;
            try
            {
                File.WriteAllBytes(Path.Combine(dir, "action"), record);
                AlarmActionHelper.Instance.LoadOldClientAlarmActionFile(dir, new Dictionary<int, string> { { 7, "old-7" } });
                var urgency = AlarmActionHelper.Instance.GetAlarmSavedActionByDevId("old-7", "2,52");
                Assert.Equal(1, urgency.cSetBit);
                Assert.True(urgency.VideoEnable);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AlarmShieldTranslatesJt808BitsThroughItsTable()
        {
            // JT/T 808 alarm word in status word 3: bit 0 urgency (2), bit 29 and 30 collision (219).
            var alarms = CommonHelper.GetThirdPartyIvmsAlarm(new uint[] { 0, 0, 0, 1u | 1u << 29 | 1u << 30 | 1u << 31 });
            Assert.Equal(new[] { 2, 219, 219 }, alarms);

            File.WriteAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.ini"), new[] { "[ALARM]", "Shield=219,11" });
            AlarmShieldHelper.ReadAlarmShieldSetting();
            Assert.True(AlarmShieldHelper.IsAlarmShield(30, true));
            Assert.True(AlarmShieldHelper.IsAlarmShield(11));
            Assert.False(AlarmShieldHelper.IsAlarmShield(11, true));
        }

        [Fact]
        public void IniWritesKeepOtherLinesAndSections()
        {
            var file = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(file, new[] { "; client", "[VIDEO]", "MaxVideo=16", "", "[MAP]", "MAPTYPE=3" });
                Assert.True(IniFileHelper.WriteIniData("video", "BufferTime1", "5", file));
                Assert.True(IniFileHelper.WriteIniData("MAP", "maptype", "9", file));
                Assert.True(IniFileHelper.WriteIniData("ALARM", "Shield", "2", file));
                Assert.Equal("5", IniFileHelper.ReadIniData("VIDEO", "BufferTime1", "0", file));
                Assert.Equal("16", IniFileHelper.ReadIniData("VIDEO", "MaxVideo", "0", file));
                Assert.Equal("9", IniFileHelper.ReadIniData("MAP", "MAPTYPE", "0", file));
                Assert.Equal("x", IniFileHelper.ReadIniData("MAP", "Missing", "x", file));
                Assert.Equal("; client", File.ReadAllLines(file)[0]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void StatusPushFillsTheStateInNativeUnits()
        {
            var state = new VehicleStateModel();
            var json = JToken.Parse("{\"dateTime\":\"2024-05-06 07:08:09\",\"speed\":45.6,\"mileage\":12.345,\"angle\":90," +
                                    "\"loc\":{\"lng\":113.5,\"lat\":22.25},\"ivmsStatus\":{\"status0\":3,\"status1\":16777216,\"status2\":0,\"status3\":0}}");
            VehicleStatusHelper.GetVehiStatusFromJson(json, state, null);
            Assert.Equal(456u, state.Speed);
            Assert.Equal(12345u, state.LiCheng);
            Assert.Equal(113500000, state.Longitude);
            Assert.Equal(22250000, state.Latitude);
            Assert.Equal(1u, state.AccSattus);
            Assert.Equal(1u, state.DoorLockStatus);
            Assert.True(CommonHelper.IsValidGps(state));
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), state.LastValidGpsTime);
        }

        [Fact]
        public void MapCoordinatesConvertAndBack()
        {
            double lng = 0, lat = 0, backLng = 0, backLat = 0;
            PositionToAddressHelper.ConvertGps((int)MapType.MapType_Amap, 114.0579, 22.5431, ref lng, ref lat);
            Assert.True(Math.Abs(lng - 114.0579) > 1e-3);
            PositionToAddressHelper.ConverBackGps((int)MapType.MapType_Amap, lng, lat, ref backLng, ref backLat);
            Assert.Equal(114.0579, backLng, 4);
            Assert.Equal(22.5431, backLat, 4);
        }

        [Fact]
        public void RequestTagsAndJsonLookups()
        {
            Assert.Equal(0xCBF43926u, Crc32Helper.Instance.GetCRC32Str("123456789"));
            var o = JObject.Parse("{\"status\":0,\"data\":{\"indexId\":\"7\",\"name\":null}}");
            Assert.Equal(7u, o.GetToken<uint>("$.data.indexId"));
            Assert.Equal(-1, o.GetToken("$.data.AdasAuth", -1));
            Assert.Equal("n/a", o.GetToken("$.data.name", "n/a"));
            Assert.Null(JsonHelper.DeserializeJsonToObject<VehicleStateModel>("{not json"));
        }
    }
}
