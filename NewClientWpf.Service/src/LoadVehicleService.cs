/*
 * Event arguments for vehicle loading. One carries the number of vehicles loaded so far together
 * with a device id and name. The other marks completion and carries no data.
 */
using System;

namespace NewClientWpf.Service
{
    public class LoadingVechilesEventArgs : EventArgs
    {
        public LoadingVechilesEventArgs(int count, string devId, string devName)
        {
            Count = count;
            DevId = devId;
            DevName = devName;
        }
        /// <summary>
        /// 已加载的车辆数量
        /// </summary>
        public int Count { get; private set; }
        /// <summary>
        /// 设备Id
        /// </summary>
        public string DevId { get; private set; }
        /// <summary>
        /// 设备名称
        /// </summary>
        public string DevName { get; private set; }
    }

    public class LoadVechilesCompletedEventArgs : EventArgs
    {
    }
}
