/*
 * DataContract shapes for a device-and-group list. DataObjModel holds the two arrays, and
 * DeviceDataModel maps one device's JSON keys. plateIdNo lands in PlateNo and icon in DevIcon,
 * which DeviceDto later copies into a DevNode.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Prism.Commands;
using Prism.Events;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using MIVOMEX.DevUpgrade.Events;

namespace MIVOMEX.DevUpgrade.Model
{
    [DataContract]
    public class DataObjModel
    {
        /// <summary>
        /// Either list stays null when its key is absent from the payload.
        /// </summary>
        [DataMember(Name = "device")] public List<DeviceDataModel> Devices { get; set; }
        [DataMember(Name = "group")] public List<GroupDataModel> Groups { get; set; }
    }

    [DataContract]
    public class DeviceDataModel
    {
        [DataMember(Name = "id")] public int Id { get; set; }
        [DataMember(Name = "devIdNo")] public string DevId { get; set; }
        [DataMember(Name = "online")] public int Online { get; set; }
        [DataMember(Name = "plateIdNo")] public string PlateNo { get; set; }
        [DataMember(Name = "groupId")] public int GroupId { get; set; }
        [DataMember(Name = "icon")] public int DevIcon { get; set; }
        [DataMember(Name = "devType")] public int DevType { get; set; }
    }
}
