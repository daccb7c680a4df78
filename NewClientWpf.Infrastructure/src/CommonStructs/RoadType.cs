namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// Road kinds are numbered from 1 to 7, with no zero value.
    /// </summary>
    public static class RoadType
    {
        /// <summary>
        /// 高速公路
        /// </summary>
        public const int HighSpeed = 1;

        /// <summary>
        /// 城市快速路
        /// </summary>
        public const int CityHighSpeed = 2;

        /// <summary>
        /// 国道
        /// </summary>
        public const int NationalRoad = 3;

        /// <summary>
        /// 省道
        /// </summary>
        public const int ProvinceRoad = 4;

        /// <summary>
        /// 县道
        /// </summary>
        public const int CountyRoad = 5;

        /// <summary>
        /// 乡道
        /// </summary>
        public const int CountrySideRoad = 6;

        /// <summary>
        /// 其它道路
        /// </summary>
        public const int OtherRoad = 7;
    }
}
