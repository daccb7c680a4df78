namespace NetworkCommonLib
{
    /// <summary>
    ///  当前坐标转换为设备经纬度请求对象
    /// </summary>
    public class GetPositionRequestModel
    {
        /// <summary>
        ///     设备自编号
        /// </summary>
        public string DevId { get; set; }

        /// <summary>
        ///     设备唯一编号
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        ///     转换前经度
        /// </summary>
        public string Longitude { get; set; }

        /// <summary>
        /// 转换前纬度
        /// </summary>
        public string Latitude { get; set; }
    }
}
