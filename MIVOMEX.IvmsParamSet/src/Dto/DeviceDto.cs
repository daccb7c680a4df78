using MIVOMEX.ParamSet.Model;

namespace MIVOMEX.ParamSet.Dto
{
    public static class DeviceDto
    {
        /// <summary>
        /// Copies one device record into a tree node, with PlateNo becoming Name.
        /// </summary>
        public static DevNode ConvertDto(DeviceDataModel jsonModel)
        {
            return new DevNode
            {
                Id = jsonModel.Id,
                DevId = jsonModel.DevId,
                Name = jsonModel.PlateNo,
                GroupId = jsonModel.GroupId,
                DevIcon = jsonModel.DevIcon,
                Online = jsonModel.Online,
                DevType = jsonModel.DevType
            };
        }
    }
}
