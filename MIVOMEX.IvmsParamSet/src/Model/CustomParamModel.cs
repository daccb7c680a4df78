using MIVOMEX.ParamSet.CommonStructs;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Customer-specific options; which ones a device has depends on its firmware.
    /// </summary>
    [ParamBlock("CustomParam")]
    public class CustomParamModel : BlockParamModel
    {
    }
}
