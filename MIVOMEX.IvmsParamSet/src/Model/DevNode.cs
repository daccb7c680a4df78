using MIVOMEX.Entity.Device;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// One device of the list the client hands over (see DeviceDto.ConvertDto); Name is the plate.
    /// </summary>
    public class DevNode : NodeBase
    {
        public DevNode()
        {
            NodeType = (int)NODETYPE.NODE_VEHICLE;
        }

        public string DevId { get; set; }
        public int GroupId { get; set; }
        public int DevIcon { get; set; }
        public int Online { get; set; }
        public int DevType { get; set; }

        /// <summary>
        /// Search text "plate(device id)", as the search box matches it.
        /// </summary>
        public string DevNameID => $"{Name}({DevId})";
    }
}
