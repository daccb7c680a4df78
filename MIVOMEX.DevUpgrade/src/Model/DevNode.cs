using MIVOMEX.DevUpgrade.CommonStructs;

namespace MIVOMEX.DevUpgrade.Model
{
    /// <summary>
    /// One device of the list the client hands over (see DeviceDto.ConvertDto); Name is the plate.
    /// </summary>
    public class DevNode : NodeBase
    {
        public DevNode()
        {
            // The tree skips devices whose NodeType equals its FilterDevType (0 by default).
            NodeType = NodeTypeEnum.Device;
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
