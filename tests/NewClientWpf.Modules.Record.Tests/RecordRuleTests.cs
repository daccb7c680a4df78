using System;
using NewClientWpf.Model;
using NewClientWpf.Modules.Record.View;
using Xunit;

namespace NewClientWpf.Modules.Record.Tests
{
    public class RecordRuleTests
    {
        [Fact]
        public void TheRecordMapStartsFromACopyOfTheUsersMapSettings()
        {
            // RecordMultipleView.InitlizeMap copies the user's map settings before turning its
            // tools off.
            var users = new UserMapConfigModel { MapType = 2, Longitude = 1135000000, Latitude = 225000000, Zoom = 12, ShowTool = true, ClickAble = true };
            var copy = new UserMapConfigModel();

            copy.MemberClone(users);
            copy.ShowTool = false;

            Assert.Equal(2, copy.MapType);
            Assert.Equal(1135000000, copy.Longitude);
            Assert.Equal(225000000, copy.Latitude);
            Assert.Equal(12, copy.Zoom);
            Assert.True(copy.ClickAble);
            Assert.True(users.ShowTool);
        }

        [Fact]
        public void CloningAnAlarmSkipsItsComputedKey()
        {
            var alarm = new AlarmInfoModel { DevId = "10001", MainTpe = 1, DevAlarmType = 2, AlarmTime = new DateTime(2024, 5, 1, 8, 30, 0) };
            var copy = new AlarmInfoModel();
            var peripheral = new PeripheralAlarmModel();

            copy.MemberClone(alarm);
            peripheral.DiffMemberClone(alarm);

            Assert.Equal(alarm.UniqueKey, copy.UniqueKey);
            Assert.Equal("10001", peripheral.DevId);
        }
    }
}
