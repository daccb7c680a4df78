namespace NewClientWpf.Modules.Manage.ViewModel
{
    /// <summary>
    /// Numeric IDs for portal pages. Values 1–21 and 101–109 form two separate ranges. Values that
    /// are not listed, such as 6–10 and 12, are not defined here.
    /// </summary>
    public class WebType
    {
        /// <summary>
        /// 工单任务
        /// </summary>
        public const int WorkOrder = 1;
        /// <summary>
        /// 工作台
        /// </summary>
        public const int Workbench = 2;
        /// <summary>
        /// 信息看板
        /// </summary>
        public const int InformationBoard = 3;
        /// <summary>
        /// 大数据
        /// </summary>
        public const int BigData = 4;
        /// <summary>
        ///常见问题
        /// </summary>
        public const int CommonProblem = 5;
        /// <summary>
        /// 驾驶行为
        /// </summary>
        public const int DriverBehavior = 11;
        /// <summary>
        /// 电子围栏
        /// </summary>
        public const int ElectronicFence = 13;
        /// <summary>
        /// 软件下载
        /// </summary>
        public const int SoftwareDownload = 14;
        /// <summary>
        /// 软件发布
        /// </summary>
        public const int SoftwareRelease = 15;
        /// <summary>
        /// WebSdk
        /// </summary>
        public const int WebSdk = 16;
        /// <summary>
        /// 组织机构
        /// </summary>
        public const int Organizational = 17;
        /// <summary>
        /// 服务器管理
        /// </summary>
        public const int ServerManagement = 18;
        /// <summary>
        /// 方案
        /// </summary>
        public const int Plan = 19;
        /// <summary>
        /// 操作日志
        /// </summary>
        public const int OperationLog = 20;
        /// <summary>
        /// FAQ管理
        /// </summary>
        public const int FAQManagement = 21;
        /// <summary>
        /// 固件信息
        /// </summary>
        public const int FirmwareInformation = 101;
        /// <summary>
        /// 固件
        /// </summary>
        public const int Firmware = 102;
        /// <summary>
        /// 车辆状态
        /// </summary>
        public const int VehicleStatus = 103;
        /// <summary>
        /// 主动安全
        /// </summary>
        public const int ActiveSafety = 104;
        /// <summary>
        /// 外设报警
        /// </summary>
        public const int Peripheral = 105;
        /// <summary>
        /// 多媒体文件
        /// </summary>
        public const int MultimediaFiles = 106;
        /// <summary>
        /// 电子围栏报警
        /// </summary>
        public const int ElectronicFenceAlarm = 107;
        /// <summary>
        /// 驾驶员安全行为相关
        /// </summary>
        public const int DriverSafetyBehaviorRelated = 108;
        /// <summary>
        /// 车辆安全相关
        /// </summary>
        public const int VehicleSafetyRelated = 109;
    }
}
