/*
 * Fixed binary layout of a terminal upgrade command for marshaling. Pack = 1 leaves no padding,
 * and with the default ANSI charset each string takes its SizeConst in bytes. The total is 12 + 32
 * + 6 + 4 + 1 + 11 + 1 + 11 + 4 + 800 = 882 bytes.
 */
using System.Runtime.InteropServices;

namespace NewClientWpf.Modules.Device.Model.Jt808 {
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TerminalUpgradeSruct {
        public uint uCmdType;

        public uint uCmdID;

        public uint uCmdLen;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szDevIDNO;

        public ushort usPacketDevide;

        public ushort usPacketTotal;

        public ushort usPacketIndex;

        public uint uCurrentPacketLen;

        public byte ucUpgradeType;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
        public string szManufactureId;

        public byte ucFirmwareVerLen;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
        public string szFirmwareVer;

        public int uUpgradePackLen;

        /// <summary>
        /// Marshaled as an inline 800-byte block; uUpgradePackLen holds a separate length field.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 800)]
        public byte[] uUpgradePack;
    }
}
