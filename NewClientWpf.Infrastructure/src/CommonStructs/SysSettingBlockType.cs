namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// Setting blocks are numbered from 1 to 7 in the order listed.
    /// </summary>
    public static class SysSettingBlockType
    {
        /// <summary>
        /// 系统设置
        /// </summary>
        public const int Sys = 1;

        /// <summary>
        /// 视频设置
        /// </summary>
        public const int Video = 2;

        /// <summary>
        /// 地图显示
        /// </summary>
        public const int Map = 3;

        /// <summary>
        /// 修改密码
        /// </summary>
        public const int ModifyPwd = 4;

        /// <summary>
        /// LOGO设置
        /// </summary>
        public const int Logo = 5;

        /// <summary>
        /// 热键设置
        /// </summary>
        public const int HotKey = 6;

        /// <summary>
        /// 其他设置
        /// </summary>
        public const int Other = 7;
    }
}
