using MIVOMEX.ParamSet.CommonStructs;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Device identity: device id, plate, SIM card, driver and vehicle numbers, mileage counting.
    /// </summary>
    [ParamBlock("BaseSetup")]
    public class DeviceInfoModel : BlockParamModel
    {
    }
}
