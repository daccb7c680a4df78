using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Center server settings. Most keys are in the "[CenterNetWork]" block; the protocol keys of
    /// each center are in "[MSSet]" and the attachment upload keys in "[IVMSParaSet]".
    /// </summary>
    public class NetworkCenterModel : BlockParamModel
    {
        private static readonly HashSet<string> MsSetKeys = new HashSet<string>
        {
            "MsProcotolType", "MsProcotolType2", "MsProcotolType3", "MsProcotolType4", "MsProcotolType5",
            "MsProcotolType6", "MsProcotolType8", "MsProcotolType9", "MsAuthentication", "ProvinceProtocol",
            "ProvinceProtocol2", "ProvinceProtocol3", "ProvinceProtocol4", "ProvinceProtocol5", "ProvinceProtocol6",
            "ProvinceProtocol7", "ProvinceProtocol8", "ProvinceProtocol9", "IsOpenTaxiApp"
        };

        private static readonly HashSet<string> IvmsParaSetKeys = new HashSet<string> { "IVMSAttachUpload", "IVMSAlarmInfoUpload" };

        public NetworkCenterModel() : base("CenterNetWork")
        {
        }

        protected override string GetBlockName(string key)
        {
            return MsSetKeys.Contains(key) ? "MSSet" : IvmsParaSetKeys.Contains(key) ? "IVMSParaSet" : BlockName;
        }
    }
}
