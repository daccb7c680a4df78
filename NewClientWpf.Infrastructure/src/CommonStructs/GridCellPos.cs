/*
 * Named integer codes for cells of the video grid, following the ranges in the comments inside the
 * class. Pos1 through Pos77 each equal the number in their name. The names above 77 fold back onto
 * 61–69, so several names share one value, and code that maps a value back to a name cannot tell
 * them apart.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class GridCellPos
    {
        //1-16 为主图像
        //61-69为自定义8分屏
        //17-77为子图像,子图像只允许设置在1,2,3,4和61-69这几个区域内
        public const int Pos1 = 1;
        /// <summary>
        /// Pos2 to Pos16 fall in the main-image range 1–16. From Pos17 onward the values lie in the
        /// sub-image range 17–77, which also contains the custom range 61–69.
        /// </summary>
        public const int Pos2 = 2;
        public const int Pos3 = 3;
        public const int Pos4 = 4;
        public const int Pos5 = 5;
        public const int Pos6 = 6;
        public const int Pos7 = 7;
        public const int Pos8 = 8;
        public const int Pos9 = 9;
        public const int Pos10 = 10;
        public const int Pos11 = 11;
        public const int Pos12 = 12;
        public const int Pos13 = 13;
        public const int Pos14 = 14;
        public const int Pos15 = 15;
        public const int Pos16 = 16;
        public const int Pos17 = 17;
        public const int Pos18 = 18;
        public const int Pos19 = 19;
        public const int Pos20 = 20;
        public const int Pos21 = 21;
        public const int Pos22 = 22;
        public const int Pos23 = 23;
        public const int Pos24 = 24;
        public const int Pos25 = 25;
        public const int Pos26 = 26;
        public const int Pos27 = 27;
        public const int Pos28 = 28;
        public const int Pos29 = 29;
        public const int Pos30 = 30;
        public const int Pos31 = 31;
        public const int Pos32 = 32;
        public const int Pos33 = 33;
        public const int Pos34 = 34;
        public const int Pos35 = 35;
        public const int Pos36 = 36;
        public const int Pos37 = 37;
        public const int Pos38 = 38;
        public const int Pos39 = 39;
        public const int Pos40 = 40;
        public const int Pos41 = 41;
        public const int Pos42 = 42;
        public const int Pos43 = 43;
        public const int Pos44 = 44;
        public const int Pos45 = 45;
        public const int Pos46 = 46;
        public const int Pos47 = 47;
        public const int Pos48 = 48;
        public const int Pos49 = 49;
        public const int Pos50 = 50;
        public const int Pos51 = 51;
        public const int Pos52 = 52;
        public const int Pos53 = 53;
        public const int Pos54 = 54;
        public const int Pos55 = 55;
        public const int Pos56 = 56;
        public const int Pos57 = 57;
        public const int Pos58 = 58;
        public const int Pos59 = 59;
        public const int Pos60 = 60;
        public const int Pos61 = 61;
        public const int Pos62 = 62;
        public const int Pos63 = 63;
        public const int Pos64 = 64;
        public const int Pos65 = 65;
        public const int Pos66 = 66;
        public const int Pos67 = 67;
        public const int Pos68 = 68;
        public const int Pos69 = 69;
        public const int Pos70 = 70;
        public const int Pos71 = 71;
        public const int Pos72 = 72;
        public const int Pos73 = 73;
        public const int Pos74 = 74;
        public const int Pos75 = 75;
        public const int Pos76 = 76;
        public const int Pos77 = 77;
        /// <summary>
        /// Pos78 and Pos79 break the rule that a name equals its value: they are 68 and 69, the
        /// same values as Pos68 and Pos69.
        /// </summary>
        public const int Pos78 = 68;
        public const int Pos79 = 69;
        /// <summary>
        /// Pos81 through Pos89 are 61 through 69, so Pos85 is 65, the same value as Pos65. No Pos80
        /// is defined.
        /// </summary>
        public const int Pos81 = 61;
        public const int Pos82 = 62;
        public const int Pos83 = 63;
        public const int Pos84 = 64;
        public const int Pos85 = 65;
        public const int Pos86 = 66;
        public const int Pos87 = 67;
        public const int Pos88 = 68;
        public const int Pos89 = 69;
        /// <summary>
        /// Pos91 through Pos99 repeat 61 through 69 again, and no Pos90 is defined. As a result
        /// Pos68, Pos78, Pos88 and Pos98 all hold 68 and are interchangeable wherever only the
        /// value is compared.
        /// </summary>
        public const int Pos91 = 61;
        public const int Pos92 = 62;
        public const int Pos93 = 63;
        public const int Pos94 = 64;
        public const int Pos95 = 65;
        public const int Pos96 = 66;
        public const int Pos97 = 67;
        public const int Pos98 = 68;
        public const int Pos99 = 69;
    }
}
