/*
 * Integer codes for device control commands, one per action such as cutting or restoring oil or
 * power, rebooting, recording, cruising, flipping the image and formatting disks. Codes 7 and 8
 * each have two names, so a switch over these constants can use only one name from each pair as a
 * case label.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class GpsCtrlType
    {
        public const int GPS_CTRL_TYPE_OIL_STOP = 1;
        public const int GPS_CTRL_TYPE_OIL_RESTORE = 2;
        public const int GPS_CTRL_TYPE_ELEC_STOP = 3;
        public const int GPS_CTRL_TYPE_ELEC_RESTORE = 4;
        public const int GPS_CTRL_TYPE_REBOOT = 5;
        public const int GPS_CTRL_TYPE_RESET = 6;
        public const int GPS_CTRL_TYPE_MOD_DEV_NUM_OR_GET_STATUS = 7;
        public const int GPS_CTRL_TYPE_3G_REBOOT_IP = 8;
        /// <summary>
        /// SLEEP and WAKE reuse 7 and 8, the same values as MOD_DEV_NUM_OR_GET_STATUS and
        /// 3G_REBOOT_IP above, so the value alone cannot tell these pairs apart.
        /// </summary>
        public const int GPS_CTRL_TYPE_SLEEP = 7;
        public const int GPS_CTRL_TYPE_WAKE = 8;
        public const int GPS_CTRL_TYPE_START_RECORD = 9;
        public const int GPS_CTRL_TYPE_STOP_RECORD = 10;
        public const int GPS_CTRL_TYPE_START_CRUISE = 11;
        public const int GPS_CTRL_TYPE_STOP_CRUISE = 12;
        public const int GPS_CTRL_TYPE_WRITE_LOG = 13;
        public const int GPS_CTRL_TYPE_FORMAT_HDD = 14;
        /// <summary>
        /// Format variants keep 14 in the low byte and add higher bits. HDD2 is 65536+14 = 65550,
        /// SDCard1 is 16777216+131072+14 = 16908302, SDCard2 is 33554432+196608+14 = 33751054, and
        /// DiskBack1 is 983040+256+14 = 983310. Masking any of them with 0xFF gives 14, but masking
        /// with 0xFFFF gives 14 for all except DiskBack1, which gives 270.
        /// </summary>
        public const int GPS_CTRL_TYPE_FORMAT_HDD2 = (1 << 16) + 14;
        public const int GPS_CTRL_TYPE_FORMAT_SDCard1 = (1 << 24) + (2 << 16) + 14;
        public const int GPS_CTRL_TYPE_FORMAT_SDCard2 = (2 << 24) + (3 << 16) + 14;
        public const int GPS_CTRL_TYPE_FORMAT_DiskBack1 = (240 << 12) + (1 << 8) + 14;
        public const int GPS_CTRL_TYPE_MILEAGE_CLEARED = 15;
        public const int GPS_CTRL_TYPE_FLIP_HORIZONTAL = 16;
        public const int GPS_CTRL_TYPE_FLIP_VERTICAL = 17;
        public const int GPS_CTRL_TYPE_CLEAR_ALARM = 18;
    }
}
