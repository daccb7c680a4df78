using MIVOMEX.DevUpgrade.Dto;
using MIVOMEX.DevUpgrade.Model;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace MIVOMEX.DevUpgrade.Service
{
    /// <summary>
    /// Devices and groups handed over by the client (App.LoadDevicesFromJson); one shared
    /// instance. Loading runs on a worker thread, so every access takes the lock.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class DeviceManager
    {
        private readonly Dictionary<string, DevNode> _devices = new Dictionary<string, DevNode>();
        private readonly List<GroupDataModel> _groups = new List<GroupDataModel>();
        private readonly object _lockObj = new object();

        /// <summary>
        /// Replaces the lists; the first device seen for a DevId wins.
        /// </summary>
        public void LoadVehicles(DataObjModel dataModel)
        {
            lock (_lockObj)
            {
                _devices.Clear();
                _groups.Clear();
                dataModel.Devices?.ForEach(d =>
                {
                    if (d.DevId != null && !_devices.ContainsKey(d.DevId))
                        _devices.Add(d.DevId, DeviceDto.ConvertDto(d));
                });
                if (dataModel.Groups != null)
                    _groups.AddRange(dataModel.Groups);
            }
        }

        public DevNode GetDevice(string devId)
        {
            if (string.IsNullOrEmpty(devId))
                return null;
            lock (_lockObj)
            {
                _devices.TryGetValue(devId, out DevNode dev);
                return dev;
            }
        }

        public List<DevNode> GetAllDevice()
        {
            lock (_lockObj)
            {
                return _devices.Values.ToList();
            }
        }

        public List<GroupDataModel> GetAllGroup()
        {
            lock (_lockObj)
            {
                return _groups.ToList();
            }
        }
    }
}
