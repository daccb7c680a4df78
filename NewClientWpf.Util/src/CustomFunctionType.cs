using System.Windows;

namespace NewClientWpf.Util
{
    /// <summary>
    /// Codes are public static fields, not constants, so they can be reassigned at run time and
    /// cannot serve as switch case labels.
    /// </summary>
    public class CustomFunctionType
    {
        public CustomFunctionType()
        {
        }
        /// <summary>
        /// 所有功能
        /// </summary>
        public static int All = 0;

        /// <summary>
        /// 香港功能
        /// </summary>
        public static int HK = 1;

        /// <summary>
        /// 台湾功能
        /// </summary>
        public static int TW = 2;

        /// <summary>
        /// 土耳其功能
        /// </summary>
        public static int Turkey = 3;

        /// <summary>
        /// 丹东
        /// </summary>
        public static int DanDong = 4;

        public static int ISS = 5;

        public static int TomTom = 6;

        public static int Bolide = 7;

        public static int ShanDongCalnobex = 8;

        public static int YunNanJK6A = 9;

        /// <summary>
        /// 英语
        /// </summary>
        public static int EN = 10;

        public static int OWL = 11;

        public static int ZOOL = 12;

        public static int CN = 13;

        public static int CN_64 = 14;

        public static int OBDATIX = 15;

        public static int Sweden = 16;
        /// <summary>
        /// TSG土耳其
        /// </summary>
        public static int BRARIMEX_tukey = 21;

        /// <summary>
        /// VTV定制
        /// </summary>
        public static int OBNETRA = 20;

        //lanvaria
        public static int Lanvaria = 33;

        /// <summary>
        /// Numbers are not contiguous and skip whole ranges, so a new code must pick an unused
        /// number to stay distinct.
        /// </summary>
        public static int StdRaldaVio = 40;
        /// <summary>
        /// 标准功能的基础上，不勾选高德的命运图台
        /// </summary>
        public static int Std_NoAMap = 41;

        public static int Jt808_2019 = 50;//jt808-2019

        public static int Guangxi_seltelin = 51;

        /// <summary>
        /// The TSG Turkey build, BRARIMEX_tukey under the name the screens use.
        /// </summary>
        public static int TSG_tukey = BRARIMEX_tukey;

        public static int TSG_daltario = 52;

        public static int StdXiJiang = 53;
        
    }
}
