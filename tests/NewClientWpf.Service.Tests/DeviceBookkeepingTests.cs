using System;
using System.Linq;
using System.Reflection;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Service;
using Xunit;

/// <summary>
/// The device list, state and alarm bookkeeping that the tree, the map and the monitor read.
/// Each test uses device ids of its own, since the managers are shared singletons.
/// </summary>
public class DeviceBookkeepingTests
{
    [Fact]
    public void DeviceListKeepsTheFirstDeviceOfAnIdAndReportsOnlyOnlineChanges()
    {
        var manager = DeviceManager.Instance;
        var first = new DeviceModel { DevID = "list-1", DevName = "first" };
        manager.AddDevice(first);
        manager.AddDevice(new DeviceModel { DevID = "list-1", DevName = "second" });
        manager.AddDevice(new DeviceModel { DevID = "list-2", IOnline = 1 });

        Assert.Same(first, manager.GetDevice("list-1"));
        Assert.Single(manager.Devices, d => d.DevID == "list-1");

        var changed = manager.UpdateDevOnOfflineStatus(new[]
        {
            new DevOnOrOfflineModel { DevIdNo = "list-1", Online = 1 },
            new DevOnOrOfflineModel { DevIdNo = "list-2", Online = 1 },
            new DevOnOrOfflineModel { DevIdNo = "unknown", Online = 1 }
        });
        Assert.Equal(new[] { "list-1" }, changed.Select(d => d.DevID));
        Assert.Equal(1, first.IOnline);

        manager.DeleteDevice("list-1");
        Assert.Null(manager.GetDevice("list-1"));
        Assert.DoesNotContain(first, manager.Devices);
    }

    [Fact]
    public void StateIsKeptOnlyForListedDevicesAndOnlyReplacedByANewerFix()
    {
        var manager = DeviceManager.Instance;
        manager.AddDevice(new DeviceModel { DevID = "state-1" });
        var time = new DateTime(2024, 5, 1, 8, 0, 0);
        var stored = new VehicleStateModel { DevId = "state-1", GpsTime = time, Speed = 10, uiStatus = new uint[] { 0, 0, 0x305, 0 } };

        manager.UpdateVehicleStatus(new VehicleStateModel { DevId = "state-unlisted", GpsTime = time, uiStatus = new uint[4] });
        manager.UpdateVehicleStatus(stored);
        manager.UpdateVehicleStatus(new VehicleStateModel { DevId = "state-1", GpsTime = time.AddMinutes(-1), Speed = 20, uiStatus = new uint[4] });

        Assert.Null(manager.GetStatus("state-unlisted"));
        Assert.Same(stored, manager.GetStatus("state-1"));
        Assert.Equal(10u, stored.Speed);
        // The video lost flags are the low byte of the third status word.
        Assert.Equal(0x05u, manager.GetDevice("state-1").VideoLostFlag);

        manager.UpdateVehicleStatus(new VehicleStateModel { DevId = "state-1", GpsTime = time.AddMinutes(1), Speed = 30, uiStatus = new uint[4] });
        Assert.Same(stored, manager.GetStatus("state-1"));
        Assert.Equal(30u, stored.Speed);
    }

    [Fact]
    public void JtVehicleStatusFollowsOnlineAlarmsAndFlags()
    {
        var manager = DeviceManager.Instance;
        Assert.Equal(0, manager.GetJtVehileStatus(null, true));
        Assert.Equal(1, manager.GetJtVehileStatus(null, false));
        Assert.Equal(3, manager.GetJtVehileStatus(new JtVehicleStateModel { DevId = "jt-1", VehicleFlag = 3, DevAlarmInfo = "overspeed" }, true));
        Assert.Equal(9, manager.GetJtVehileStatus(new JtVehicleStateModel { DevId = "jt-1", VehicleFlag = 3 }, true));
        Assert.Equal(10, manager.GetJtVehileStatus(new JtVehicleStateModel { DevId = "jt-1", VehicleFlag = 4 }, true));
        Assert.Equal(1, manager.GetJtVehileStatus(new JtVehicleStateModel { DevId = "jt-1", VehicleFlag = 1 }, false));

        // A platform alarm of a reporting vehicle counts too.
        DeviceAlarmManager.Instance.AddOrUpdateJtDevPlatformAlarmStatus("jt-2", "341", "fatigue", true);
        Assert.Equal(3, manager.GetJtVehileStatus(new JtVehicleStateModel { DevId = "jt-2", IsReporting = true }, true));
    }

    [Fact]
    public void AlarmTextsAreJoinedPerVehicleAndClearedWhenTheAlarmEnds()
    {
        var alarms = DeviceAlarmManager.Instance;
        var device = new DeviceModel { DevID = "alarm-1" };

        alarms.AddOrUpdateDevAlarmStatus("alarm-1", "2", "video lost: ch1");
        alarms.AddOrUpdateSecurityAlarmStatus("alarm-1", "25601", "fatigue driving", 1);
        Assert.Equal("video lost: ch1,fatigue driving", alarms.GetVehicleAlarmInfo(null, device));
        Assert.Equal("video lost: ch1", alarms.GetJtVehicleAlarmInfoByType("alarm-1", "2", false));

        // An empty status text and an end flag clear the alarm.
        alarms.AddOrUpdateDevAlarmStatus("alarm-1", "2");
        alarms.AddOrUpdateSecurityAlarmStatus("alarm-1", "25601", "fatigue driving", 0);
        Assert.Equal("", alarms.GetVehicleAlarmInfo(null, device));
        Assert.Equal("", alarms.GetVehicleAlarmInfo(null, null));

        alarms.AddOrUpdateJtDevAlarmStatus("alarm-2", "1", "emergency", true);
        alarms.AddOrUpdateJtDevReportAlarmStatus("alarm-2", "2", "overspeed", true);
        Assert.Equal("emergency", alarms.GetJtDevAlarmStatus("alarm-2"));
        Assert.Equal("emergency,overspeed", alarms.GetJtVehicleAlarmInfo("alarm-2"));
        Assert.Equal("overspeed", alarms.GetJtVehicleAlarmInfoByType("alarm-2", "2", true));
        Assert.Equal("", alarms.GetJtVehicleAlarmInfoByType("alarm-2", "2", false));

        // The report alarms last until the report ends; the reported ones until the next status.
        JtVehicleStateManager.Instance.ResetReportStatus("alarm-2");
        Assert.Equal("emergency", alarms.GetJtVehicleAlarmInfo("alarm-2"));
        alarms.ClearJtDevAlarms("alarm-2");
        alarms.AddOrUpdateJtDevAlarmStatus("alarm-2", "3", "fatigue", true);
        alarms.AddOrUpdateJtDevAlarmStatus("alarm-2", "3", "", false);
        Assert.Equal("", alarms.GetJtVehicleAlarmInfo("alarm-2"));
    }

    [Fact]
    public void RecentAlarmLoadContinuesOnceWhetherTheRequestIsAnsweredOrFails()
    {
        var manager = DeviceManager.Instance;
        typeof(DeviceManager).GetField("_jt808NetService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, TestServices.Socket);
        var load = typeof(DeviceManager).GetMethod("GetDeviceRecentlyAlarms", BindingFlags.NonPublic | BindingFlags.Instance);
        var done = 0;

        TestServices.Socket.Reply = r => "{\"status\":0,\"data\":[]}";
        load.Invoke(manager, new object[] { (Action)(() => done++) });
        Assert.Equal(1, done);
        TestServices.Socket.Reply = null;
        load.Invoke(manager, new object[] { (Action)(() => done++) });
        Assert.Equal(2, done);
    }
}
