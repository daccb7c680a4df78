/*
 * Keeps an in-memory index of devices and groups loaded from a serialized data model and links
 * them into a tree. Devices are indexed twice, by numeric Id and by DevId string, under one lock,
 * and groups by Id under a separate lock. LoadVehicles clears both indexes, converts and adds
 * every device and group, then calls GenerateHierarchicalStructure, which attaches each group to
 * its parent group and each device to its group through ChildNodes. The data contract classes at
 * the end name the serialized keys the models are read from.
 */
using MIVOMEX.Framework.Extension;
using MIVOMEX.ParamSet.Dto;
using MIVOMEX.ParamSet.Model;
using log4net;
using Prism.Events;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.Serialization;

namespace MIVOMEX.ParamSet
{
    /// <summary>
    /// 设备管理器
    /// </summary>
    [Export()]
    public class DeviceManager
    {
        private readonly Dictionary<int, GroupNode> _devGroupDict = new Dictionary<int, GroupNode>();

        /// <summary>
        /// Both device dictionaries are guarded by _lockObj and updated together; wherever both
        /// locks are held, the group lock is taken first.
        /// </summary>
        private readonly Dictionary<string, DevNode> _devInDevIdsDict = new Dictionary<string, DevNode>();
        private readonly Dictionary<int, DevNode> _devInIdsDict = new Dictionary<int, DevNode>();
        private readonly object _lockGroupObj = new object();
        private readonly object _lockObj = new object();

        [ImportingConstructor()]
        public DeviceManager()
        {}


        /// <summary>
        /// 添加分组
        /// </summary>
        /// <param name="group"></param>
        public void AddGroup(GroupNode group)
        {
            lock (_lockGroupObj)
            {
                // The first group added with a given Id wins; later groups with the same Id are
                // ignored rather than replacing it or throwing.
                if (!_devGroupDict.TryGetValue(group.Id, out _))
                {
                    _devGroupDict.Add(group.Id, group);
                }
            }
        }

        /// <summary>
        ///  添加设备
        /// </summary>
        /// <param name="dev"></param>
        public void AddDevice(DevNode dev)
        {
            lock (_lockObj)
            {
                // Each key is checked separately, so a device whose Id is already present can
                // still be indexed under a new DevId, and the reverse; in each dictionary the
                // earlier entry wins.
                if (!_devInIdsDict.TryGetValue(dev.Id, out _))
                {
                    _devInIdsDict[dev.Id] = dev;
                }
                if (!_devInDevIdsDict.TryGetValue(dev.DevId, out _))
                {
                    _devInDevIdsDict[dev.DevId] = dev;
                }
            }
        }
        /// <summary>
        /// 加载设备
        /// </summary>
        /// <param name="dataModel"></param>
        public void LoadVehicles(DataObjModel dataModel)
        {
            // Clearing first makes a load replace the previous contents instead of merging into
            // them.
            Clear();

            // Null lists are skipped; devices and groups are all added before the tree is built,
            // since linking needs every node present.
            dataModel.Devices?.ForEach(d =>
            {
                AddDevice(DeviceDto.ConvertDto(d));
            });
            dataModel.Groups?.ForEach(g =>
            {
               AddGroup(GroupDto.ConvertDto(g));               
            });
            //生成层次结构
            GenerateHierarchicalStructure();
        }

        private void Clear()
        {
            lock (_lockGroupObj)
            {
                _devGroupDict.Clear();
            }
            lock (_lockObj)
            {
                _devInDevIdsDict.Clear();
                _devInIdsDict.Clear();
            }
        }

        /// <summary>
        /// 删除设备
        /// </summary>
        /// <param name="devId"></param>
        public void DelDevice(string devId)
        {
            // A null or empty id returns without changing anything.
            if (devId.IsNullOrEmpty())
            {
                return;
            }
            lock (_lockObj)
            {
                // The device is found by DevId and then removed from the Id index using its own
                // Id, keeping both indexes in step.
                if (_devInDevIdsDict.TryGetValue(devId, out DevNode dev))
                {
                    _devInIdsDict.Remove(dev.Id);
                    _devInDevIdsDict.Remove(devId);
                }
            }
        }

        /// <summary>
        /// Returns null for a null or empty id or for a DevId that is not indexed.
        /// </summary>
        public DevNode GetDevice(string devId)
        {
            if (devId.IsNullOrEmpty())
            {
                return null;
            }
            lock (_lockObj)
            {
                _devInDevIdsDict.TryGetValue(devId, out DevNode _dev);
                return _dev;
            }
        }
        public DevNode GetDevice(int id)
        {
            lock (_lockObj)
            {
                _devInIdsDict.TryGetValue(id, out DevNode _dev);
                return _dev;
            }
        }

        public List<GroupNode> GetAllGroup()
        {
            lock (_lockGroupObj)
            {
                // ToList copies the values inside the lock, so callers get a snapshot they can
                // enumerate while other threads change the dictionary.
                return _devGroupDict.Values.ToList();
            }
        }

        public List<DevNode> GetAllDevice()
        {
            lock (_lockObj)
            {
                // Lists devices from the DevId index, so a device that was only stored under its
                // Id is not included.
                return _devInDevIdsDict.Values.ToList();
            }
        }

        public GroupNode GetGroup(int id)
        {
            lock (_lockGroupObj)
            {              
                _devGroupDict.TryGetValue(id, out GroupNode _dev);
                return _dev;
            }
        }
        public void DelGroup(int id)
        {
            lock (_lockGroupObj)
            {
                _devGroupDict.Remove(id);
            }
        }
        public void GenerateHierarchicalStructure()
        {
            // Holds the group lock and reads the device index from a snapshot taken under _lockObj.
            lock (_lockGroupObj)
            {
                foreach (var group in _devGroupDict.Values)
                {
                    // A ParentId of 0 marks a root group; a group whose parent Id is not loaded is
                    // also left unattached.
                    if (group.ParentId!=0 && _devGroupDict.TryGetValue(group.ParentId,out GroupNode parentGroup))
                    {
                        parentGroup.ChildNodes.Add(group);
                    }
                }
                List<DevNode> devices;
                lock (_lockObj)
                {
                    devices = _devInIdsDict.Values.ToList();
                }
                devices.ForEach(d =>
                {
                    // Devices whose GroupId matches no loaded group are left out of the tree; for
                    // example a device with GroupId 5 is added under group 5 only if a group with
                    // Id 5 exists.
                    if (_devGroupDict.TryGetValue(d.GroupId, out GroupNode group))
                    {
                        group.ChildNodes.Add(d);
                    }
                });


            }
        }



    }

    [DataContract]
    public class DataObjModel
    {
        /// <summary>
        /// The DataMember names are the serialized keys, such as device and group, which differ
        /// from the property names.
        /// </summary>
        [DataMember(Name ="device")]
        public List<DeviceDataModel> Devices { get; set; }

        [DataMember(Name = "group")]
        public List<GroupDataModel> Groups { get; set; }
    }
    [DataContract]
    public class DeviceDataModel
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "devIdNo")]
        public string DevId { get; set; }

        [DataMember(Name = "online")]
        public int Online { get; set; }

        [DataMember(Name = "plateIdNo")]
        public string PlateNo { get; set; }

        [DataMember(Name = "groupId")]
        public int GroupId { get; set; }

        [DataMember(Name = "icon")]
        public int DevIcon { get; set; }

        [DataMember(Name="devType")]
        public int DevType { get; set; }

    }
    [DataContract]
    public class GroupDataModel
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }
        [DataMember(Name = "parentId")]
        public int ParentId { get; set; }
    }
}
