/*
 * File attribute codes 1, 2, 4, 6, 7 and 9.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class GpsFileAttributeType
    {
        //-----------文件属性定义-----------------
        public const int GPS_FILE_ATTRIBUTE_JPEG = 1;
        /// <summary>
        /// These are not single bits: 6 equals 2|4 and 7 equals 1|2|4, so test them by equality and
        /// not by masking.
        /// </summary>
        public const int GPS_FILE_ATTRIBUTE_RECORD = 2;
        public const int GPS_FILE_ATTRIBUTE_LOG = 4;
        public const int GPS_FILE_ATTRIBUTE_SERVER_ID = 6;
        public const int GPS_FILE_ATTRIBUTE_JPG = 7;
        public const int GPS_FILE_ATTRIBUTE_AUDIO = 9;
    }
}
