using System;
using Newtonsoft.Json;

namespace NetworkCommonLib.Models
{
    /// <summary>
    /// 更改设备参数模型
    /// </summary>
    public class UpdateVehicleJsonParam
    {
        /// <summary>
        /// 设备Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 设备自编号
        /// </summary>
        public string DevId { get; set; }

        /// <summary>
        /// 车辆图标
        /// </summary>
        public int CarrayIcon { get; set; }

        /// <summary>
        /// 方向
        /// </summary>
        public int MoveDirection { get; set; }

        /// <summary>
        /// 设备图标
        /// </summary>
        public int VehicleIcon { get; set; }

        /// <summary>
        ///  设备名称
        /// </summary>
        public string DevName { get; set; }

        /// <summary>
        /// 设备经度
        /// </summary>
        public string Longitude { get; set; }

        /// <summary>
        /// 设备纬度
        /// </summary>
        public string Latitude { get; set; }

        /// <summary>
        /// 设备速度
        /// </summary>
        public string Speed { get; set; }

        /// <summary>
        /// 设备状态描述
        /// </summary>
        public string StatusDesc { get; set; }

        /// <summary>
        ///  设备状态(0:在线；1:报警；2:离线)
        /// </summary>
        public int VehicleStatus { get; set; }

        /// <summary>
        /// 地图是否自动选中当前设备
        /// </summary>
        public bool SelectCenter { get; set; }

        /// <summary>
        ///  设备GPS时间
        /// </summary>
        public DateTime GpsTime { get; set; }

        /// <summary>
        ///  当前设备是否显示右键菜单
        /// <remarks>1.检索设备；2.设置过全局状态(显示/隐藏)的设备不受此属性控制</remarks>
        /// </summary>
        public bool ShowMenu { get; set; } = true;

        /// <summary>
        /// 当前设备是否是部标设备
        /// <remarks>0：非部标；1部标</remarks>
        /// </summary>
        public bool IsJtDev { get; set; }

        /// <summary>
        /// 设备是否显示
        /// <remarks>0：非显示；1显示</remarks>
        /// </summary>
        public bool IsOnline { get; set; }

        /// <summary>
        /// 能够播放的通道数号
        /// </summary>
        public int ChNum { get; set; }

        /// <summary>
        /// 通道名
        /// </summary>
        public string[] ChNames { get; set; }

        /// <summary>
        /// The device is in arrears: it stays on the map without its menus.
        /// </summary>
        public bool HasArrear { get; set; }

    }
}
