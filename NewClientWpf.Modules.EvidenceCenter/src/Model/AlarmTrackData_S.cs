/*
 * Lays out one block of alarm track data for marshalling to or from unmanaged memory, field by
 * field in a fixed order. Each block carries the block count and index, alarm and status flags,
 * position, speeds, accelerations, pedal, gear and lamp readings, and ends with a check byte.
 */
using System.Runtime.InteropServices;

namespace NewClientWpf.Modules.EvidenceCenter.Model
{
    /// <summary>
    /// Sequential layout keeps declaration order. With natural alignment the fields fit with no
    /// gaps, so Marshal.SizeOf gives 64 bytes and CheckCode sits at offset 63. Reordering or
    /// retyping any field moves every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct AlarmTrackData_S
    {
        /// <summary>
        /// The five leading four-byte ints run from DataBlockNum to Latitude and fill offsets 0 to
        /// 19. Longitude follows at offset 20.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int DataBlockNum;                 //数据块总数
        [MarshalAs(UnmanagedType.I4)]
        public int CurrentBlockIndex;            //当前数据块序号
        [MarshalAs(UnmanagedType.I4)]
        public int AlarmFlag;                    //点火、锁车、报警、状态、经纬度地址标识
        [MarshalAs(UnmanagedType.I4)]
        public int StatusFlag;                   //车辆状态标识
        [MarshalAs(UnmanagedType.I4)]
        public int Latitude;                     //纬度

        [MarshalAs(UnmanagedType.I4)]
        public int Longitude;                    //经度
        [MarshalAs(UnmanagedType.I2)]
        public short Altitude;                   //海拔
        [MarshalAs(UnmanagedType.I2)]
        public short GpsSpeed;                   //GPS速度
        [MarshalAs(UnmanagedType.I2)]
        public short GpsDirection;               //GPS方位
        /// <summary>
        /// Six bytes are embedded inline at offsets 30 to 35, between GpsDirection and
        /// XAcceleration. default(AlarmTrackData_S) leaves this array null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] GpsTime;                   //GPS时间

        [MarshalAs(UnmanagedType.I2)]
        public short XAcceleration;              //X轴方向加速度
        [MarshalAs(UnmanagedType.I2)]
        public short YAcceleration;              //Y轴方向加速度
        [MarshalAs(UnmanagedType.I2)]
        public short ZAcceleration;              //Z轴方向加速度
        [MarshalAs(UnmanagedType.I2)]
        public  short XAngularAcceleration;      //X轴角加速度
        [MarshalAs(UnmanagedType.I2)]
        public  short YAngularAcceleration;      //Y轴角加速度

        [MarshalAs(UnmanagedType.I2)]
        public  short ZAngularAcceleration;      //Z轴角加速度
        [MarshalAs(UnmanagedType.I2)]
        public short PulseSpeed;                 //脉冲速度
        [MarshalAs(UnmanagedType.I2)]
        public short ObdSpeed;                   //OBD速度
        [MarshalAs(UnmanagedType.I1)]
        public byte Gear;                        //档位
        [MarshalAs(UnmanagedType.I1)]
        public byte AccelerateBoardMileage;      //油门板开度

        [MarshalAs(UnmanagedType.I1)]
        public byte BrakeBoardMileage;           //刹车板开度
        [MarshalAs(UnmanagedType.I1)]
        public byte BrakeFlag;                   //刹车板标志
        [MarshalAs(UnmanagedType.I2)]
        public short EngineSpeed;                //发动机转速
        [MarshalAs(UnmanagedType.I2)]
        public short SteeringWheelAngular;       //方向盘角度
        [MarshalAs(UnmanagedType.I1)]
        public byte CorneringLampFlag;           //转向灯标志

        /// <summary>
        /// Two inline bytes at offsets 61 and 62 sit just before CheckCode.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Reserve;
        [MarshalAs(UnmanagedType.I1)]
        public byte CheckCode;
    }

}
