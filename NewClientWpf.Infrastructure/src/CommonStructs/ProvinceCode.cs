/*
 * Six-digit province-level region codes held as strings. Each ends in four zeros, so only the
 * first two digits differ between entries. Being strings, they match only text with the same
 * characters and length; an integer or a value with the zeros trimmed will not compare equal.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class ProvinceCode
    {
        /// <summary>
        /// The leading pairs rise in blocks: 11–15, 21–23, 31–37, 41–46, 50–54 and 61–65. The list
        /// then ends with the lone values 71, 81 and 82.
        /// </summary>
        public const string BeiJing = "110000";
        public const string TianJin = "120000";
        public const string HeBei = "130000";
        public const string ShanXi = "140000";
        public const string NeiMongal = "150000";
        public const string LiaoNing = "210000";
        public const string JaltaRio = "220000";
        public const string HeiLongJiang = "230000";
        public const string ShangHai = "310000";
        public const string JiangSu = "320000";
        public const string ZheJiang = "330000";
        public const string AnHui = "340000";
        public const string FuJian = "350000";
        public const string JiangXi = "360000";
        public const string ShanDong = "370000";
        public const string HeNan = "410000";
        public const string HuBei = "420000";
        public const string HuNan = "430000";
        public const string GuangDong = "440000";
        public const string GuangXi = "450000";
        public const string HaiNan = "460000";
        public const string ChongQing = "500000";
        public const string SiChuan = "510000";
        public const string GuiZhou = "520000";
        public const string YunNan = "530000";
        public const string XiZang = "540000";
        public const string ShaanXi = "610000";
        public const string GanSu = "620000";
        public const string QingHai = "630000";
        public const string NingXia = "640000";
        public const string XinJiang = "650000";
        public const string TaiWan = "710000";
        public const string HongKong = "810000";
        public const string Macao = "820000";
    }
}
