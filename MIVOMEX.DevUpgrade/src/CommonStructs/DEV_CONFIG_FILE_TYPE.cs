namespace MIVOMEX.DevUpgrade.CommonStructs
{
    /// <summary>
    /// 设备可接受处理的文件类型
    /// </summary>
    public static class DEV_CONFIG_FILE_TYPE
    {
        /// <summary>
        ///	设备要求传文件名和文件内容
        /// </summary>
        public const int DEV_RCV_FILETYPE_UPGRADE = 2;
        /// <summary>
        ///	设备要求传文件名和文件内容
        /// </summary>
        public const int DEV_RCV_FILETYPE_CONFIG = 3;
        /// <summary>
        ///	设备固件的7开头的程序
        /// </summary>
        public const int DEV_RCV_MCU_UPGRADE_FILE = 4;
        /// <summary>
        /// 设备地理围栏文件（dat后缀）
        /// </summary>
        public const int DEV_RCV_GEO_FENCE_TYPE = 5;
        /// <summary>
        ///	设备android的APK程序
        /// </summary>
        public const int DEV_RCV_ANDROID_APK_FILE = 7;
        /// <summary>
        /// 设备android的系统文件
        /// </summary>
        public const int DEV_RCV_ANDROID_SYS_FILE = 8;
        /// <summary>
        /// 设备地图数据库文件
        /// </summary>
        public const int DEV_RCV_MAP_DATABASE_FILE = 10;
        /// <summary>
        /// 设备AI参数设定文件
        /// </summary>
        public const int DEV_RCV_AI_PARAM_FILE = 11;

        /// <summary>
        /// ICV终端的基础配置
        /// </summary>
        public const int DEV_CONF_FILE_TYPE_ICV_BASE = 100;
        /// <summary>
        /// ICV终端的司机管理
        /// </summary>
        public const int DEV_CONF_FILE_TYPE_DRIVERS = 101;
        /// <summary>
        /// ICV终端的区域管理
        /// </summary>
        public const int DEV_CONF_FILE_TYPE_AREA = 102;
        /// <summary>
        /// ICV终端的BSD管理
        /// </summary>
        public const int DEV_CONF_FILE_TYPE_BSM = 103;
    }
}
