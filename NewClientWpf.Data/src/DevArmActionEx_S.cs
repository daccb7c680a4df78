/*
 * Arming settings for one device, laid out in a fixed order of AlarmActionEx_S entries for
 * marshalling. It holds 16 user-defined entries, 65 named entries from UrgencyButton to OffLine,
 * and 68 reserve entries. That makes 149 in all, after the device id, flag and two 32-bit bounds.
 * Every field's offset depends on all the fields before it, so inserting, removing or reordering a
 * field shifts everything after it. DevArmAction_S has a similar field set but is a distinct
 * layout and can't be swapped for this one.
 */
using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct DevArmActionEx_S
    {
        public int DevID;
        /// <summary>
        /// Without a MarshalAs attribute a bool is marshalled as a 4-byte Win32 BOOL, not as a
        /// single byte.
        /// </summary>
        public bool Valid;
        public UInt32 TimeBeg;
        public UInt32 TimeEnd;

        /// <summary>
        /// Inline array of 16 entries; allocate exactly 16 before marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public AlarmActionEx_S[] UsrDefine;

        /// <summary>
        /// Named entries start here. Their order fixes their offsets, so keep new entries out of
        /// the middle of this run.
        /// </summary>
        public AlarmActionEx_S UrgencyButton;
        public AlarmActionEx_S VideoLost;
        public AlarmActionEx_S DoorOpenLawless;
        public AlarmActionEx_S DiskError;
        public AlarmActionEx_S OverSpeed;
        public AlarmActionEx_S VehicleParkTooLong;
        public AlarmActionEx_S MotionDetect;
        public AlarmActionEx_S MotionGpsSignalLoss;
        public AlarmActionEx_S Temperator;
        public AlarmActionEx_S EnterFence;
        public AlarmActionEx_S OutFence;
        public AlarmActionEx_S InFenceOverSpeed;
        public AlarmActionEx_S OutFenceOverSpeed;
        public AlarmActionEx_S InFenceLowSpeed;
        public AlarmActionEx_S OutFenceLowSpeed;
        public AlarmActionEx_S InFenceStop;
        public AlarmActionEx_S OutFenceStop;
        public AlarmActionEx_S Refuel;
        public AlarmActionEx_S StillFuel;
        public AlarmActionEx_S Shake;
        public AlarmActionEx_S UrgencyButton5;
        public AlarmActionEx_S Fatigue;
        public AlarmActionEx_S NightDriving;
        public AlarmActionEx_S Gathering;
        public AlarmActionEx_S USPCut;
        /// <summary>
        /// DevArmAction_S has no USPLost. From here on, entries sit one slot later than their
        /// namesakes there.
        /// </summary>
        public AlarmActionEx_S USPLost;
        public AlarmActionEx_S HddHighTemp;
        public AlarmActionEx_S BeBoOpen;
        public AlarmActionEx_S DiskDefect;
        public AlarmActionEx_S SimLost;
        public AlarmActionEx_S OilAbnormal;
        public AlarmActionEx_S AreaOverspeed;
        public AlarmActionEx_S Warning;
        public AlarmActionEx_S GnssModErr;
        public AlarmActionEx_S GnssWireMiss;
        public AlarmActionEx_S GnssWireShortage;
        public AlarmActionEx_S VoltageLow;
        public AlarmActionEx_S PowerOff;
        public AlarmActionEx_S LCDErr;
        public AlarmActionEx_S TTSModErr;
        public AlarmActionEx_S CameraModErr;
        public AlarmActionEx_S DirveTimeout;
        public AlarmActionEx_S AreaInout;
        public AlarmActionEx_S LineInout;
        public AlarmActionEx_S LineDriveTimeout;
        public AlarmActionEx_S LineDeviate;
        public AlarmActionEx_S VssErr;
        public AlarmActionEx_S Stolen;
        public AlarmActionEx_S MoveLawless;
        public AlarmActionEx_S Collision;
        public AlarmActionEx_S OverLoad;
        public AlarmActionEx_S OtherVideoFault;
        public AlarmActionEx_S CmsAreaOverspeed;
        public AlarmActionEx_S CmsAreaLowspeed;
        public AlarmActionEx_S CmsAreaInout;
        public AlarmActionEx_S CmsAreaLineInout;
        public AlarmActionEx_S CmsOverspeed;
        public AlarmActionEx_S CmsLowspeed;
        public AlarmActionEx_S CmsFatigue;
        public AlarmActionEx_S CmsParkTooLong;
        public AlarmActionEx_S CmsAreaPoint;
        public AlarmActionEx_S CmsLineOverspeed;
        public AlarmActionEx_S CmsLineLowspeed;
        public AlarmActionEx_S OnLine;
        public AlarmActionEx_S OffLine;

        /// <summary>
        /// 68 reserve entries closing the layout; allocate all 68 before marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 68)]
        public AlarmActionEx_S[] ReserveEx;
    }
}
