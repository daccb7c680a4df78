namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// The mask value of each offline task kind: the bit of BitwiseIndexType set.
    /// </summary>
    public enum BitwiseValueType
    {
        UpgradeAndroid = 1 << (int)BitwiseIndexType.UpgradeAndroid,
        ParamSetting = 1 << (int)BitwiseIndexType.ParamSetting,
        Apk = 1 << (int)BitwiseIndexType.Apk,
        UpgradeMainBoard = 1 << (int)BitwiseIndexType.UpgradeMainBoard,
        UpgradeMcu = 1 << (int)BitwiseIndexType.UpgradeMcu,
        MapFile = 1 << (int)BitwiseIndexType.MapFile,
        AISet = 1 << (int)BitwiseIndexType.AISet,
        AIModel = 1 << (int)BitwiseIndexType.AIModel,
        SetColor = 1 << (int)BitwiseIndexType.SetColor,
        SetTts = 1 << (int)BitwiseIndexType.SetTts
    }
}
