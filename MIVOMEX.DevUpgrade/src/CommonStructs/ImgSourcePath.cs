namespace MIVOMEX.DevUpgrade.CommonStructs
{
    /// <summary>
    /// 图标地址
    /// </summary>
    public static class ImgSourcePath
    {
        /// <summary>
        /// 线路组
        /// </summary>
        public const string Group = "pack://application:,,,/MIVOMEX.Style;component/Resource/Img/Map/group.bmp";
        /// <summary>
        /// 根节点
        /// </summary>
        public const string Root = "pack://application:,,,/MIVOMEX.Style;component/Resource/Img/Map/root.bmp";
    }
}
