using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Model;

namespace MIVOMEX.ParamSet.ParamModels
{
    /// <summary>
    /// Mobile network dial-up settings: switch, dial type, APN, centre number, user, password,
    /// authentication and network mode.
    /// </summary>
    [ParamBlock("DialUpSet")]
    public class WirelessSetModel : BlockParamModel
    {
    }
}
