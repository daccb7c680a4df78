namespace MIVOMEX.DevUpgrade.CommonStructs
{
    /// <summary>
    /// 树形节点类
    /// </summary>
    public static class NodeTypeEnum
    {
        /// <summary>
        /// 根目录
        /// </summary>
        public const int Root = 1;
        /// <summary>
        /// 分组
        /// </summary>
        public const int Group = 2;
        /// <summary>
        /// 车辆
        /// </summary>
        public const int Device = 3;
        /// <summary>
        /// 通道
        /// </summary>
        public const int Channel = 4;
    }
}
