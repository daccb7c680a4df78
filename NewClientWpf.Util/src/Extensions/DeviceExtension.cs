using System.Linq;
using NewClientWpf.Model;

namespace NewClientWpf.Util.Extensions
{
    /// <summary>
    /// The state texts the map and the device list show for a device.
    /// </summary>
    public static class DeviceExtension
    {
        public static bool IsJtDev(DeviceModel device)
        {
            return device != null && device.DevType.IsJtDev();
        }

        public static string GetOnlineStatus(this int online)
        {
            return ResourceHelper.FindKey(online == 1 ? "Online" : "Offline");
        }

        public static string GetAccStatus(this uint acc)
        {
            return ResourceHelper.FindKey(acc == 1 ? "AccOn" : "AccOff");
        }

        /// <summary>
        /// The mobile network of a device (NetworkType), shown for online devices.
        /// </summary>
        public static string GetNetworkTypeStatus(this uint networkType, VehicleNode node)
        {
            if (node != null && node.IsOnline != 1) return string.Empty;
            return ResourceHelper.FindKey("NetworkType" + networkType);
        }

        /// <summary>
        /// Whether the map offers the vehicle menu: not for devices whose data comes from a third
        /// platform (device type 11).
        /// </summary>
        public static bool ShowMapVehicleMenu(this int devType, int protocolType)
        {
            return devType != 11;
        }

        /// <summary>
        /// The OBD readings of a state, when it has any.
        /// </summary>
        public static string GetObdStatus(this VehicleStateModel state)
        {
            if (state == null || (state.ObdSpeed == 0 && state.ObdRpm == 0)) return string.Empty;
            return $"{ResourceHelper.FindKey("ObdSpeed")}:{state.ObdSpeed},{ResourceHelper.FindKey("ObdEngineRpm")}:{state.ObdRpm}";
        }

        /// <summary>
        /// The state column of the map tip: monitor state and other states.
        /// </summary>
        public static string GetMapVehicleStatus(this DeviceModel device, VehicleStateModel state, VehicleNode node)
        {
            return new[] { VehicleStatusHelper.GetMonitorVehicleStatus(device, state), VehicleStatusHelper.GetMonitorVehicleOtherStatus(device, state, device?.MapOBDStatus) }
                .JoinTogether(',');
        }

        /// <summary>
        /// The map tip of a device with a server state.
        /// </summary>
        public static string GetVehicleStatusDesc(this DeviceModel device, VehicleStateModel state)
        {
            if (device == null) return string.Empty;
            return string.Join("<br/>", new[]
            {
                $"<b>{device.DevName}</b>",
                $"{ResourceHelper.FindKey("GpsTime")}:{device.TimeGPS}",
                $"{ResourceHelper.FindKey("Speed")}:{device.Spd}",
                string.IsNullOrEmpty(device.MapVehicleStatus) ? null : $"{ResourceHelper.FindKey("Status")}:{device.MapVehicleStatus}",
                string.IsNullOrEmpty(device.AlarmInfo) ? null : $"{ResourceHelper.FindKey("AlarmInfo")}:{device.AlarmInfo}",
                $"{ResourceHelper.FindKey("Location")}:{device.Location}"
            }.Where(s => s != null));
        }

        /// <summary>
        /// The map tip of a JT/T 808 vehicle, with its tyre pressure state.
        /// </summary>
        public static string GetMonitorJtVehicleStatusDesc(this JtVehicleStateModel state, string tpmsStatus, DeviceModel device)
        {
            var desc = CommonHelper.GetJtVehicleStatusDesc(state, string.Empty, device);
            return string.IsNullOrEmpty(tpmsStatus) ? desc : $"{desc}<br/>{tpmsStatus}";
        }
    }
}
