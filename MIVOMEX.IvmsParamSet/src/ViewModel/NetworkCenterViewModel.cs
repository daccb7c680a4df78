using MIVOMEX.ParamSet.Model;

namespace MIVOMEX.ParamSet.ViewModel
{
    /// <summary>
    /// Centre server page: the centre, backup, security platform and Wi-Fi addresses and the
    /// platform protocols ("[CenterNetWork]", "[IVMSParaSet]" and "[MSSet]").
    /// </summary>
    public class NetworkCenterViewModel : ParamPageViewModel<NetworkCenterModel>
    {
    }
}
