/*
 * Row model for one area alarm record. Each property holds one field of the alarm as display text,
 * plus the integer iAlarmType. Every setter goes through ObservableBase.SetProperty, so bound
 * cells refresh when a value changes. No conversion or validation happens here, and whatever
 * strings the caller assigns are stored as they are.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.Jt808
{
    /// <summary>
    /// The class has no logic of its own, and change notification comes entirely from the base
    /// class. Adding a column takes both a backing field in the private region and a setter that
    /// calls SetProperty with that property's own name.
    /// </summary>
    public class AreaAlarmDataModel : ObservableBase
    {
        #region  DataGrid 绑定的属性
        /// <summary>
        ///设备ID
        /// </summary>
        public string DevId
        {
            get { return _DevId; }
            // The property name is passed as a string literal. Renaming a property means updating
            // this literal by hand so the notified name stays in step.
            set { this.SetProperty<string>(ref _DevId, value, "DevId"); }
        }
        /// <summary>
        ///设备名称
        /// </summary>
        public string DevName
        {
            get { return _DevName; }
            set { this.SetProperty<string>(ref _DevName, value, "DevName"); }
        }
        /// <summary>
        ///围栏类型([电子围栏、电子线路])
        /// </summary>
        public string AreaType
        {
            get { return _AreaType; }
            set { this.SetProperty<string>(ref _AreaType, value, "AreaType"); }
        }
        /// <summary>
        ///围栏名称
        /// </summary>
        public string FenceName
        {
            get { return _FenceName; }
            set { this.SetProperty<string>(ref _FenceName, value, "FenceName"); }
        }
        /// <summary>
        ///告警类型（[进围栏/出围栏]）
        /// </summary>
        public string AlarmType
        {
            get { return _AlarmType; }
            set { this.SetProperty<string>(ref _AlarmType, value, "AlarmType"); }
        }

        /// <summary>
        /// iAlarmType is stored separately from the AlarmType text. Nothing in this class keeps the
        /// two consistent, so callers must set both.
        /// </summary>
        public int iAlarmType
        {
            get { return _iAlarmType; }
            set { this.SetProperty<int>(ref _iAlarmType, value, "iAlarmType"); }
        }

        /// <summary>
        /// 告警时间
        /// </summary>
        public string AlarmTime
        {
            get { return _AlarmTime; }
            set { this.SetProperty<string>(ref _AlarmTime, value, "AlarmTime"); }
        }
        /// <summary>
        ///发送状态
        /// </summary>
        public string SendState
        {
            get { return _SendState; }
            set { this.SetProperty<string>(ref _SendState, value, "SendState"); }
        }
        /// <summary>
        ///备注
        /// </summary>
        public string Remark
        {
            get { return _Remark; }
            set { this.SetProperty<string>(ref _Remark, value, "Remark"); }
        }
        /// <summary>
        /// 报警位置
        /// </summary>
        public string AlarmLocation
        {
            get { return _AlarmLocation; }
            set { this.SetProperty<string>(ref _AlarmLocation, value, "AlarmLocation"); }
        }
        #endregion
        #region  私有属性
        /// <summary>
        ///设备ID
        /// </summary>
        private string _DevId;
        /// <summary>
        ///设备名称
        /// </summary>
        private string _DevName;
        /// <summary>
        ///围栏类型([电子围栏、电子线路])
        /// </summary>
        private string _AreaType;
        /// <summary>
        ///围栏名称
        /// </summary>
        private string _FenceName;
        /// <summary>
        ///告警类型（[进围栏/出围栏]）
        /// </summary>
        private string _AlarmType;
        /// <summary>
        /// Backing field for iAlarmType, which stays 0 until it is assigned.
        /// </summary>
        private int _iAlarmType;
        /// <summary>
        ///告警时间
        /// </summary>
        private string _AlarmTime;
        /// <summary>
        ///发送状态
        /// </summary>
        private string _SendState;
        /// <summary>
        ///备注
        /// </summary>
        private string _Remark;
        /// <summary>
        /// 报警位置
        /// </summary>
        private string _AlarmLocation;
        #endregion
    }
}
