using MIVOMEX.ParamSet.CommonStructs;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Platform settings of the "[MSSet]" block: protocol, vehicle colour, lock type, CAN baud
    /// rate and the application switches.
    /// </summary>
    [ParamBlock("MSSet")]
    public class MSSetModel : BlockParamModel
    {
    }
}
