/*
 * Turns one deserialized DeviceDataModel into a DevNode, copying fields one to one, except that
 * the plate number becomes the node's Name.
 */
using MIVOMEX.DevUpgrade.Model;

namespace MIVOMEX.DevUpgrade.Dto
{
    public static class DeviceDto
    {
        /// <summary>
        /// A null jsonModel throws at the first property read.
        /// </summary>
        public static DevNode ConvertDto(DeviceDataModel jsonModel)
        {
            var dev = new DevNode
            {
                Id = jsonModel.Id,
                DevId = jsonModel.DevId,
                Name = jsonModel.PlateNo,
                GroupId = jsonModel.GroupId,
                DevIcon = jsonModel.DevIcon,
                Online = jsonModel.Online,
                DevType = jsonModel.DevType
            };

            return dev;
        }
    }
}
