using NewClientWpf.Model;
using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// A talk-back group to create or edit: its name, id and the vehicles chosen for it;
    /// IsAddDev tells an edit that adds the vehicles from one that removes them.
    /// </summary>
    public class TalkBackGroupModel
    {
        public string GroupName { get; set; }
        public int GroupId { get; set; }
        public List<DeviceNode> LsDev { get; set; }
        public bool IsAddDev { get; set; }
    }
}
