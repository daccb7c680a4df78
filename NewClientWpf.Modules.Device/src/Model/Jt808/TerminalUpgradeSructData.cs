/*
 * A packed packet layout with header, device ID, packet counters and an 800-byte payload, but no
 * upgrade descriptor fields. It marshals to 12 + 32 + 6 + 4 + 800 = 854 bytes.
 */
using System.Runtime.InteropServices;

namespace NewClientWpf.Modules.Device.Model.Jt808 {
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TerminalUpgradeSructData {
        public uint uCmdType;

        public uint uCmdID;

        public uint uCmdLen;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szDevIDNO;

        public ushort usPacketDevide;

        public ushort usPacketTotal;

        public ushort usPacketIndex;

        public uint uCurrentPacketLen;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 800)]
        public byte[] uUpgradePack;
    }
}
