/*
 * Older arming layout for one device, built from AlarmAction_S entries. It holds 16 user-defined
 * entries, 30 named entries from UrgencyButton to OilAbnormal, and a 2-entry reserve, so 48
 * entries follow the device id, flag and time bounds. It lacks USPLost and every entry after
 * OilAbnormal that DevArmActionEx_S carries.
 */
using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct DevArmAction_S
    {

        public int DevID;

        /// <summary>
        /// A bool without MarshalAs occupies 4 bytes when marshalled.
        /// </summary>
        public bool Valid;

        public UInt32 TimeBeg;

        public UInt32 TimeEnd;
        /// <summary>
        /// Allocate 16 elements before marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public AlarmAction_S[] UsrDefine;

        public AlarmAction_S UrgencyButton;

        public AlarmAction_S VideoLost;

        public AlarmAction_S DoorOpenLawless;

        public AlarmAction_S DiskError;

        public AlarmAction_S OverSpeed;

        public AlarmAction_S VehicleParkTooLong;

        public AlarmAction_S MotionDetect;

        public AlarmAction_S MotionGpsSignalLoss;

        public AlarmAction_S Temperator;

        public AlarmAction_S EnterFence;

        public AlarmAction_S OutFence;

        public AlarmAction_S InFenceOverSpeed;

        public AlarmAction_S OutFenceOverSpeed;

        public AlarmAction_S InFenceLowSpeed;

        public AlarmAction_S OutFenceLowSpeed;

        public AlarmAction_S InFenceStop;

        public AlarmAction_S OutFenceStop;

        public AlarmAction_S Refuel;

        public AlarmAction_S StillFuel;

        public AlarmAction_S Shake;

        public AlarmAction_S UrgencyButton5;

        public AlarmAction_S Fatigue;

        public AlarmAction_S NightDriving;

        public AlarmAction_S Gathering;

        public AlarmAction_S USPCut;

        /// <summary>
        /// Follows USPCut directly, one slot earlier than in DevArmActionEx_S.
        /// </summary>
        public AlarmAction_S HddHighTemp;

        public AlarmAction_S BeBoOpen;

        public AlarmAction_S DiskDefect;

        public AlarmAction_S SimLost;

        public AlarmAction_S OilAbnormal;


        /// <summary>
        /// Only two reserve entries; allocate both before marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public AlarmAction_S[] ReserveEx;

    }
}
