namespace NetworkCommonLib
{
    /// <summary>
    /// 设备位置标记数据模型
    /// </summary>
    public class VehicleAddrJsonModel
    {
        /// <summary>
        /// 设备Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 设备位置
        /// </summary>
        public string Location { get; set; }

    }

}
