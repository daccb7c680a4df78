/*
 * Holds a set of alarm-related device settings as bindable properties: five 32-bit alarm masks, a
 * fence radius, a no-driving mode switch, and two start/end time pairs, one for the no-driving
 * window and one for the night fatigue window. Every setter hands its backing field and the new
 * value to the inherited Set helper, naming the property through a lambda so a rename keeps the
 * name in step. There is no constructor, so the masks and radius start at 0 and all four times at
 * DateTime.MinValue until assigned.
 */
using NewClientWpf.Infrastructure;
using System;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class JtAlarmModel : ObservableBase
    {
        #region 所有属性
        /// <summary>
        /// 报警屏蔽字
        /// </summary>
        private uint _enableAlarmMask;
        /// <summary>
        /// A uint gives a full 32-bit word with no sign bit, so setting bit 31 stores 2147483648
        /// rather than a negative number; the other masks below use the same type.
        /// </summary>
        public uint EnableAlarmMask
        {
            get { return _enableAlarmMask; }
            set { Set(() => EnableAlarmMask, ref _enableAlarmMask, value); }
        }
        /// <summary>
        /// 报警文本SMS开关
        /// </summary>
        private uint _enableAlarmSmsMask;
        public uint EnableAlarmSmsMask
        {
            get { return _enableAlarmSmsMask; }
            set { Set(() => EnableAlarmSmsMask, ref _enableAlarmSmsMask, value); }
        }
        /// <summary>
        /// 报警拍摄开关
        /// </summary>
        private uint _enableAlarmSnapshotMask;
        public uint EnableAlarmSnapshotMask
        {
            get { return _enableAlarmSnapshotMask; }
            set { Set(() => EnableAlarmSnapshotMask, ref _enableAlarmSnapshotMask, value); }
        }

        /// <summary>
        /// 报警拍摄存储标志
        /// </summary>
        private uint _enableAlarmSnapshotStorageMask;
        public uint EnableAlarmSnapshotStorageMask
        {
            get { return _enableAlarmSnapshotStorageMask; }
            set { Set(() => EnableAlarmSnapshotStorageMask, ref _enableAlarmSnapshotStorageMask, value); }
        }
        /// <summary>
        /// 关键标志
        /// </summary>
        private uint _enableKeyMask;
        public uint EnableKeyMask
        {
            get { return _enableKeyMask; }
            set { Set(() => EnableKeyMask, ref _enableKeyMask, value); }
        }

        /// <summary>
        /// 围栏半径(单位:米),在位置数据附 
        /// 区域项设置外出告警使用
        /// </summary>
        private uint _fenceRadius;
        /// <summary>
        /// As a uint the radius cannot be negative; it ranges from 0, the starting value, up to
        /// 4294967295 metres.
        /// </summary>
        public uint FenceRadius
        {
            get { return _fenceRadius; }
            set { Set(() => FenceRadius, ref _fenceRadius, value); }
        }

        /// <summary>
        /// 禁行时段切换开关
        /// 0x00/bit[0]：0：切换为时间模式；1：切换为超速模式
        /// </summary>
        private int _drivingForbidSwitch;
        /// <summary>
        /// Per its description only bit 0 matters: a value of 1 selects speed mode and 0 selects
        /// time mode, the mode that StartTime and EndTime describe.
        /// </summary>
        public int DrivingForbidSwitch
        {
            get { return _drivingForbidSwitch; }
            set { Set(() => DrivingForbidSwitch, ref _drivingForbidSwitch, value); }
        }

        /// <summary>
        /// 时间模式禁行开始时间（2字节专用协议）
        /// 字节的BCD编码
        /// 含义：0~分钟；1~小时
        /// </summary>
        private DateTime _startTime;
        /// <summary>
        /// The documented field holds only minute and hour, so of this DateTime only the hour and
        /// minute have a place there; the date part does not.
        /// </summary>
        public DateTime StartTime
        {
            get { return _startTime; }
            set { Set(() => StartTime, ref _startTime, value); }
        }

        /// <summary>
        /// 时间模式禁行结束时间（2字节专用协议）
        /// 字节的BCD编码
        /// 含义：0~分钟；1~小时
        /// </summary>
        private DateTime _endTime;
        public DateTime EndTime
        {
            get { return _endTime; }
            set { Set(() => EndTime, ref _endTime, value); }
        }


        /// <summary>
        /// 夜间疲劳驾驶起始时间（2字节专用协议）
        /// 字节的BCD编码
        /// 含义：0~分钟；1~小时
        /// </summary>
        private DateTime _illegalStartTime;
        public DateTime IllegalStartTime
        {
            get { return _illegalStartTime; }
            set { Set(() => IllegalStartTime, ref _illegalStartTime, value); }
        }

        /// <summary>
        /// 夜间疲劳驾驶终止时间（2字节专用协议）
        /// 字节的BCD编码
        /// 含义：0~分钟；1~小时
        /// </summary>
        private DateTime _illegalEndTime;
        public DateTime IllegalEndTime
        {
            get { return _illegalEndTime; }
            set { Set(() => IllegalEndTime, ref _illegalEndTime, value); }
        }

        #endregion
    }
}
