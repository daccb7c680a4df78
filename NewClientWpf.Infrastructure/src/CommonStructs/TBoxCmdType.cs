/*
 * Command codes 1 to 9 for TBox messages. They cover online and offline, single and batch GPS,
 * parameter query, report and set, vehicle control and a common response.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class TBoxCmdType
    {
        public const int DevOnline = 1;

        public const int DevOffline = 2;

        public const int Gps = 3;

        public const int GpsBatch = 4;

        public const int QueryDevParams = 5;

        public const int DevParams = 6;

        public const int SetDevParams = 7;

        public const int VehiControl = 8;

        public const int CommonResponse = 9;
    }
}
