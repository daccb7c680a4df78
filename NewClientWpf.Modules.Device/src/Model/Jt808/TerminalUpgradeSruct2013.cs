/*
 * The same layout as TerminalUpgradeSruct, but with a 5-byte manufacturer ID and a 50-byte
 * firmware version. With Pack = 1 and ANSI strings, it marshals to 12 + 32 + 6 + 4 + 1 + 5 + 1 +
 * 50 + 4 + 800 = 915 bytes.
 */
using System.Runtime.InteropServices;

namespace NewClientWpf.Modules.Device.Model.Jt808 {
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TerminalUpgradeSruct2013 {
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

        /// <summary>
        /// ByValTStr reserves one of the 5 bytes for the terminator, so at most 4 characters are
        /// kept.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public string szManufactureId;

        public byte ucFirmwareVerLen;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szFirmwareVer;

        public int uUpgradePackLen;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 800)]
        public byte[] uUpgradePack;
    }
}
